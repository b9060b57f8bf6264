/*
 * A control with two independent checked flags, set by left and right mouse clicks. Each flag is a
 * dependency property whose change callback moves the control into its own pair of visual states.
 * OnApplyTemplate replays both flags so a newly applied template shows the current values. The
 * mouse handlers add MouseOver, Pressed and Normal states. A button press captures the mouse so
 * the matching release comes back to this control, and only a release inside its bounds sets the
 * flag.
 */
using System.Windows; //追加
using System.Windows.Controls; //追加
using System.Windows.Media; //追加
using System.Windows.Input;

namespace NorriLia.Controls
{
    public class DualToggleButton : Control
    {
        public bool LeftChecked
        {
            get { return (bool)GetValue(LeftCheckedProperty); }
            set { SetValue(LeftCheckedProperty, value); }
        }
        /// <summary>
        /// The callback runs on every value change, including those from bindings. GoToState has no
        /// visible effect if the template lacks the named state.
        /// </summary>
        public static readonly DependencyProperty LeftCheckedProperty =
            DependencyProperty.Register("LeftChecked",
            typeof(bool),
            typeof(DualToggleButton),
            new PropertyMetadata(new PropertyChangedCallback((sender, e) =>
                VisualStateManager.GoToState((FrameworkElement)sender, (bool)e.NewValue ? "LeftChecked" : "LeftUnchecked", true))));

        public bool RightChecked
        {
            get { return (bool)GetValue(RightCheckedProperty); }
            set { SetValue(RightCheckedProperty, value); }
        }
        public static readonly DependencyProperty RightCheckedProperty =
            DependencyProperty.Register("RightChecked",
            typeof(bool),
            typeof(DualToggleButton),
            new PropertyMetadata(new PropertyChangedCallback((sender, e) =>
                VisualStateManager.GoToState((FrameworkElement)sender, (bool)e.NewValue ? "RightChecked" : "RightUnchecked", true))));

        /// <summary>
        /// Flags can change before any template exists, so both states are set again once the
        /// template is in place.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            VisualStateManager.GoToState(this, LeftChecked ? "LeftChecked" : "LeftUnchecked", true);
            VisualStateManager.GoToState(this, RightChecked ? "RightChecked" : "RightUnchecked", true);
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            VisualStateManager.GoToState(this, "MouseOver", true);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            VisualStateManager.GoToState(this, "Normal", true);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // Capture makes the release reach this control even after the pointer has left it, so
            // the Pressed look is always cleared.
            CaptureMouse();
            VisualStateManager.GoToState(this, "Pressed", true);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            ReleaseMouseCapture();

            var pos = e.GetPosition(this);

            // Only a release inside the control checks the side, and clicking never clears it. Any
            // release ends the pressed look.
            VisualStateManager.GoToState(this, "Normal", true);
            // The release point must satisfy 0 ≤ X < ActualWidth and 0 ≤ Y < ActualHeight, so a
            // release exactly at X = ActualWidth counts as outside.
            if (0 <= pos.X && pos.X < ActualWidth)
                if (0 <= pos.Y && e.GetPosition(this).Y < ActualHeight)
                {
                    // The setter goes through SetValue, so the change callback switches the visual
                    // state and a two-way binding receives true.
                    LeftChecked = true;
                    // MouseOver is restored because the pointer is still over the control.
                    VisualStateManager.GoToState(this, "MouseOver", true);
                }
        }

        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonDown(e);
            CaptureMouse();
            VisualStateManager.GoToState(this, "Pressed", true);
        }

        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonUp(e);
            ReleaseMouseCapture();

            var pos = e.GetPosition(this);

            VisualStateManager.GoToState(this, "Normal", true);
            if (0 <= pos.X && pos.X < ActualWidth)
                if (0 <= pos.Y && e.GetPosition(this).Y < ActualHeight)
                {
                    // Mirrors the left release, acting on RightChecked and its states.
                    RightChecked = true;
                    VisualStateManager.GoToState(this, "MouseOver", true);
                }
        }
    }
}
