/*
 * A RadioButton kept in step with a shared SelectedItem value. Checking it, or right-clicking it,
 * writes its DataContext into SelectedItem. Any change to SelectedItem sets IsChecked to whether
 * this button's DataContext is the new value. Event handlers are attached on Load and detached on
 * Unload.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using NorriLia;

namespace NorriLia.Controls
{
    public class SelectableRadioButton : RadioButton
    {
        public SelectableRadioButton()
            : base()
        {
            Loaded += new RoutedEventHandler(SelectableRadioButton_Loaded);
            Unloaded += new RoutedEventHandler(SelectableRadioButton_Unloaded);
        }

        void SelectableRadioButton_Loaded(object sender, RoutedEventArgs e)
        {
            // make sure we don't reload this every time this thing is rendered!
            Loaded -= new RoutedEventHandler(SelectableRadioButton_Loaded);

            // attach to pseudo-events to generate events we need
            Checked += new RoutedEventHandler(SelectableRadioButton_Checked);
            MouseRightButtonDown += new MouseButtonEventHandler(SelectableRadioButton_MouseRightButtonDown);
        }

        void SelectableRadioButton_Unloaded(object sender, RoutedEventArgs e)
        {
            // attach again on the next load, so a button that is shown again keeps working
            Loaded += new RoutedEventHandler(SelectableRadioButton_Loaded);

            // detach events
            Checked -= new RoutedEventHandler(SelectableRadioButton_Checked);
            MouseRightButtonDown -= new MouseButtonEventHandler(SelectableRadioButton_MouseRightButtonDown);
        }

        void SelectableRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // The write triggers the property callback. That callback sets IsChecked to true
            // again, since DataContext now equals the new value.
            SelectedItem = DataContext;
        }

        void SelectableRadioButton_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Checking raises Checked, so a right-click also updates SelectedItem.
            IsChecked = true;
        }

        void SelectedItemChanged(object selected)
        {
            // Both operands are typed object, so == compares references. Boxed value types never
            // match, even when equal.
            IsChecked = DataContext == selected;
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// WPF calls the callback only when the value actually changes, so setting the same item
        /// again does nothing.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(SelectableRadioButton),
                new PropertyMetadata((sender, args) =>
                {
                    ((SelectableRadioButton)sender).SelectedItemChanged(args.NewValue);
                }));
    }
}
