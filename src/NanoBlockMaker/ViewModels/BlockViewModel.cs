/*
 * Represents one placed block: a rectangle from the sized base, a color and a type, plus an image
 * that is rebuilt whenever width, height, color or type changes. The image is produced through
 * ImageManager on the UI dispatcher.
 */
using System;
using System.Windows.Media;
using NanoBlockMaker.DataModel;
using NorriLia.ViewModel;
using System.Windows;
using NanoBlockMaker.Model;

namespace NanoBlockMaker.ViewModels
{
    /// <summary>
    /// 积木对象
    /// </summary>
    public class BlockViewModel : SizedViewModelBase
    {
        /// <summary>
        /// 图片
        /// </summary>
        public ImageSource Image
        {
            get { return Get<ImageSource>(); }
            private set { Set(value); }
        }
        /// <summary>
        /// 颜色
        /// </summary>
        public Color Color
        {
            get { return Get<Color>(); }
            set { Set(value); }
        }
        /// <summary>
        /// 种类
        /// </summary>
        public NanoBlockTypes Type
        {
            get { return Get<NanoBlockTypes>(); }
            set { Set(value); }
        }

        public BlockViewModel(int x, int y, int width, int height, Color color, NanoBlockTypes type)
        {
            SetSize(x, y, width, height);
            this.Color = color;
            this.Type = type;

            AddEvent("Width", OnImagePropertyChanged);
            AddEvent("Height", OnImagePropertyChanged);
            AddEvent("Color", OnImagePropertyChanged);
            AddEvent("Type", OnImagePropertyChanged);

            // The handlers are attached after the first property sets, so the image is requested
            // once, explicitly, here.
            OnImagePropertyChanged();
        }
        /// <summary>
        /// 复制
        /// </summary>
        public BlockViewModel Clone()
        {
            // Returns a new instance with the same rectangle, color and type; its image is built
            // anew rather than shared.
            return new BlockViewModel(X, Y, Width, Height, Color, Type);
        }

        private void OnImagePropertyChanged()
        {
            // BeginInvoke only queues the build, so Image is still unset when the constructor
            // returns; a block 4 wide and 2 high asks ImageManager for size 2 by 1.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    Image = ImageManager.Get(Width / 2, Height / 2, Color, Type);
                }));
        }
    }
}
