/*
 * Multiplies the bound number by the converter parameter and divides by it going back, parsing
 * both from their ToString text.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace NorriLia.Converters
{
    /// <summary>
    /// パラメータの数値と掛けて返す
    /// </summary>
    public class ParameterTimesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Value 3 with parameter "0.5" gives 1.5; a null value or parameter throws.
            return double.Parse(value.ToString()) * double.Parse(parameter.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return double.Parse(value.ToString()) / double.Parse(parameter.ToString());
        }
    }
}
