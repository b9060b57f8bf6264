/*
 * Converts between a string-valued source and a radio-style bool. Convert returns true when the
 * value's text equals the parameter's text, and ConvertBack returns the parameter text when the
 * target becomes true. Null inputs, or a non-bool value in ConvertBack, yield UnsetValue.
 */
using System;
using System.Windows; //追加
using System.Windows.Data; //追加
using System.Globalization; //追加;


namespace NorriLia.Converters
{
    public class StringRadioConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null)
                return DependencyProperty.UnsetValue;
            // The comparison is ordinal and case-sensitive, so "Red" does not match "red".
            return value.ToString().Equals(parameter.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || value.GetType() != typeof(Boolean) || parameter == null)
                return DependencyProperty.UnsetValue;

            if ((bool)value)
            {
                return parameter.ToString();
            }
            else
            {
                // Here value is the bool false, whose text is "False". So an empty string comes
                // back only when the parameter text is "False"; otherwise UnsetValue leaves the
                // source unchanged.
                if (value.ToString().Equals(parameter.ToString()))
                    return String.Empty;

                return DependencyProperty.UnsetValue;
            }
        }
    }
}
