/*
 * Counts placed blocks per kind, where a kind is a shape in either orientation plus a color and a
 * block type. GetCounter finds the matching counter or creates and adds one, and CompareWith gives
 * a sort order by color, then size, then type.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Microsoft.Win32;
using NorriLia;
using DataModel = NanoBlockMaker.DataModel;
using Model = NanoBlockMaker.Model;
using View = NanoBlockMaker.Windows;
using NorriLia.ViewModel;
using NorriLia.Modules;

namespace NanoBlockMaker.ViewModels
{
    public class CounterViewModel : ViewModelBase
    {
        /// <summary>
        /// Stored with _Width as the larger side, so a 4x2 and a 2x4 block map to the same counter.
        /// </summary>
        int _Width;
        int _Height;
        Color _Color;
        DataModel.NanoBlockTypes _Type;

        public ImageSource Image { get; private set; }

        /// <summary>
        /// Kept in the base property store, so changes notify bound views.
        /// </summary>
        public int Count
        {
            get { return Get<int>("Count"); }
            set { base.Set("Count", value); }
        }

        public CounterViewModel(BlockViewModel block)
        {
            _Width = Math.Max(block.Width, block.Height);
            _Height = Math.Min(block.Width, block.Height);
            _Color = block.Color;
            _Type = block.Type;
            // Sizes are halved before asking for the image, as the palette does with its doubled
            // sizes.
            Image = Model.ImageManager.Get(_Width / 2, _Height / 2, _Color, _Type);
        }

        /// <summary>
        /// Matches either orientation; color and type must also be equal.
        /// </summary>
        public bool IsSame(BlockViewModel block)
        {
            if ((block.Width == _Width && block.Height == _Height) || (block.Width == _Height && block.Height == _Width))
            {
                if (block.Color.Equals(_Color))
                {
                    return block.Type == _Type;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns 1, -1 or 0 comparing alpha, red, green and blue, then width and height; on a
        /// full tie a Harf block sorts after any other type and a Circle after a Normal, and any
        /// other pair of types compares equal.
        /// </summary>
        public int CompareWith(CounterViewModel block)
        {
            if (_Color.A > block._Color.A)
            {
                return 1;
            }
            if (_Color.A < block._Color.A)
            {
                return -1;
            }
            if (_Color.R > block._Color.R)
            {
                return 1;
            }
            if (_Color.R < block._Color.R)
            {
                return -1;
            }
            if (_Color.G > block._Color.G)
            {
                return 1;
            }
            if (_Color.G < block._Color.G)
            {
                return -1;
            }
            if (_Color.B > block._Color.B)
            {
                return 1;
            }
            if (_Color.B < block._Color.B)
            {
                return -1;
            }

            if (_Width > block._Width)
            {
                return 1;
            }
            if (_Width < block._Width)
            {
                return -1;
            }

            if (_Height > block._Height)
            {
                return 1;
            }
            if (_Height < block._Height)
            {
                return -1;
            }

            if (_Type == DataModel.NanoBlockTypes.Harf && block._Type != DataModel.NanoBlockTypes.Harf)
            {
                return 1;
            }
            if (_Type != DataModel.NanoBlockTypes.Harf && block._Type == DataModel.NanoBlockTypes.Harf)
            {
                return -1;
            }

            if (_Type == DataModel.NanoBlockTypes.Circle && block._Type == DataModel.NanoBlockTypes.Normal)
            {
                return 1;
            }
            if (_Type == DataModel.NanoBlockTypes.Normal && block._Type == DataModel.NanoBlockTypes.Circle)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Returns the existing counter for the block's kind or adds a new one to the collection;
        /// it does not change Count.
        /// </summary>
        public static CounterViewModel GetCounter(ICollection<CounterViewModel> counters, BlockViewModel block)
        {
            var ret = counters.FirstOrDefault(item => item.IsSame(block));

            if (ret == null)
            {
                ret = new CounterViewModel(block);
                counters.Add(ret);
            }

            return ret;
        }
    }
}
