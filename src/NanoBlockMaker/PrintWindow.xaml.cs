/*
 * Shows a print preview of the main view model's layers and then prints it. On load the window
 * opens the system print dialog, closing itself if the dialog is not confirmed. Otherwise it
 * records the page's imageable area and calls AddItems. AddItems regroups the non-empty layers
 * into pages of PrintColumns × PrintRows on a worker thread, pushing every change to the UI
 * dispatcher. A generation counter stops an older rebuild once the row or column buttons start a
 * new one. Printing walks the rendered preview's visual tree and turns each page panel into one
 * FixedPage.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using NanoBlockMaker.Model;
using NanoBlockMaker.ViewModels;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Printing;

namespace NanoBlockMaker
{
    /// <summary>
    /// プリントプレビューウィンドウ
    /// </summary>
    public partial class PrintWindow : Window, INotifyPropertyChanged
    {
        #region 定義

        //プリントダイアログコントロール
        private PrintDialog _Dialog;

        //プレビュー作成の世代、古い作成スレッドを無視するために使う
        private int _Generation;

        #endregion

        #region イベントハンドラ

        //プロパティ変更イベント
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region プロパティ

        /// <summary>
        /// 出力用幅プロパティ
        /// </summary>
        public double PrintWidth { get; private set; }

        /// <summary>
        /// 出力用高さプロパティ
        /// </summary>
        public double PrintHeight { get; private set; }

        /// <summary>
        /// 印刷可能範囲プロパティ
        /// </summary>
        public Thickness PrintMargin { get; private set; }

        /// <summary>
        /// 出力列数プロパティ
        /// </summary>
        public double PrintColumns { get; set; }

        /// <summary>
        /// 出力行数プロパティ
        /// </summary>
        public double PrintRows { get; set; }

        /// <summary>
        /// 印刷可能プロパティ
        /// </summary>
        public bool CanPrint { get; private set; }

        /// <summary>
        /// 各段リストプロパティ
        /// </summary>
        public ObservableCollection<ObservableCollection<LayerViewModel>> Layers { get; private set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PrintWindow()
        {
            DataContext = MainWindowViewModel.Instance;

            // These values are set before InitializeComponent, so they already exist when the XAML
            // is loaded.
            Layers = new ObservableCollection<ObservableCollection<LayerViewModel>>();
            // Starting at 1 × 1 gives one layer per preview page, and the decrease buttons never
            // go below 1.
            PrintColumns = 1.0;
            PrintRows = 1.0;

            InitializeComponent();

            //ロード変更を監視
            Loaded += new RoutedEventHandler(PrintWindow_Loaded);
        }

        #endregion

        #region イベント処理

        /// <summary>
        /// ウィンドウロード時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void PrintWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler removes itself, so the dialog appears only on the first Loaded event. A
            // new delegate for the same method removes the existing subscription.
            Loaded -= new RoutedEventHandler(PrintWindow_Loaded);

            //プリントダイアログコントロールの生成
            _Dialog = new PrintDialog();
            // ShowDialog returns a nullable bool. Anything but true, such as a cancelled dialog,
            // closes the preview without printing.
            if (_Dialog.ShowDialog() == true)
            {
                //印刷可能範囲の取得
                var imageableArea = _Dialog.PrintQueue.GetPrintCapabilities(_Dialog.PrintTicket).PageImageableArea;
                // The extent is the printable size and the origin is its offset from the page's
                // top-left. The origin is reused as the right and bottom margin too, so the margin
                // is symmetric.
                PrintWidth = imageableArea.ExtentWidth;
                PrintHeight = imageableArea.ExtentHeight;
                PrintMargin = new Thickness(imageableArea.OriginWidth, imageableArea.OriginHeight, imageableArea.OriginWidth, imageableArea.OriginHeight);

                //プレビュー表示
                AddItems();
            }
            else
                Close();
        }

        /// <summary>
        /// プレビュー作成に関する記述
        /// </summary>
        private void AddItems()
        {
            //描画データをリセット
            Layers.Clear();

            //印刷不可にする
            CanPrint = false;
            // CanPrint reads false while pages are incomplete, until the worker's final dispatcher
            // step sets it back.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("CanPrint"));

            // Layers are grouped on a worker thread. Each change to the bound collection goes
            // through the dispatcher because the view is bound to it; a thread whose generation is
            // no longer current changes nothing.
            int generation = ++_Generation;
            // Each AddItems call increments _Generation on the UI thread, and the closure captures
            // that value. For example, two quick clicks give generations 3 and 4, after which
            // every dispatched step from thread 3 returns early.
            new Thread(new ThreadStart(() =>
            {
                // Layers are visited from the last index down to 0, so the highest index appears
                // first in the preview.
                for(int i = MainWindowViewModel.Instance.Layers.Count - 1; i >= 0; i--)
                {
                    //既存レイヤーにブロックがあったら
                    if(MainWindowViewModel.Instance.Layers[i].Blocks.Count > 0)
                    {
                        // Invoke blocks the worker until the UI thread has run this step, so
                        // layers are appended in loop order.
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {   
                            if (generation != _Generation)
                                return;
                            //描画データを生成
                            //新しい描画対象が無ければ追加
                            if (Layers.Count == 0 || Layers[Layers.Count - 1].Count >= PrintColumns * PrintRows)
                            {
                                // A new page starts when none exists or the last one is full. With
                                // 2 columns and 3 rows each page holds up to 6 layers, so the 7th
                                // non-empty layer opens page two.
                                Layers.Add(new ObservableCollection<LayerViewModel>());
                            }

                            Layers[Layers.Count - 1].Add(MainWindowViewModel.Instance.Layers[i]);

                            //プログレスバー更新
                            Progress.ScaleX = (double)(MainWindowViewModel.Instance.Layers.Count - i) / MainWindowViewModel.Instance.Layers.Count;
                        }));
                    }
                }

                //印刷可能にする
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    if (generation != _Generation)
                        return;
                    // This runs after every grouping step of the same generation, because each
                    // Invoke is synchronous.
                    CanPrint = true;
                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs("CanPrint"));
                }));

            })).Start();
        }

        /// <summary>
        /// 印刷ボタンクリック時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            //印刷用の固定文章
            FixedDocument document = new FixedDocument() { PrintTicket = _Dialog.PrintTicket };

            //印刷用内容の生成
            var imageableArea = _Dialog.PrintQueue.GetPrintCapabilities(_Dialog.PrintTicket).PageImageableArea;
            //プレビューの内容を描画に使用
            //プレビューのスタックパネル
            var stackpanel = (VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(Items_Base, 0),0),0) as StackPanel);
            // One FixedPage is made for each child of the panel, sized to extent plus origin. A
            // rectangle offset by the origin is filled with an unstretched VisualBrush of that
            // page's ItemsControl, so content beyond the printable extent is cut off.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(stackpanel); i++)
            {
                //プレビューの見えているものと同じlistbox
                var itemscontrol = VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(stackpanel, i), 0), 0), 0), 0) as ItemsControl;
                //固定ページの生成、寸法設定
                FixedPage page = new FixedPage() { Width = imageableArea.ExtentWidth + imageableArea.OriginWidth, Height = imageableArea.ExtentHeight + imageableArea.OriginHeight };
                //描画できる領域だけ取り出す
                page.Children.Add(new ContentControl()
                {
                    HorizontalContentAlignment = HorizontalAlignment.Left,
                    VerticalContentAlignment = VerticalAlignment.Top,
                    //描画物を設定
                    Content = new Rectangle()
                    {
                        //余白
                        Margin = new Thickness(imageableArea.OriginWidth, imageableArea.OriginHeight, 0, 0),
                        //寸法設定
                        Width = imageableArea.ExtentWidth,
                        Height = imageableArea.ExtentHeight,
                        //描画内容
                        Fill = new VisualBrush(itemscontrol) { Stretch = Stretch.None, TileMode = TileMode.None },
                    }
                });
                //ページ固定
                PageContent pageContent = new PageContent();
                ((System.Windows.Markup.IAddChild)pageContent).AddChild(page);
                //文章に追加
                document.Pages.Add(pageContent);
            }
            
            //印刷
            _Dialog.PrintDocument(document.DocumentPaginator, "Test");

            //ウィンドウを閉じる
            Close();
        }

        /// <summary>
        /// 行数増加ボタンクリック
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Changing rows or columns raises the change and rebuilds the whole preview. The new
            // generation stops any grouping still in progress from touching Layers.
            PrintRows += 1;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("PrintRows"));
            AddItems();
        }


        /// <summary>
        /// 行数減少ボタンクリック
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            // Rows never go below 1, but the change notification and rebuild still run when the
            // value did not change.
            if (PrintRows > 1.0)
                PrintRows -= 1;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("PrintRows"));
            AddItems();
        }

        /// <summary>
        /// 列数増加ボタンクリック
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            // Works the same as the row buttons, applied to columns.
            PrintColumns += 1;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("PrintColumns"));
            AddItems();
        }

        /// <summary>
        /// 列数減少ボタンクリック
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            // Columns never go below 1, which keeps the page capacity PrintColumns × PrintRows at
            // 1 or more.
            if (PrintColumns > 1.0)
                PrintColumns -= 1;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("PrintColumns"));
            AddItems();
        }

        #endregion
    }
}
