/*
 * Maps a bound value to Visible or Collapsed by its exact runtime type, and maps Visibility back
 * to a bool.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace NorriLia.Converters
{
    /// <summary>
    /// 表示もしくは非表示を適切な型に変換する
    /// </summary>
    public class VisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
       System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return Visibility.Collapsed;
            }
            else if (typeof(Boolean).Equals(value.GetType()))
            {
                return ((Boolean)value) ? Visibility.Visible : Visibility.Collapsed;
            }
            else if (typeof(string).Equals(value.GetType()))
            {
                return !String.IsNullOrEmpty((string)value) ? Visibility.Visible : Visibility.Collapsed;
            }
            else if (typeof(int).Equals(value.GetType()))
            {
                // Numbers reverse the pattern of bool and string: zero is Visible and any other
                // int or double is Collapsed, so 0 gives Visible and 3 gives Collapsed.
                return (int)value == 0 ? Visibility.Visible : Visibility.Collapsed;
            }
            else if (typeof(double).Equals(value.GetType()))
            {
                return (double)value == 0 ? Visibility.Visible : Visibility.Collapsed;
            }

            // Types matched by none of the exact type checks, such as long or float, are always
            // Visible.
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Hidden and Collapsed both give false; a value that is not a Visibility throws on the
            // cast.
            return (Visibility)value == Visibility.Visible;
        }
    }
}
