/*
 * Converts values for bindings. For a bool target, a string becomes whether it is non-empty, and
 * an int or double becomes whether it is zero. For a ScrollBarVisibility or Stretch target, the
 * value is read as a bool. Any other combination yields null. ConvertBack turns a Visibility into
 * whether it is Visible.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace NorriLia.Converters
{
    public class BooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (typeof(bool).Equals(targetType))
            {
                // The GetType calls require a non-null value. A null value throws instead of
                // returning null.
                if (typeof(string).Equals(value.GetType()))
                {
                    return !string.IsNullOrEmpty((string)value);
                }
                if (typeof(int).Equals(value.GetType()))
                {
                    return ((int)value) == 0;
                }
                if (typeof(double).Equals(value.GetType()))
                {
                    return ((double)value) == 0;
                }
            }
            else
            {
                if (targetType.Equals(typeof(ScrollBarVisibility)))
                {
                    // True disables the scroll bars, and false leaves them on Auto.
                    return ((bool)value) ? ScrollBarVisibility.Disabled : ScrollBarVisibility.Auto;
                }
                if (targetType.Equals(typeof(Stretch)))
                {
                    // True stretches the content uniformly, and false shows it at its natural
                    // size.
                    return ((bool)value) ? Stretch.Uniform : Stretch.None;
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ((Visibility)value == Visibility.Visible);
        }
    }
}
