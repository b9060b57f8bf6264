/*
 * Layer list control whose data context is a view model created per instance.
 */
using System.Windows.Controls;
using NanoBlockMaker.ViewModels;

namespace NanoBlockMaker.Views {
	/// <summary>
	/// LayerListView.xaml の相互作用ロジック
	/// </summary>
	public partial class LayerListView : UserControl {
		public LayerListView()
		{
			DataContext = new LayerListViewViewModel();
			InitializeComponent();
		}
	}
}
