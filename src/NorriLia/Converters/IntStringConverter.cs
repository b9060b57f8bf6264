/*
 * Converts any non-null value to its ToString text, not only ints, and parses text back to an int,
 * with 0 for anything unparsable.
 */
using System;
using System.Windows.Data;

namespace NorriLia.Converters
{
    /// <summary>
    /// intならstringに
    /// stringならintに
    /// convertbackした時に失敗したら0を返すように
    /// </summary>
    public class IntStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var val0 = value as string;
            int val;
            // A non-string value becomes null and TryParse fails on it; "42" gives 42, "4.2" or
            // "abc" gives 0. Parsing uses the current culture, not the culture argument.
            if (int.TryParse(val0, out val))
                return val;
            else
                return 0;
        }
    }
}
