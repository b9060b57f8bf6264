/*
 * Palette control that builds and binds its own view model when constructed.
 */
using System.Windows.Controls;
using NanoBlockMaker.ViewModels;

namespace NanoBlockMaker.Views {
	/// <summary>
	/// PaletteView.xaml の相互作用ロジック
	/// </summary>
	public partial class PaletteView : UserControl {
		public PaletteView()
		{
			DataContext = new PaletteViewViewModel();
			InitializeComponent();
		}
	}
}
