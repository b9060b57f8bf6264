/*
 * Gives a view model an integer rectangle stored as eight linked values: X and Left are the same
 * edge, Y and Top likewise, with Right = X + Width and Bottom = Y + Height. The constructor seeds
 * all eight keys. Each setter writes the dependent keys itself before raising change notices, so
 * handlers read a consistent rectangle. SetSize sets the whole rectangle at once, and SetArea
 * makes it the bounding box of other rectangles.
 */
using System.Collections.Generic;
using NorriLia.ViewModel;

namespace NorriLia.ViewModel
{
    /// <summary>
    /// 有大小的对象
    /// </summary>
    public abstract class SizedViewModelBase : ViewModelBase
    {
        public SizedViewModelBase()
            : base()
        {
            // Every key starts at 0, an empty rectangle at the origin.
            _Fields.Add("X", 0);
            _Fields.Add("Y", 0);
            _Fields.Add("Width", 0);
            _Fields.Add("Height", 0);
            _Fields.Add("Left", 0);
            _Fields.Add("Top", 0);
            _Fields.Add("Right", 0);
            _Fields.Add("Bottom", 0);
        }
        /// <summary>
        /// 设置一个矩形
        /// </summary>
        public void SetSize(int x, int y, int width, int height)
        {
            // All fields are written before any notice is raised, so a handler reacting to X
            // already sees the matching Right and Bottom.
            _Fields["X"] = x;
            _Fields["Y"] = y;
            _Fields["Width"] = width;
            _Fields["Height"] = height;
            _Fields["Left"] = x;
            _Fields["Top"] = y;
            _Fields["Right"] = x + width;
            _Fields["Bottom"] = y + height;
            NotifyPropertyChanged("X");
            NotifyPropertyChanged("Y");
            NotifyPropertyChanged("Width");
            NotifyPropertyChanged("Height");
            NotifyPropertyChanged("Left");
            NotifyPropertyChanged("Top");
            NotifyPropertyChanged("Right");
            NotifyPropertyChanged("Bottom");
        }
        /// <summary>
        /// 设置为某些矩形范围的最大包含矩形
        /// </summary>
        public void SetArea(IEnumerable<SizedViewModelBase> rects, bool ignore0 = true)
        {
            // Starting at the int extremes means the first counted rectangle sets all four bounds.
            int contentLeft = int.MaxValue;
            int contentTop = int.MaxValue;
            int contentRight = int.MinValue;
            int contentBottom = int.MinValue;

            bool isUpdated = false;
            foreach (SizedViewModelBase block in rects)
            {
                // With ignore0, empty or inverted rectangles do not widen the bounds.
                if (ignore0 && (block.Width <= 0 || block.Height <= 0)) { continue; }
                isUpdated = true;
                if (contentLeft > block.Left) { contentLeft = block.Left; }
                if (contentTop > block.Top) { contentTop = block.Top; }
                if (contentRight < block.Right) { contentRight = block.Right; }
                if (contentBottom < block.Bottom) { contentBottom = block.Bottom; }
            }
            // When nothing was counted, because the input was empty or every rectangle was
            // skipped, the area collapses to zeros rather than keeping the int extremes.
            if (!isUpdated)
            {
                _Fields["X"] = 0;
                _Fields["Y"] = 0;
                _Fields["Width"] = 0;
                _Fields["Height"] = 0;
                _Fields["Left"] = 0;
                _Fields["Top"] = 0;
                _Fields["Right"] = 0;
                _Fields["Bottom"] = 0;
            }
            else
            {
                // Union example: X 0, Y 0, 2 by 2 and X 3, Y 1, 1 by 4 give Left 0, Top 0, Right 4
                // and Bottom 5, so Width 4 and Height 5.
                _Fields["X"] = contentLeft;
                _Fields["Y"] = contentTop;
                _Fields["Width"] = contentRight - contentLeft;
                _Fields["Height"] = contentBottom - contentTop;
                _Fields["Left"] = contentLeft;
                _Fields["Top"] = contentTop;
                _Fields["Right"] = contentRight;
                _Fields["Bottom"] = contentBottom;
            }
            NotifyPropertyChanged("X");
            NotifyPropertyChanged("Y");
            NotifyPropertyChanged("Width");
            NotifyPropertyChanged("Height");
            NotifyPropertyChanged("Left");
            NotifyPropertyChanged("Top");
            NotifyPropertyChanged("Right");
            NotifyPropertyChanged("Bottom");
        }
        /// <summary>
        /// 横坐标
        /// </summary>
        public int X
        {
            get { return Get<int>(); }
            set
            {
                // Moving X shifts the whole rectangle: Width is kept and Right follows, so X 2
                // with Width 5, set to 4, gives Right 9.
                if (X == value) { return; }
                _Fields["X"] = value;
                _Fields["Left"] = value;
                _Fields["Right"] = value + Width;
                NotifyPropertyChanged("X");
                NotifyPropertyChanged("Left");
                NotifyPropertyChanged("Right");
            }
        }
        /// <summary>
        /// 纵坐标
        /// </summary>
        public int Y
        {
            get { return Get<int>(); }
            set
            {
                if (Y == value) { return; }
                _Fields["Y"] = value;
                _Fields["Top"] = value;
                _Fields["Bottom"] = value + Height;
                NotifyPropertyChanged("Y");
                NotifyPropertyChanged("Top");
                NotifyPropertyChanged("Bottom");
            }
        }
        /// <summary>
        /// 宽度
        /// </summary>
        public int Width
        {
            get { return Get<int>(); }
            set
            {
                if (Width == value) { return; }
                // Resizing keeps the left edge: X 2 with Width set to 3 gives Right 5.
                _Fields["Width"] = value;
                _Fields["Right"] = X + value;
                NotifyPropertyChanged("Width");
                NotifyPropertyChanged("Right");
            }
        }
        /// <summary>
        /// 高度
        /// </summary>
        public int Height
        {
            get { return Get<int>(); }
            set
            {
                // Resizing keeps the top edge and moves Bottom.
                if (Height == value) { return; }
                _Fields["Height"] = value;
                _Fields["Bottom"] = Y + value;
                NotifyPropertyChanged("Height");
                NotifyPropertyChanged("Bottom");
            }
        }
        /// <summary>
        /// 左边
        /// </summary>
        public int Left
        {
            get { return Get<int>(); }
            set
            {
                // Unlike X, setting Left keeps Right fixed and changes Width: X 2 and Right 7, set
                // to Left 4, gives Width 3. The check reads X, which every setter keeps equal to
                // Left.
                if (X == value) { return; }
                _Fields["X"] = value;
                _Fields["Left"] = value;
                _Fields["Width"] = Right - value;
                NotifyPropertyChanged("X");
                NotifyPropertyChanged("Left");
                NotifyPropertyChanged("Width");
            }
        }
        /// <summary>
        /// 上边
        /// </summary>
        public int Top
        {
            get { return Get<int>(); }
            set
            {
                // Like Left, this keeps Bottom fixed and changes Height.
                if (Y == value) { return; }
                _Fields["Y"] = value;
                _Fields["Top"] = value;
                _Fields["Height"] = Bottom - value;
                NotifyPropertyChanged("Y");
                NotifyPropertyChanged("Top");
                NotifyPropertyChanged("Height");
            }
        }
        /// <summary>
        /// 右边
        /// </summary>
        public int Right
        {
            get { return Get<int>(); }
            set
            {
                // Moves only the right edge and derives Width from Left: Left 2 with Right set to
                // 10 gives Width 8.
                if (Right == value) { return; }
                _Fields["Right"] = value;
                _Fields["Width"] = value - Left;
                NotifyPropertyChanged("Right");
                NotifyPropertyChanged("Width");
            }
        }
        /// <summary>
        /// 下边
        /// </summary>
        public int Bottom
        {
            get { return Get<int>(); }
            set
            {
                // Moves only the bottom edge; Height becomes the new value minus Top.
                if (Bottom == value) { return; }
                _Fields["Bottom"] = value;
                _Fields["Height"] = value - Top;
                NotifyPropertyChanged("Bottom");
                NotifyPropertyChanged("Height");
            }
        }
    }
}
