/*
 * Gives the block list control a newly created view model as its data context.
 */
using System.Windows.Controls;
using NanoBlockMaker.ViewModels;

namespace NanoBlockMaker.Views {

	/// <summary>
	/// BlockListView.xaml の相互作用ロジック
	/// </summary>
	public partial class BlockListView : UserControl {
		public BlockListView()
		{
			// Each control instance gets its own view model, so two block lists never share state.
			DataContext = new BlockListViewViewModel();
			InitializeComponent();
		}
	}
}
