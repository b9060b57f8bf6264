/*
 * Holds fixed settings shared by the model and view models: the palette's block shapes, the
 * starting colors, and the size and line color of the tile images.
 */
using System;
using System.Collections.Generic;
using DataModel = NanoBlockMaker.DataModel;
using System.Windows.Media;

namespace NanoBlockMaker.Model
{
    internal static class SettingModel
    {
        /// <summary>
        /// Sizes are in block units; the palette doubles width and height for each entry and
        /// selects index 6, the 2 by 2 Normal block, at start.
        /// </summary>
        public static readonly List<DataModel.NanoBlock> BlockTypes = new List<DataModel.NanoBlock>
        {
            new DataModel.NanoBlock { Width=1, Height=1, Type=DataModel.NanoBlockTypes.Normal, },
            new DataModel.NanoBlock { Width=1, Height=1, Type=DataModel.NanoBlockTypes.Circle, },
            new DataModel.NanoBlock { Width=2, Height=1, Type=DataModel.NanoBlockTypes.Normal },
            new DataModel.NanoBlock { Width=2, Height=1, Type=DataModel.NanoBlockTypes.Harf },
            new DataModel.NanoBlock { Width=3, Height=1, Type=DataModel.NanoBlockTypes.Normal },
            new DataModel.NanoBlock { Width=4, Height=1, Type=DataModel.NanoBlockTypes.Normal },
            new DataModel.NanoBlock { Width=2, Height=2, Type=DataModel.NanoBlockTypes.Normal },
            new DataModel.NanoBlock { Width=4, Height=2, Type=DataModel.NanoBlockTypes.Normal },
            new DataModel.NanoBlock { Width=8, Height=2, Type=DataModel.NanoBlockTypes.Normal },
            new DataModel.NanoBlock { Width=10, Height=10, Type=DataModel.NanoBlockTypes.Normal },
        };

        public static readonly List<System.Windows.Media.Color> ColorTypes = new List<System.Windows.Media.Color>
        {
            System.Windows.Media.Colors.Red,
            System.Windows.Media.Colors.Green,
            System.Windows.Media.Colors.Blue,
            System.Windows.Media.Colors.White,
            System.Windows.Media.Colors.Yellow,
        };

        /// <summary>
        /// Tile images are built QuaterWidth * 2 by QuaterWidth + QuaterHeight pixels, 8 by 10
        /// here.
        /// </summary>
        public readonly static int QuaterWidth = 4;
        public readonly static int QuaterHeight = 6;
        /// <summary>
        /// Opaque black used for every edge line of the tile images.
        /// </summary>
        public readonly static Color QuaterLineColor = Color.FromArgb(255, 0, 0, 0);
    }
}
