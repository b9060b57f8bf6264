/*
 * Shows the running assembly's version, taken from its assembly name, in Text_Version, and opens a
 * fixed web address in the default handler when the link is clicked.
 */
using System.Diagnostics;
using System.Reflection;
using System.Windows;

namespace NanoBlockMaker
{
    /// <summary>
    /// Version情報のウィンドウ
    /// </summary>
    public partial class VersionWindow : Window
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VersionWindow()
        {
            // This must run first, because Text_Version is created by it.
            InitializeComponent();

            //アセンブリからバージョンを取得して書き込む
            Text_Version.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        #endregion

        #region イベント処理

        /// <summary>
        /// リンククリック時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            //リンク先を開く
            Process.Start(@"http://blog.example");
        }

        #endregion
    }
}
