/*
 * A Grid that splits itself into GridWidth by GridHeight equal star-sized cells and reports the
 * cell under the mouse as MousePosition, in cell units rather than pixels. Left press runs Command
 * once. While the left button stays down, each mouse move runs it again if RepeatCommand is set.
 * Right press runs RightCommand, and moves with the right button down run RightDragCommand. Every
 * command is executed with a null parameter, so handlers read MousePosition to learn the target
 * cell. Leaving the control clears both pressed flags and sets MousePosition to null.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using NorriLia;

namespace NorriLia.Controls
{
    public class AutoGrid : Grid
    {
        public static readonly DependencyProperty MousePositionProperty =
            DependencyProperty.Register("MousePosition", typeof(Point?), typeof(AutoGrid));

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(AutoGrid));

        public static readonly DependencyProperty RightCommandProperty =
            DependencyProperty.Register("RightCommand", typeof(ICommand), typeof(AutoGrid));

        public static readonly DependencyProperty RightDragCommandProperty =
            DependencyProperty.Register("RightDragCommand", typeof(ICommand), typeof(AutoGrid));

        /// <summary>
        /// Changing either grid dimension rebuilds the row and column definitions through
        /// RefreshGrid.
        /// </summary>
        public static readonly DependencyProperty GridWidthProperty =
            DependencyProperty.Register("GridWidth", typeof(int), typeof(AutoGrid),
                new PropertyMetadata(
                    (sender, arg) =>
                    {
                        ((AutoGrid)sender).RefreshGrid();
                    }));

        public static readonly DependencyProperty GridHeightProperty =
            DependencyProperty.Register("GridHeight", typeof(int), typeof(AutoGrid),
                new PropertyMetadata(
                    (sender, arg) =>
                    {
                        ((AutoGrid)sender).RefreshGrid();
                    }));

        public AutoGrid()
            : base()
        { }

        public Point? MousePosition
        {
            get { return GetValue(MousePositionProperty) as Point?; }
            set { SetValue(MousePositionProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public ICommand RightCommand
        {
            get { return (ICommand)GetValue(RightCommandProperty); }
            set { SetValue(RightCommandProperty, value); }
        }

        public ICommand RightDragCommand
        {
            get { return (ICommand)GetValue(RightDragCommandProperty); }
            set { SetValue(RightDragCommandProperty, value); }
        }

        public int GridWidth
        {
            get { return (int)GetValue(GridWidthProperty); }
            set { SetValue(GridWidthProperty, value); }
        }

        public int GridHeight
        {
            get { return (int)GetValue(GridHeightProperty); }
            set { SetValue(GridHeightProperty, value); }
        }

        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseMove(e);

            var p = e.GetPosition(this);

            // The pixel position is divided by the cell size and truncated, then clamped to the
            // last cell. For example, with ActualWidth 200 and GridWidth 10, cells are 20 wide, so
            // X 59 gives column 2. X 200 would give 10 but is clamped to 9.
            MousePosition = new Point(
                Math.Min((int)(p.X / (this.ActualWidth / GridWidth)), GridWidth - 1),
                Math.Min((int)(p.Y / (this.ActualHeight / GridHeight)), GridHeight - 1));

            // MousePosition is set before any command runs, so a drag command sees the cell just
            // entered.
            if(RepeatCommand && _Pressed && (Command != null))
            {
                Command.Execute(null);
            }

            if (_RightPressed && (RightDragCommand != null))
            {
                RightDragCommand.Execute(null);
            }
        }

        /// <summary>
        /// Defaults to true, so holding the left button paints across every cell the pointer
        /// crosses. When false, Command runs only on the press itself.
        /// </summary>
        private bool _RepeatCommand = true;

        public bool RepeatCommand
        {
            get { return _RepeatCommand; }
            set { _RepeatCommand = value; }
        }

        private bool _Pressed = false;

        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            // The flag is set before Command runs, and only OnMouseMove reads it for repeats.
            _Pressed = true;

            if (Command != null)
            {
                Command.Execute(null);
            }
        }

        protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            _Pressed = false;
        }

        private bool _RightPressed = false;

        protected override void OnMouseRightButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            _RightPressed = true;

            if (RightCommand != null)
            {
                RightCommand.Execute(null);
            }
        }

        protected override void OnMouseRightButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            _RightPressed = false;
        }

        /// <summary>
        /// Clearing both flags here means a button released outside the control does not leave a
        /// drag running. Coming back in with a button held does not resume the drag until the
        /// button is pressed again.
        /// </summary>
        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            _Pressed = false;
            _RightPressed = false;

            MousePosition = null;
        }

        /// <summary>
        /// All definitions are star-sized with weight 1, so every cell gets an equal share of the
        /// space. A dimension of zero or less leaves no definitions on that axis.
        /// </summary>
        protected virtual void RefreshGrid()
        {
            var size = new System.Windows.GridLength(1, System.Windows.GridUnitType.Star);

            ColumnDefinitions.Clear();
            for (var i = 0; i < GridWidth; i++)
                ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition() { Width = size });

            RowDefinitions.Clear();
            for (var i = 0; i < GridHeight; i++)
                RowDefinitions.Add(new System.Windows.Controls.RowDefinition() { Height = size });
        }
    }
}
