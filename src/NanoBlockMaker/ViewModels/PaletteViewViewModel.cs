/*
 * Backs the palette panel: a fixed list of block shapes with preview images and an editable color
 * list bound to the main view model. The selected shape is pushed to the main view model's
 * SelectedBlockType, and Color is bound both ways to that object's Color, so changing it redraws
 * every preview. Changing a color also recolors matching blocks in every layer, and changing,
 * adding or removing a color resets the main view model's counters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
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
    class PaletteViewViewModel : ViewModelBase
    {
        /// <summary>
        /// One palette entry; Width and Height are already doubled from SettingModel's block units.
        /// </summary>
        public class BlockPaletteItemViewModel : ViewModelBase
        {
            public BlockPaletteItemViewModel(int width, int height, DataModel.NanoBlockTypes type)
            {
                Width = width;
                Height = height;
                Type = type;
            }

            public ImageSource Image
            {
                get { return Get<ImageSource>("Image"); }
                set { base.Set("Image", value); }
            }

            public int Width { get; private set; }

            public int Height { get; private set; }

            public DataModel.NanoBlockTypes Type { get; private set; }
        }

        public ObservableCollection<Color> Colors
        {
            get { return Get<ObservableCollection<Color>>("Colors"); }
            private set { base.Set("Colors", value); }
        }

        /// <summary>
        /// Read through Get&lt;Color&gt;, so an unset value comes back as the default color.
        /// </summary>
        public Color? Color
        {
            get { return Get<Color>("Color"); }
            set { base.Set("Color", value); }
        }

        public ObservableCollection<BlockPaletteItemViewModel> Blocks { get; private set; }

        public BlockPaletteItemViewModel SelectedBlock
        {
            get { return Get<BlockPaletteItemViewModel>("SelectedBlock"); }
            set { base.Set("SelectedBlock", value); }
        }

        public DelegateCommand Command_Change { get; private set; }

        public DelegateCommand Command_Remove { get; private set; }

        public DelegateCommand Command_Add { get; private set; }

        public PaletteViewViewModel()
        {
            Blocks = new ObservableCollection<BlockPaletteItemViewModel>();
            foreach (var block in Model.SettingModel.BlockTypes)
            {
                Blocks.Add(new BlockPaletteItemViewModel(block.Width * 2, block.Height * 2, block.Type));
            }
            // Set before AddEvent, so this first selection does not update SelectedBlockType.
            SelectedBlock = Blocks[6];
            Command_Change = new DelegateCommand(Execute_Change);
            Command_Remove = new DelegateCommand(Execute_Remove);
            Command_Add = new DelegateCommand(Execute_Add);
            // Events are added before the bindings, so the initial pull of Color already draws the
            // preview images.
            AddEvent("SelectedBlock", OnSelectedItemChanged);
            AddEvent("Color", OnColorChanged);
            var mainViewModel = MainWindowViewModel.Instance;
            Bind(mainViewModel, "ColorTypes", "Colors");
            Bind(mainViewModel.SelectedBlockType, "Color", "Color");
        }

        /// <summary>
        /// The new color is inserted at the old one's index and selected before the old one is
        /// removed, so the list keeps its order. Every block in every layer with the old color is
        /// then recolored and each layer is refreshed.
        /// </summary>
        void Execute_Change()
        {
            if (Colors == null)
            {
                return;
            }

            var dialog = new View.ColorPickerDialog(Color.Value)
            {
                Owner = Application.Current.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Title = "Change Color",
            };
            if (dialog.ShowDialog() == true)
            {
                var old = Color.Value;
                Colors.Insert(Colors.IndexOf(old), dialog.Color);
                Color = dialog.Color;
                Colors.Remove(old);

                foreach (var layer in MainWindowViewModel.Instance.Layers)
                {
                    foreach (var block in layer.Blocks)
                    {
                        if (old.Equals(block.Color))
                        {
                            block.Color = dialog.Color;
                        }
                    }
                    layer.UpdateBlocks(false);
                }

                MainWindowViewModel.Instance.ResetCounters();
            }
        }

        /// <summary>
        /// At least two colors must remain; after removal the first color is selected.
        /// </summary>
        void Execute_Remove()
        {
            if (Colors.Count == 1 || Color == null)
            {
                return;
            }

            Colors.Remove(Color.Value);
            Color = Colors[0];
            MainWindowViewModel.Instance.ResetCounters();
        }

        /// <summary>
        /// The picker starts at opaque white; the chosen color is appended and selected.
        /// </summary>
        void Execute_Add()
        {
            var dialog = new View.ColorPickerDialog(System.Windows.Media.Color.FromArgb(255, 255, 255, 255))
            {
                Owner = Application.Current.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Title = "New Color",
            };
            if (dialog.ShowDialog() == true)
            {
                Colors.Add(dialog.Color);
                Color = dialog.Color;
                MainWindowViewModel.Instance.ResetCounters();
            }
        }

        /// <summary>
        /// Copies the chosen shape, type included, to the main view model's SelectedBlockType.
        /// </summary>
        void OnSelectedItemChanged()
        {
            MainWindowViewModel.Instance.SelectedBlockType.Width = SelectedBlock.Width;
            MainWindowViewModel.Instance.SelectedBlockType.Height = SelectedBlock.Height;
            MainWindowViewModel.Instance.SelectedBlockType.Type = SelectedBlock.Type;
        }

        /// <summary>
        /// Redraws each preview at half its doubled size in the current color.
        /// </summary>
        void OnColorChanged()
        {
            foreach (var block in Blocks)
            {
                block.Image = Model.ImageManager.Get(block.Width / 2, block.Height / 2, Color.Value, block.Type);
            }
        }
    }
}
