/*
 * Gives the layer editor control its own view model as data context.
 */
using System.Windows;
using System.Windows.Controls;
using NanoBlockMaker.ViewModels;

namespace NanoBlockMaker.Views {
	/// <summary>
	/// LayerEditorView.xaml の相互作用ロジック
	/// </summary>
	public partial class LayerEditorView : UserControl {
		public LayerEditorView()
		{
			// Set before InitializeComponent, so bindings built from the markup resolve against it
			// from the start.
			DataContext = new LayerEditorViewViewModel();
			InitializeComponent();
		}
	}
}
