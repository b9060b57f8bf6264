using System.Windows;
using System.Windows.Media;

namespace NanoBlockMaker.Windows
{
    /// <summary>
    /// Shows one image at its own size.
    /// </summary>
    public partial class ImageDialog : Window
    {
        public ImageDialog(ImageSource source)
            : base()
        {
            this.InitializeComponent();

            Image_Main.Source = source;
        }
    }
}
