/*
 * Bindable Result whose change callback copies the new value into DialogResult; on a window shown
 * with ShowDialog, setting true or false closes it and returns that value.
 */
using System.Windows;

namespace NorriLia.Controls
{
    public class ResultWindow : Window
    {
        public bool? Result
        {
            get { return (bool?)GetValue(ResultProperty); }
            set { SetValue(ResultProperty, value); }
        }
        public static readonly DependencyProperty ResultProperty = DependencyProperty.Register("Result", typeof(bool?), typeof(ResultWindow), new PropertyMetadata((sender, arg) => ((Window)sender).DialogResult = arg.NewValue as bool?));
    }
}
