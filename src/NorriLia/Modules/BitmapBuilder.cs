using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace NorriLia.Modules
{
    /// <summary>
    /// A BGRA pixel buffer to draw into. Set writes a colour as it is; Put draws it over what is
    /// there by its alpha. Pixels outside the buffer are skipped.
    /// </summary>
    public class BitmapBuilder
    {
        int _Width;
        int _Height;
        byte[] _Pixels;

        /// <summary>
        /// Every pixel starts transparent.
        /// </summary>
        public BitmapBuilder(int width, int height)
        {
            _Width = width;
            _Height = height;
            _Pixels = new byte[width * height * 4];
        }

        /// <summary>
        /// Every pixel starts in the given colour.
        /// </summary>
        public BitmapBuilder(int width, int height, Color color)
            : this(width, height)
        {
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    SetPixel(x, y, color);
                }
            }
        }

        /// <summary>
        /// A new frozen 96 dpi image of the pixels, or null when the buffer is empty.
        /// </summary>
        public BitmapSource BitmapSource
        {
            get
            {
                if (_Width == 0 || _Height == 0) { return null; }
                var source = BitmapSource.Create(_Width, _Height, 96, 96, PixelFormats.Bgra32, null, _Pixels, _Width * 4);
                source.Freeze();
                return source;
            }
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= _Width || y >= _Height) { return; }
            int i = (y * _Width + x) * 4;
            _Pixels[i] = color.B;
            _Pixels[i + 1] = color.G;
            _Pixels[i + 2] = color.R;
            _Pixels[i + 3] = color.A;
        }

        /// <summary>
        /// Draws the colour over the pixel: an opaque colour replaces it, a transparent one leaves
        /// it as it was, and one in between mixes with it.
        /// </summary>
        public void PutPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= _Width || y >= _Height) { return; }
            int i = (y * _Width + x) * 4;
            double upper = color.A / 255.0;
            double lower = _Pixels[i + 3] / 255.0 * (1 - upper);
            double alpha = upper + lower;
            if (alpha == 0) { return; }
            _Pixels[i] = (byte)Math.Round((color.B * upper + _Pixels[i] * lower) / alpha);
            _Pixels[i + 1] = (byte)Math.Round((color.G * upper + _Pixels[i + 1] * lower) / alpha);
            _Pixels[i + 2] = (byte)Math.Round((color.R * upper + _Pixels[i + 2] * lower) / alpha);
            _Pixels[i + 3] = (byte)Math.Round(alpha * 255);
        }

        /// <summary>
        /// Copies the source's pixels with its top-left corner at (x, y).
        /// </summary>
        public void SetSource(BitmapBuilder source, int x, int y)
        {
            for (int sy = 0; sy < source._Height; sy++)
            {
                for (int sx = 0; sx < source._Width; sx++)
                {
                    SetPixel(x + sx, y + sy, source.GetPixel(sx, sy));
                }
            }
        }

        /// <summary>
        /// Draws the source over this buffer with its top-left corner at (x, y); its transparent
        /// parts leave what is below.
        /// </summary>
        public void PutSource(BitmapBuilder source, int x, int y)
        {
            for (int sy = 0; sy < source._Height; sy++)
            {
                for (int sx = 0; sx < source._Width; sx++)
                {
                    PutPixel(x + sx, y + sy, source.GetPixel(sx, sy));
                }
            }
        }

        Color GetPixel(int x, int y)
        {
            int i = (y * _Width + x) * 4;
            return Color.FromArgb(_Pixels[i + 3], _Pixels[i + 2], _Pixels[i + 1], _Pixels[i]);
        }
    }
}
