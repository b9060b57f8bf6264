/*
 * Lets the user pick an ARGB colour with four sliders and a live preview brush. The constructor
 * loads the starting colour into the public Color field and the sliders. Slider_ValueChanged
 * repaints Brush_Fill from the sliders, and one button copies them into Color and returns true.
 * The other returns false and leaves Color at the starting value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace NanoBlockMaker.Windows
{
    public partial class ColorPickerDialog : Window
    {
        public Color Color;

        public ColorPickerDialog(Color color)
            : base()
        {
            this.InitializeComponent();

            Color = color;

            // Each channel goes to its own slider so the dialog opens on the caller's colour,
            // alpha included.
            Slider_A.Value = color.A;
            Slider_R.Value = color.R;
            Slider_G.Value = color.G;
            Slider_B.Value = color.B;
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The byte casts drop any fraction, so a slider at 127.9 gives a channel of 127.
            Brush_Fill.Color = Color.FromArgb((byte)Slider_A.Value, (byte)Slider_R.Value, (byte)Slider_G.Value, (byte)Slider_B.Value);
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Color is only overwritten on confirm, so callers should read it only after a true
            // dialog result.
            Color = System.Windows.Media.Color.FromArgb((byte)Slider_A.Value, (byte)Slider_R.Value, (byte)Slider_G.Value, (byte)Slider_B.Value);

            // Setting DialogResult on a window shown with ShowDialog closes it and makes
            // ShowDialog return this value.
            DialogResult = true;
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
