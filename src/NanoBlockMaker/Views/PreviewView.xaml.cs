using System.Windows.Controls;
using NanoBlockMaker.ViewModels;

namespace NanoBlockMaker.Views {
	/// <summary>
	/// PreviewView.xaml の相互作用ロジック
	/// </summary>
	public partial class PreviewView : UserControl {
		public PreviewView()
		{
			// Set first so XAML bindings resolve against this view model immediately.
			DataContext = new PreviewViewViewModel();
			InitializeComponent();
			// Closing the main window ends the program; a render still running is stopped then.
			Dispatcher.ShutdownStarted += (sender, e) => ((PreviewViewViewModel)DataContext).Uninitialize();
		}
	}
}
