/*
 * Binds the main window to the shared MainWindowViewModel instance. Its closing handler asks the
 * user to confirm when there are unsaved changes. The Exit menu item simply calls Close.
 */
using System.ComponentModel;
using System.Windows;
using NanoBlockMaker.Resources;
using NanoBlockMaker.ViewModels;

namespace NanoBlockMaker
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // DataContext is set before InitializeComponent, so the XAML's bindings find their
            // source as soon as they are created.
            DataContext = MainWindowViewModel.Instance;
            InitializeComponent();
        }

        private void MenuItem_Exit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Unsaved changes are confirmed first; No keeps the window open.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The question is asked only when IsUpdated is true; otherwise && skips the dialog and
            // the window closes.
            if (MainWindowViewModel.Instance.IsUpdated &&
                MessageBox.Show(TextResources.Message_Close, TextResources.Message_Close_Title, MessageBoxButton.YesNo, MessageBoxImage.Question)
                == MessageBoxResult.No)
            {
                e.Cancel = true;
            }
        }
    }
}
