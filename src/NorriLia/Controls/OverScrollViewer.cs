/*
 * Scrolls one content element over a canvas by placing it at Canvas.Left OffsetX and Canvas.Top
 * OffsetY, so it can travel until it lies wholly outside the visible area on either side.
 * OnApplyTemplate finds the named template parts and moves event handlers from the old parts to
 * the new ones. Any offset or size change runs ScrollChanged, which repositions the content, sizes
 * and places each thumb, and stretches the large-step buttons over the track on either side of it.
 * Thumb drags and button clicks write through the clamping OffsetX and OffsetY setters, while
 * presses on the content canvas capture the mouse and run commands.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Shapes;
using System.Windows.Input;

namespace NorriLia.Controls
{
    /// <summary>
    /// Each TemplatePart names an element that OnApplyTemplate looks up with FindName and an as
    /// cast, so a missing or mistyped part leaves its field null and ScrollChanged skips whatever
    /// depends on it.
    /// </summary>
    [TemplatePart(Name = "RepeatButton_LargeUp", Type = typeof(RepeatButton))]
    [TemplatePart(Name = "Border_Content", Type = typeof(Border))]
    [TemplatePart(Name = "Canvas_Content", Type = typeof(Canvas))]
    [TemplatePart(Name = "RepeatButton_Left", Type = typeof(RepeatButton))]
    [ContentProperty("Content")]
    [TemplatePart(Name = "RepeatButton_Up", Type = typeof(RepeatButton))]
    [TemplatePart(Name = "RepeatButton_Down", Type = typeof(RepeatButton))]
    [TemplatePart(Name = "RepeatButton_LargeLeft", Type = typeof(RepeatButton))]
    [TemplatePart(Name = "Thumb_ScrollY", Type = typeof(Rectangle))]
    [TemplatePart(Name = "Canvas_ScrollX", Type = typeof(Canvas))]
    [TemplatePart(Name = "RepeatButton_LargeRight", Type = typeof(RepeatButton))]
    [TemplatePart(Name = "Thumb_ScrollX", Type = typeof(Rectangle))]
    [TemplatePart(Name = "RepeatButton_LargeDown", Type = typeof(RepeatButton))]
    [TemplatePart(Name = "Canvas_ScrollY", Type = typeof(Canvas))]
    [TemplatePart(Name = "RepeatButton_Right", Type = typeof(RepeatButton))]
    public class OverScrollViewer : Control
    {
        /// <summary>
        /// The element that is moved; its ActualWidth and ActualHeight are the content size used in
        /// every range and thumb calculation.
        /// </summary>
        Border _Border_Content;
        /// <summary>
        /// The viewport; its ActualWidth and ActualHeight are the upper offset bounds, and it is
        /// the element whose presses and moves drive the commands.
        /// </summary>
        Canvas _Canvas_Content;
        RepeatButton _RepeatButton_Left;
        RepeatButton _RepeatButton_Right;
        RepeatButton _RepeatButton_Up;
        RepeatButton _RepeatButton_Down;

        /// <summary>
        /// ScrollChanged resizes these to fill the track between its start and the thumb, and
        /// between the thumb and its end; their clicks step 40 instead of 4.
        /// </summary>
        RepeatButton _RepeatButton_LargeLeft;
        RepeatButton _RepeatButton_LargeRight;
        RepeatButton _RepeatButton_LargeUp;
        RepeatButton _RepeatButton_LargeDown;

        /// <summary>
        /// Thumb rectangle and the canvas it moves on; that canvas's ActualWidth is the track
        /// length onto which the whole offset range is mapped.
        /// </summary>
        Rectangle _Thumb_ScrollX;
        Canvas _Canvas_ScrollX;

        Rectangle _Thumb_ScrollY;
        Canvas _Canvas_ScrollY;


        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        public double OffsetX
        {
            get { return (double)GetValue(OffsetXProperty); }
            set
            {
                var val = value;
                // Before the template supplies both parts the value is stored unclamped.
                if (_Border_Content != null && _Canvas_Content != null)
                {
                    // The range runs from -contentWidth, where the content's right edge meets the
                    // viewport's left edge, to the viewport width, where its left edge meets the
                    // right edge; with a 200 wide viewport and 100 wide content, 250 becomes 200
                    // and -130 becomes -100.
                    val = Math.Min(_Canvas_Content.ActualWidth, Math.Max(-_ContentWidth, value));
                }
                // Floor keeps the content on whole pixels, rounding toward negative infinity: 12.7
                // becomes 12 and -3.2 becomes -4. Clamp and floor live only in this CLR setter;
                // bindings and direct SetValue calls store values without them.
                SetValue(OffsetXProperty, Math.Floor(val));
            }
        }

        public double OffsetY
        {
            get { return (double)GetValue(OffsetYProperty); }
            set
            {
                var val = value;
                if (_Border_Content != null && _Canvas_Content != null)
                {
                    // Same rule vertically: from -contentHeight, content just above the top edge,
                    // up to the viewport height, content just below the bottom edge.
                    val = Math.Min(_Canvas_Content.ActualHeight, Math.Max(-_ContentHeight, value));
                }
                SetValue(OffsetYProperty, Math.Floor(val));
            }
        }
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(OverScrollViewer));
        /// <summary>
        /// Every stored offset change, whether from the setter, a binding or SetValue, runs
        /// ScrollChanged to move the content and the thumbs.
        /// </summary>
        public static readonly DependencyProperty OffsetXProperty = DependencyProperty.Register("OffsetX", typeof(double), typeof(OverScrollViewer), new PropertyMetadata((d, e) => ((OverScrollViewer)d).ScrollChanged()));
        public static readonly DependencyProperty OffsetYProperty = DependencyProperty.Register("OffsetY", typeof(double), typeof(OverScrollViewer), new PropertyMetadata((d, e) => ((OverScrollViewer)d).ScrollChanged()));

        /// <summary>
        /// Can run again when the template changes; with no template it returns before touching any
        /// part.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (Template == null)
                return;

            // Runs before the parts are looked up, so any clamp here uses the previous template's
            // parts; only the horizontal offset is reset.
            OffsetX = 0;

            // Each part is detached from the previously found element before the field is
            // replaced, so a re-applied template does not leave handlers on old elements or
            // subscribe twice to the same one.
            if (_RepeatButton_Left != null)
                _RepeatButton_Left.Click -= RepeatButton_Left_Click;

            _RepeatButton_Left = Template.FindName("RepeatButton_Left", this) as RepeatButton;
            if (_RepeatButton_Left != null)
                _RepeatButton_Left.Click += RepeatButton_Left_Click;

            if (_RepeatButton_Right != null)
                _RepeatButton_Right.Click -= RepeatButton_Right_Click;

            _RepeatButton_Right = Template.FindName("RepeatButton_Right", this) as RepeatButton;
            if (_RepeatButton_Right != null)
                _RepeatButton_Right.Click += RepeatButton_Right_Click;

            if (_RepeatButton_Up != null)
                _RepeatButton_Up.Click -= RepeatButton_Up_Click;

            _RepeatButton_Up = Template.FindName("RepeatButton_Up", this) as RepeatButton;
            if (_RepeatButton_Up != null)
                _RepeatButton_Up.Click += RepeatButton_Up_Click;

            if (_RepeatButton_Down != null)
                _RepeatButton_Down.Click -= RepeatButton_Down_Click;

            _RepeatButton_Down = Template.FindName("RepeatButton_Down", this) as RepeatButton;
            if (_RepeatButton_Down != null)
                _RepeatButton_Down.Click += RepeatButton_Down_Click;

            if (_RepeatButton_LargeLeft != null)
                _RepeatButton_LargeLeft.Click -= RepeatButton_LargeLeft_Click;

            _RepeatButton_LargeLeft = Template.FindName("RepeatButton_LargeLeft", this) as RepeatButton;
            if (_RepeatButton_LargeLeft != null)
                _RepeatButton_LargeLeft.Click += RepeatButton_LargeLeft_Click;

            if (_RepeatButton_LargeRight != null)
                _RepeatButton_LargeRight.Click -= RepeatButton_LargeRight_Click;

            _RepeatButton_LargeRight = Template.FindName("RepeatButton_LargeRight", this) as RepeatButton;
            if (_RepeatButton_LargeRight != null)
                _RepeatButton_LargeRight.Click += RepeatButton_LargeRight_Click;

            if (_RepeatButton_LargeUp != null)
                _RepeatButton_LargeUp.Click -= RepeatButton_LargeUp_Click;

            _RepeatButton_LargeUp = Template.FindName("RepeatButton_LargeUp", this) as RepeatButton;
            if (_RepeatButton_LargeUp != null)
                _RepeatButton_LargeUp.Click += RepeatButton_LargeUp_Click;

            if (_RepeatButton_LargeDown != null)
                _RepeatButton_LargeDown.Click -= RepeatButton_LargeDown_Click;

            _RepeatButton_LargeDown = Template.FindName("RepeatButton_LargeDown", this) as RepeatButton;
            if (_RepeatButton_LargeDown != null)
                _RepeatButton_LargeDown.Click += RepeatButton_LargeDown_Click;

            if (_Border_Content != null)
                _Border_Content.SizeChanged -= OverScrollViewer_SizeChanged;

            // Its SizeChanged reruns ScrollChanged because the content size sets both the offset
            // range and the thumb length.
            _Border_Content = Template.FindName("Border_Content", this) as Border;
            if (_Border_Content != null)
                _Border_Content.SizeChanged += OverScrollViewer_SizeChanged;

            if (_Canvas_Content != null)
            {
                _Canvas_Content.MouseMove -= this._Canvas_Content_MouseMove;
                _Canvas_Content.MouseLeftButtonDown -= this._Canvas_Content_MouseDown;
                _Canvas_Content.MouseLeftButtonUp -= this._Canvas_Content_MouseUp;
                _Canvas_Content.MouseRightButtonDown -= this._Canvas_Content_MouseDown;
                _Canvas_Content.MouseRightButtonUp -= this._Canvas_Content_MouseUp;
                _Canvas_Content.TouchDown -= this._Canvas_Content_MouseDown;
                _Canvas_Content.TouchUp -= this._Canvas_Content_MouseUp;
                _Canvas_Content.StylusDown -= this._Canvas_Content_MouseDown;
                _Canvas_Content.StylusUp -= this._Canvas_Content_MouseUp;
            }
            // Left, right, touch and stylus presses all share one down handler, and their releases
            // one up handler.
            _Canvas_Content = Template.FindName("Canvas_Content", this) as Canvas;
            if (_Canvas_Content != null)
            {
                _Canvas_Content.MouseMove += this._Canvas_Content_MouseMove;
                _Canvas_Content.MouseLeftButtonDown += this._Canvas_Content_MouseDown;
                _Canvas_Content.MouseLeftButtonUp += this._Canvas_Content_MouseUp;
                _Canvas_Content.MouseRightButtonDown += this._Canvas_Content_MouseDown;
                _Canvas_Content.MouseRightButtonUp += this._Canvas_Content_MouseUp;
                _Canvas_Content.TouchDown += this._Canvas_Content_MouseDown;
                _Canvas_Content.TouchUp += this._Canvas_Content_MouseUp;
                _Canvas_Content.StylusDown += this._Canvas_Content_MouseDown;
                _Canvas_Content.StylusUp += this._Canvas_Content_MouseUp;
            }

            if (_Thumb_ScrollX != null)
            {
                _Thumb_ScrollX.MouseDown -= _Thumb_ScrollX_MouseDown;
                _Thumb_ScrollX.MouseMove -= _Thumb_ScrollX_MouseMove;
                _Thumb_ScrollX.MouseUp -= _Thumb_ScrollX_MouseUp;
            }
            _Thumb_ScrollX = Template.FindName("Thumb_ScrollX", this) as Rectangle;
            if (_Thumb_ScrollX != null)
            {
                _Thumb_ScrollX.MouseDown += _Thumb_ScrollX_MouseDown;
                _Thumb_ScrollX.MouseMove += _Thumb_ScrollX_MouseMove;
                _Thumb_ScrollX.MouseUp += _Thumb_ScrollX_MouseUp;
            }

            // The scroll canvases get no handlers; they only supply the track length and the
            // coordinate space for thumb dragging.
            _Canvas_ScrollX = Template.FindName("Canvas_ScrollX", this) as Canvas;


            if (_Thumb_ScrollY != null)
            {
                _Thumb_ScrollY.MouseDown -= _Thumb_ScrollY_MouseDown;
                _Thumb_ScrollY.MouseMove -= _Thumb_ScrollY_MouseMove;
                _Thumb_ScrollY.MouseUp -= _Thumb_ScrollY_MouseUp;
            }
            _Thumb_ScrollY = Template.FindName("Thumb_ScrollY", this) as Rectangle;
            if (_Thumb_ScrollY != null)
            {
                _Thumb_ScrollY.MouseDown += _Thumb_ScrollY_MouseDown;
                _Thumb_ScrollY.MouseMove += _Thumb_ScrollY_MouseMove;
                _Thumb_ScrollY.MouseUp += _Thumb_ScrollY_MouseUp;
            }

            _Canvas_ScrollY = Template.FindName("Canvas_ScrollY", this) as Canvas;

            // Loaded comes after a layout pass, when ActualWidth and ActualHeight hold real sizes;
            // its handler detaches itself after one run.
            this.Loaded += OverScrollViewer_Loaded;
            // The control's own size feeds the viewport size and the track lengths, so a resize
            // must recompute thumbs and buttons.
            this.SizeChanged += OverScrollViewer_SizeChanged;
        }

        void OverScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= OverScrollViewer_Loaded;
            ScrollChanged();
        }

        void OverScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ScrollChanged();
        }

        /// <summary>
        /// The pointer's x inside the thumb at press time, or null when no horizontal drag is in
        /// progress.
        /// </summary>
        double? _DownPositionX;
        void _Thumb_ScrollX_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Drag state is recorded only when capture succeeds, so moves outside the thumb keep
            // reaching it and the release is seen.
            if (_Thumb_ScrollX.CaptureMouse())
            {
                _DownPositionX = e.GetPosition(_Thumb_ScrollX).X;
                // If the template defines no such visual state, GoToState changes nothing.
                VisualStateManager.GoToState(this, "XPressed", true);
            }
        }

        void _Thumb_ScrollX_MouseMove(object sender, MouseEventArgs e)
        {
            if (_DownPositionX == null || !_Thumb_ScrollX.IsMouseCaptured)
                return;

            var width = _Canvas_Content.ActualWidth;
            var contentWidth = _ContentWidth;
            var scrollWidth = _Canvas_ScrollX.ActualWidth;

            // The track stands for content width + viewport + content width: the clamp range of
            // width + contentWidth plus the thumb's own share of contentWidth.
            var sumWidth = width + contentWidth * 2;

            // def is where the thumb's left edge should now sit on the track: pointer position on
            // the track minus the grab point inside the thumb.
            var def = e.GetPosition(_Canvas_ScrollX).X - _DownPositionX.Value;
            // Inverse of GetPositionX: with viewport 200, content 100 and track 100, sumWidth is
            // 400, so def 50 gives 200 - 50*400/100 = 0, and def 0 gives 200, the content just
            // past the viewport's right edge.
            var offSet = width - def * sumWidth / scrollWidth;

            // The setter clamps, so dragging past either end of the track pins the content at the
            // range limit.
            this.OffsetX = offSet;
        }

        void _Thumb_ScrollX_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Clearing the press point and releasing capture ends the drag; NotPressed is the
            // state both axes return to.
            _DownPositionX = null;
            _Thumb_ScrollX.ReleaseMouseCapture();
            VisualStateManager.GoToState(this, "NotPressed", true);
        }



        /// <summary>
        /// The vertical drag mirrors the horizontal one: press y inside the thumb, null when idle.
        /// </summary>
        double? _DownPositionY;
        void _Thumb_ScrollY_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (_Thumb_ScrollY.CaptureMouse())
            {
                _DownPositionY = e.GetPosition(_Thumb_ScrollY).Y;
                VisualStateManager.GoToState(this, "YPressed", true);
            }
        }

        void _Thumb_ScrollY_MouseMove(object sender, MouseEventArgs e)
        {
            if (_DownPositionY == null || !_Thumb_ScrollY.IsMouseCaptured)
                return;

            var height = _Canvas_Content.ActualHeight;
            var contentHeight = _ContentHeight;
            var scrollHeight = _Canvas_ScrollY.ActualHeight;

            var sumHeight = height + contentHeight * 2;

            var def = e.GetPosition(_Canvas_ScrollY).Y - _DownPositionY.Value;
            // Same inverse mapping as the horizontal drag, using heights and the vertical track.
            var offSet = height - def * sumHeight / scrollHeight;

            this.OffsetY = offSet;
        }

        void _Thumb_ScrollY_MouseUp(object sender, MouseButtonEventArgs e)
        {
            _DownPositionY = null;
            _Thumb_ScrollY.ReleaseMouseCapture();
            VisualStateManager.GoToState(this, "NotPressed", true);
        }

        /// <summary>
        /// Positive steps move the content right or down, revealing more of what lies to its left
        /// or above; small buttons step 4 and large ones 40, before the setter clamps and floors.
        /// </summary>
        void RepeatButton_Left_Click(object sender, RoutedEventArgs e)
        {
            this.OffsetX = this.OffsetX + 4;
        }
        void RepeatButton_Right_Click(object sender, RoutedEventArgs e)
        {
            this.OffsetX = this.OffsetX - 4;
        }
        void RepeatButton_Up_Click(object sender, RoutedEventArgs e)
        {
            this.OffsetY = this.OffsetY + 4;
        }
        void RepeatButton_Down_Click(object sender, RoutedEventArgs e)
        {
            this.OffsetY = this.OffsetY - 4;
        }

        void RepeatButton_LargeLeft_Click(object sender, RoutedEventArgs e)
        {
            this.OffsetX = this.OffsetX + 40;
        }
        void RepeatButton_LargeRight_Click(object sender, RoutedEventArgs e)
        {
            this.OffsetX = this.OffsetX - 40;
        }
        void RepeatButton_LargeUp_Click(object sender, RoutedEventArgs e)
        {
            this.OffsetY = this.OffsetY + 40;
        }
        void RepeatButton_LargeDown_Click(object sender, RoutedEventArgs e)
        {
            this.OffsetY = this.OffsetY - 40;
        }

        private void ScrollChanged()
        {
            if (_Border_Content == null || _Canvas_Content == null)
                return;

            // The content element's position is exactly the offset pair; the thumb math below
            // reads OffsetX and OffsetY, not the element.
            Canvas.SetLeft(_Border_Content, OffsetX);
            Canvas.SetTop(_Border_Content, OffsetY);

            if (_Thumb_ScrollX != null && _Canvas_ScrollX != null)
            {
                // Item1 is the thumb's left on the track, Item2 its width.
                var item = GetPositionX();
                Canvas.SetLeft(_Thumb_ScrollX, item.Item1);
                _Thumb_ScrollX.Width = item.Item2;


                if (_RepeatButton_LargeLeft != null)
                {
                    Canvas.SetLeft(_RepeatButton_LargeLeft, 0);
                    // The large-left button covers the track from 0 to the thumb, the large-right
                    // one from the thumb's far end to the track end; Math.Max keeps widths from
                    // going negative, which Width does not accept, when an unclamped offset puts
                    // the thumb past an end.
                    _RepeatButton_LargeLeft.Width = Math.Max(0, item.Item1);

                }
                if (_RepeatButton_LargeRight != null)
                {
                    Canvas.SetLeft(_RepeatButton_LargeRight, item.Item1 + item.Item2);
                    _RepeatButton_LargeRight.Width = Math.Max(0, _Canvas_ScrollX.ActualWidth - (item.Item1 + item.Item2));
                }
            }

            if (_Thumb_ScrollY != null && _Canvas_ScrollY != null)
            {
                // Vertical counterpart: Item1 is the thumb's top, Item2 its height, and the large
                // up and down buttons fill the track above and below it.
                var item = GetPositionY();
                Canvas.SetTop(_Thumb_ScrollY, item.Item1);
                _Thumb_ScrollY.Height = item.Item2;


                if (_RepeatButton_LargeUp != null)
                {
                    Canvas.SetTop(_RepeatButton_LargeUp, 0);
                    _RepeatButton_LargeUp.Height = Math.Max(0, item.Item1);

                }
                if (_RepeatButton_LargeDown != null)
                {
                    Canvas.SetTop(_RepeatButton_LargeDown, item.Item1 + item.Item2);
                    _RepeatButton_LargeDown.Height = Math.Max(0, _Canvas_ScrollY.ActualHeight - (item.Item1 + item.Item2));
                }
            }
        }

        /// <summary>
        /// Thumb 位置を返す
        /// </summary>
        Tuple<double, double> GetPositionX()
        {
            var width = _Canvas_Content.ActualWidth;
            var contentWidth = _ContentWidth;
            var scrollWidth = _Canvas_ScrollX.ActualWidth;

            var sumWidth = width + contentWidth * 2;

            // position counts from the range's right limit: OffsetX equal to the viewport width
            // gives 0, OffsetX equal to -contentWidth gives width + contentWidth.
            var position = width - OffsetX;
            var offsetX = position * scrollWidth / sumWidth;
            // Example with viewport 200, content 100 and track 100: sumWidth 400, so OffsetX 0
            // gives left 50 and width 25, and OffsetX -100 gives left 75, ending the thumb at 100,
            // the track end. With viewport and content both 0 wide, sumWidth is 0 and the
            // divisions give NaN or infinity.
            var thumbWidth = contentWidth * scrollWidth / sumWidth;

            return new Tuple<double, double>(offsetX, thumbWidth);
        }

        /// <summary>
        /// Thumb 位置を返す
        /// </summary>
        Tuple<double, double> GetPositionY()
        {
            // Vertical counterpart of GetPositionX, using heights and OffsetY.
            var height = _Canvas_Content.ActualHeight;
            var contentHeight = _ContentHeight;
            var scrollHeight = _Canvas_ScrollY.ActualHeight;

            var sumHeight = height + contentHeight * 2;

            var position = height - OffsetY;
            var offsetY = position * scrollHeight / sumHeight;
            var thumbHeight = contentHeight * scrollHeight / sumHeight;

            return new Tuple<double, double>(offsetY, thumbHeight);
        }

        double _ContentWidth
        {
            get
            {
                // Zero until the template provides the content border.
                if (_Border_Content == null)
                    return 0;

                return _Border_Content.ActualWidth;
            }
        }

        double _ContentHeight
        {
            get
            {
                if (_Border_Content == null)
                    return 0;

                return _Border_Content.ActualHeight;
            }
        }


        /// <summary>
        /// Pointer position relative to the content canvas, set when a press gains capture and on
        /// every move over the canvas whether or not a button is held; null until first set.
        /// </summary>
        public Point? MousePosition
        {
            get { return GetValue(MousePositionProperty) as Point?; }
            set { SetValue(MousePositionProperty, value); }
        }
        public static readonly DependencyProperty MousePositionProperty = DependencyProperty.Register("MousePosition", typeof(Point?), typeof(OverScrollViewer));

        /// <summary>
        /// Runs once when a left press gains capture on the content canvas.
        /// </summary>
        public ICommand LeftCommand
        {
            get { return GetValue(LeftCommandProperty) as ICommand; }
            set { SetValue(LeftCommandProperty, value); }
        }
        public static readonly DependencyProperty LeftCommandProperty = DependencyProperty.Register("LeftCommand", typeof(ICommand), typeof(OverScrollViewer));


        /// <summary>
        /// Runs on each mouse move while the left press that gained capture is held.
        /// </summary>
        public ICommand LeftDragCommand
        {
            get { return GetValue(LeftDragCommandProperty) as ICommand; }
            set { SetValue(LeftDragCommandProperty, value); }
        }
        public static readonly DependencyProperty LeftDragCommandProperty = DependencyProperty.Register("LeftDragCommand", typeof(ICommand), typeof(OverScrollViewer));

        /// <summary>
        /// Runs once when a right press gains capture, if the left button is not also down.
        /// </summary>
        public ICommand RightCommand
        {
            get { return GetValue(RightCommandProperty) as ICommand; }
            set { SetValue(RightCommandProperty, value); }
        }
        public static readonly DependencyProperty RightCommandProperty = DependencyProperty.Register("RightCommand", typeof(ICommand), typeof(OverScrollViewer));

        /// <summary>
        /// Runs on each mouse move while the right press that gained capture is held.
        /// </summary>
        public ICommand RightDragCommand
        {
            get { return GetValue(RightDragCommandProperty) as ICommand; }
            set { SetValue(RightDragCommandProperty, value); }
        }
        public static readonly DependencyProperty RightDragCommandProperty = DependencyProperty.Register("RightDragCommand", typeof(ICommand), typeof(OverScrollViewer));

        /// <summary>
        /// Reached only through the subscription made in the down handler; it detaches itself at
        /// once so each press runs at most one press command.
        /// </summary>
        void _Canvas_Content_GotMouseCapture(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Marking the event handled stops the bubbling capture event from reaching ancestors.
            e.Handled = true;

            _Canvas_Content.GotMouseCapture -= this._Canvas_Content_GotMouseCapture;

            this.MousePosition = e.GetPosition(_Canvas_Content);

            // Left wins when both buttons are down; commands are executed with a null parameter
            // and CanExecute is not consulted.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                _LeftPressed = true;
                _RightPressed = false;
                if (this.LeftCommand != null)
                    this.LeftCommand.Execute(null);
            }

            else if (e.RightButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                _LeftPressed = false;
                _RightPressed = true;
                if (this.RightCommand != null)
                    this.RightCommand.Execute(null);
            }
            else
            {
                // Capture gained with neither mouse button down is released at once and no command
                // runs.
                _LeftPressed = false;
                _RightPressed = false;
                _Canvas_Content.ReleaseMouseCapture();
            }
        }

        /// <summary>
        /// Set only by the capture handler, with at most one true at a time, and cleared by any up
        /// event; they decide which drag command MouseMove runs.
        /// </summary>
        private bool _LeftPressed;
        private bool _RightPressed;

        void _Canvas_Content_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            e.Handled = true;

            // The position is updated before the drag commands run, so it is current when they
            // execute.
            this.MousePosition = e.GetPosition(_Canvas_Content);

            if (_LeftPressed && this.LeftDragCommand != null)
                this.LeftDragCommand.Execute(null);

            if (_RightPressed && this.RightDragCommand != null)
                this.RightDragCommand.Execute(null);
        }

        void _Canvas_Content_MouseDown(object sender, RoutedEventArgs e)
        {
            // Subscribed before CaptureMouse so the capture handler sees the capture this call
            // creates. Unsubscribed first, since a press while the capture is held raises no
            // capture event and leaves the handler subscribed.
            _Canvas_Content.GotMouseCapture -= this._Canvas_Content_GotMouseCapture;
            _Canvas_Content.GotMouseCapture += this._Canvas_Content_GotMouseCapture;
            _Canvas_Content.CaptureMouse();
        }

        void _Canvas_Content_MouseUp(object sender, RoutedEventArgs e)
        {
            // Any up event from mouse, touch or stylus clears both flags and ends capture, which
            // stops the drag commands.
            _LeftPressed = false;
            _RightPressed = false;
            _Canvas_Content.ReleaseMouseCapture();
        }
    }
}
