/*
 * Builds and caches small tile bitmaps for one colored block cell: a diamond top in the given
 * color, plus optional left and right side faces and black edge lines chosen by the four flags in
 * the key. Get and GetBuilder both go through Get_Sub, so equal keys share one cached item and
 * both calls return parts of the same object. Sizes come from SettingModel when an item is first
 * built.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows;
using NorriLia.Modules;

namespace NanoBlockMaker.Model
{
    internal static class QuaterImageManager
    {
        public static ImageSource Get(Tuple<Color, bool, bool, bool, bool> data)
        {
            return Get_Sub(data).Source;
        }

        public static BitmapBuilder GetBuilder(Tuple<Color, bool, bool, bool, bool> data)
        {
            return Get_Sub(data).Builder;
        }

        /// <summary>
        /// Cache searched linearly by key; entries are only ever added, so each distinct tuple is
        /// drawn once.
        /// </summary>
        static List<ImageManagerItem> _Images = new List<ImageManagerItem>();

        /// <summary>
        /// Tuple equality compares each component, so two keys match only when the color and all
        /// four flags are equal.
        /// </summary>
        static ImageManagerItem Get_Sub(Tuple<Color, bool, bool, bool, bool> data)
        {
            foreach (var item in _Images)
            {
                if (item.Data.Equals(data))
                {
                    return item;
                }
            }

            var created = new ImageManagerItem(data);
            _Images.Add(created);
            return created;
        }

        class ImageManagerItem
        {
            public Tuple<Color, bool, bool, bool, bool> Data { get; private set; }
            public ImageSource Source { get; private set; }
            public BitmapBuilder Builder { get; private set; }

            public ImageManagerItem(Tuple<Color, bool, bool, bool, bool> data)
            {
                Data = data;

                var quater_w = SettingModel.QuaterWidth;
                var quater_h = SettingModel.QuaterHeight;

                // Canvas is twice the quarter width wide and quarter width plus quarter height
                // tall; with 4 and 6 that is 8 by 10 pixels.
                var builder = new BitmapBuilder(quater_w * 2, quater_w + quater_h);

                for (var y = 0; y < quater_w; ++y)
                {
                    // Half-width of the diamond row, widening then narrowing. With width 4, rows 0
                    // and 3 give step 1 (pixels 3 to 4), and rows 1 and 2 give step 3 (pixels 1 to
                    // 6).
                    var step = Math.Min(Math.Min((y + 1) * 2, (quater_w - y) * 2), quater_w) - 1;
                    for (var x = quater_w - step; x < quater_w + step; ++x)
                    {
                        builder.PutPixel(x, y, data.Item1);
                    }
                }

                // Side faces start at row 1 and slope half a pixel per column: the left face drops
                // toward the center and the right face rises away from it.
                for (var y = 1; y < quater_h; ++y)
                {
                    if (data.Item4)
                    {
                        for (var x = 0; x < quater_w; ++x)
                        {
                            // Item4 draws the left face, moved a quarter of the way toward white;
                            // a red of 200 gives 200 + 55 * 0.25 = 213 after truncation.
                            builder.PutPixel(x, y + quater_w / 2 + x / 2, Color.FromArgb(
                                data.Item1.A,
                                (byte)(data.Item1.R + (255 - data.Item1.R) * 0.25),
                                (byte)(data.Item1.G + (255 - data.Item1.G) * 0.25),
                                (byte)(data.Item1.B + (255 - data.Item1.B) * 0.25)));
                        }
                    }
                    if (data.Item3)
                    {
                        for (var x = 0; x < quater_w; ++x)
                        {
                            // Item3 draws the right face, darkened by a quarter; a red of 200
                            // becomes 150.
                            builder.PutPixel(quater_w + x, y + quater_w / 2 + (quater_w - 1 - x) / 2, Color.FromArgb(
                                data.Item1.A,
                                (byte)(data.Item1.R - data.Item1.R * 0.25),
                                (byte)(data.Item1.G - data.Item1.G * 0.25),
                                (byte)(data.Item1.B - data.Item1.B * 0.25)));
                        }
                    }
                }

                // Diagonal edge lines: upper and lower are the two diagonal heights for column x,
                // e.g. with width 4 column 0 gives upper 0 and lower 1.
                for (var x = 0; x < quater_w; ++x)
                {
                    var upper = x / 2;
                    var lower = quater_w / 2 - 1 - upper;
                    if (data.Item5)
                    {
                        builder.PutPixel(x, lower, SettingModel.QuaterLineColor);
                    }
                    if (data.Item2)
                    {
                        builder.PutPixel(x + quater_w, upper, SettingModel.QuaterLineColor);
                    }
                    if (data.Item3)
                    {
                        builder.PutPixel(x + quater_w, quater_w / 2 + lower, SettingModel.QuaterLineColor);
                        builder.PutPixel(x + quater_w, quater_w / 2 + quater_h + lower, SettingModel.QuaterLineColor);
                    }
                    if (data.Item4)
                    {
                        builder.PutPixel(x, quater_w / 2 + upper, SettingModel.QuaterLineColor);
                        builder.PutPixel(x, quater_w / 2 + quater_h + upper, SettingModel.QuaterLineColor);
                    }
                }

                // Vertical edges are drawn only where two faces meet: the outer left, the outer
                // right, and the two center columns between the side faces.
                for (var y = 1; y < quater_h; ++y)
                {
                    if (data.Item5 && data.Item4)
                    {
                        builder.PutPixel(0, y + quater_w / 2, SettingModel.QuaterLineColor);
                    }
                    if (data.Item2 && data.Item3)
                    {
                        builder.PutPixel(quater_w * 2 - 1, y + quater_w / 2, SettingModel.QuaterLineColor);
                    }
                    if (data.Item3 && data.Item4)
                    {
                        builder.PutPixel(quater_w, y + quater_w - 1, SettingModel.QuaterLineColor);
                        builder.PutPixel(quater_w - 1, y + quater_w - 1, SettingModel.QuaterLineColor);
                    }
                }

                Builder = builder;
                Source = builder.BitmapSource;
            }
        }
    }
}
