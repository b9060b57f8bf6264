/*
 * Keeps the document state shared across the app through the lazily created Instance. That state
 * is the layer stack and selected layer, the brush block type and palette, per-block counters, and
 * the file name and unsaved flag that build the window title. New and Open rebuild the state, and
 * Save and SaveAs write it through ModelLogic. Loading and saving convert between layer index and
 * block Z, and double or halve block sizes. ResetCounters recounts blocks, raises OnBlocksChanged
 * and marks the document updated, so code that loads or resets content clears IsUpdated
 * afterwards.
 */
using System;
using System.Linq;
using NorriLia.ViewModel;
using System.Collections.ObjectModel;
using System.Windows.Media;
using NanoBlockMaker.DataModel;
using Microsoft.Win32;
using System.IO;
using NanoBlockMaker.Model;

namespace NanoBlockMaker.ViewModels
{
    class MainWindowViewModel : SizedViewModelBase
    {
        static MainWindowViewModel _Instance;
        /// <summary>
        /// Created on first access; LayerEditorViewViewModel binds to this instance.
        /// </summary>
        public static MainWindowViewModel Instance { get { if (_Instance == null) { _Instance = new MainWindowViewModel(); } return _Instance; } }
        public ObservableCollection<LayerViewModel> Layers { get { return this.Get<ObservableCollection<LayerViewModel>>("Layers"); } private set { this.Set("Layers", value); } }
        public LayerViewModel SelectedLayer { get { return this.Get<LayerViewModel>("SelectedLayer"); } set { this.Set("SelectedLayer", value); } }
        public ObservableCollection<CounterViewModel> Counters { get { return this.Get<ObservableCollection<CounterViewModel>>("Counters"); } set { this.Set("Counters", value); } }
        public int TotalCount { get { return this.Get<int>("TotalCount"); } set { this.Set("TotalCount", value); } }
        public ObservableCollection<Color> ColorTypes { get { return this.Get<ObservableCollection<Color>>("ColorTypes"); } private set { this.Set("ColorTypes", value); } }
        public BlockViewModel SelectedBlockType { get { return this.Get<BlockViewModel>("SelectedBlockType"); } set { this.Set("SelectedBlockType", value); } }
        public string FileName { get { return this.Get<string>("FileName"); } private set { this.Set("FileName", value); } }
        /// <summary>
        /// Any change to this or to FileName rebuilds Title through OnUpdateTitle.
        /// </summary>
        public bool IsUpdated { get { return this.Get<bool>("IsUpdated"); } private set { this.Set("IsUpdated", value); } }
        public string Title { get { return this.Get<string>("Title"); } private set { this.Set("Title", value); } }
        public bool IsTotalMode { get { return this.Get<bool>("IsTotalMode"); } set { this.Set("IsTotalMode", value); } }
        public DelegateCommand Command_New { get; private set; }
        public DelegateCommand Command_Open { get; private set; }
        public DelegateCommand Command_Save { get; private set; }
        public DelegateCommand Command_SaveAs { get; private set; }
        public DelegateCommand Command_Print { get; private set; }
        public DelegateCommand Command_About { get; private set; }

        public MainWindowViewModel()
        {
            // The colour is replaced below by the first configured colour, so
            // SettingModel.ColorTypes needs at least one entry.
            this.SelectedBlockType = new BlockViewModel(0, 0, 4, 4, Colors.Red, NanoBlockTypes.Normal);
            this.ColorTypes = new ObservableCollection<Color>();
            this.Layers = new ObservableCollection<LayerViewModel>();
            this.Counters=new ObservableCollection<CounterViewModel>();
            this.Command_New = new DelegateCommand(Execute_New);
            this.Command_Open = new DelegateCommand(Execute_Open);
            this.Command_Save = new DelegateCommand(Execute_Save);
            this.Command_SaveAs = new DelegateCommand(Execute_SaveAs);
            this.Command_Print = new DelegateCommand(Execute_Print);
            this.Command_About = new DelegateCommand(Execute_About);
            this.AddEvent("IsUpdated", OnUpdateTitle);
            this.AddEvent("FileName", OnUpdateTitle);
            this.AddEvent("IsTotalMode", OnIsTotalModeChanged);

            foreach (var item in SettingModel.ColorTypes) { this.ColorTypes.Add(item); }
            this.SelectedBlockType.Color = this.ColorTypes[0];

            while (this.Layers.Count < 3) { this.Layers.Insert(0, new LayerViewModel()); }
            this.SelectedLayer = this.Layers[1];
            this.FileName = string.Empty;
        }

        private void OnUpdateTitle()
        {
            if (string.IsNullOrEmpty(this.FileName))
            {
                this.Title = "NanoBlockMaker" + (this.IsUpdated ? " *" : string.Empty);
            }
            else
            {
                // Only the part after the last directory separator is shown: a saved file named
                // house with unsaved edits titles the window "house - NanoBlockMaker *".
                this.Title = this.FileName.Substring(this.FileName.LastIndexOf(Path.DirectorySeparatorChar) + 1) + " - NanoBlockMaker" + (this.IsUpdated ? " *" : string.Empty);
            }
        }

        private void OnIsTotalModeChanged()
        {
            if (this.IsTotalMode)
            {
                // ResetCounters always sets IsUpdated, so the flag is saved and restored to keep a
                // recount from marking the document changed.
                var u=this.IsUpdated;
                this.ResetCounters();
                this.IsUpdated = u;
            }
        }

        private void Execute_New() {
            // Asks Yes/No only when there are unsaved changes; No cancels.
            if (Instance.IsUpdated &&
                System.Windows.MessageBox.Show("保存せずに開きますか？", "確認", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question)
                == System.Windows.MessageBoxResult.No)
            { return; }

            this.ColorTypes.Clear();
            foreach (var item in SettingModel.ColorTypes) { this.ColorTypes.Add(item); }
            this.SelectedBlockType.Color = this.ColorTypes[0];

            this.Layers.Clear();
            // Recounting the now empty layer list zeroes the counters but sets IsUpdated, so the
            // closing IsUpdated = false must stay after this call.
            this.ResetCounters();
            while (this.Layers.Count < 3) { this.Layers.Insert(0, new LayerViewModel()); }
            this.SelectedLayer = this.Layers[1];
            this.FileName = string.Empty;
            this.IsUpdated = false;
        }

        private void Execute_Open()
        {
            if (Instance.IsUpdated &&
                System.Windows.MessageBox.Show("保存せずに開きますか？", "確認", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question)
                == System.Windows.MessageBoxResult.No)
            { return; }

            var dialog = new OpenFileDialog();
            if (dialog.ShowDialog() ?? false)
            {
                var file = Model.ModelLogic.Open(dialog.FileName);

                this.Layers.Clear();
                if (file.Blocks.Count > 0)
                {
                    // Builds one layer per Z from the lowest to the highest, including empty
                    // layers between: Z values 2 and 5 give four layers, and Z 5 lands at index 3.
                    var minZ = int.MaxValue;
                    var maxZ = int.MinValue;
                    foreach (var item in file.Blocks)
                    {
                        if (item.Z > maxZ) { maxZ = item.Z; }
                        if (item.Z < minZ) { minZ = item.Z; }
                    }
                    for (var i = 0; i < maxZ - minZ + 1; i++)
                    {
                        this.Layers.Add(new LayerViewModel());
                    }
                    foreach (var item in file.Blocks)
                    {
                        // Doubles stored sizes, the inverse of the halving in GetFile: a stored
                        // width of 2 becomes 4.
                        this.Layers[item.Z - minZ].Blocks.Add(new BlockViewModel(item.X, item.Y, item.Block.Width * 2, item.Block.Height * 2, item.Block.Color, item.Block.Type));
                    }
                    foreach (var item in this.Layers) { item.UpdateBlocks(false); }
                }
                this.ResetCounters();

                // The brush colour is parked at Transparent while the palette is replaced; a file
                // with no colours gets White so that index 0 exists.
                this.SelectedBlockType.Color = Colors.Transparent;
                this.ColorTypes.Clear();
                foreach (var item in file.ColorTypes) { this.ColorTypes.Add(item); }
                if (ColorTypes.Count == 0) { ColorTypes.Add(Colors.White); }
                this.SelectedBlockType.Color = this.ColorTypes[0];

                // Pads to three layers. An empty file gets three empty layers, and a single loaded
                // layer ends at index 1 between two empty ones. Two loaded layers get one empty
                // layer in front, and three or more are left as loaded.
                while (this.Layers.Count < 2) { this.Layers.Add(new LayerViewModel()); }
                while (this.Layers.Count < 3) { this.Layers.Insert(0, new LayerViewModel()); }
                this.SelectedLayer = this.Layers[1];
                this.FileName = dialog.FileName;
                this.IsUpdated = false;
            }
        }

        private void Execute_Save()
        {
            // With no file name yet, saving goes through SaveAs to pick one.
            if (string.IsNullOrEmpty(this.FileName))
            {
                this.Execute_SaveAs();
                return;
            }
            ModelLogic.Save(this.FileName, GetFile());
            this.IsUpdated = false;
        }

        private void Execute_SaveAs()
        {
            var dialog = new SaveFileDialog();
            // Cancelling the dialog leaves FileName and IsUpdated unchanged.
            if (dialog.ShowDialog() ?? false)
            {
                ModelLogic.Save(dialog.FileName, GetFile());
                this.FileName = dialog.FileName;
                this.IsUpdated = false;
            }
        }

        private void Execute_Print()
        {
            // Print and About open modally, owned by the main window.
            var window = new PrintWindow();
            window.Owner = App.Current.MainWindow;
            window.ShowDialog();
        }

        private void Execute_About()
        {
            var window = new VersionWindow();
            window.Owner = App.Current.MainWindow;
            window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            window.ShowDialog();
        }

        /// <summary>
        /// Flattens every layer into one block list, using the layer's list index as Z and halving
        /// width and height; the palette follows. Z values read by Execute_Open are not kept:
        /// blocks loaded from Z 3 and 4 sit at index 1 and 2 after padding and are saved with Z 1
        /// and 2.
        /// </summary>
        private NanoBlockFile GetFile()
        {
            var result = new NanoBlockFile();
            for (var i = 0; i < this.Layers.Count;i++)
            {
                foreach (var item in Layers[i].Blocks)
                {
                    result.Blocks.Add(new NanoBlockData() 
                    { Block = new NanoBlock() { Color = item.Color, Height = item.Height / 2, Type = item.Type, Width = item.Width / 2 }, X = item.X, Y = item.Y, Z = i });
                }
            }
            foreach (var item in this.ColorTypes)
            {
                result.ColorTypes.Add(item);
            }
            return result;
        }

        public event EventHandler OnBlocksChanged;

        /// <summary>
        /// Rebuilds Counters from nothing, after first calling SetArea over all layers. For each
        /// block of each layer it adds one to the Count of the counter that
        /// CounterViewModel.GetCounter gives. TotalCount sums all layers' block counts. The method
        /// always ends by raising OnBlocksChanged, when subscribed, and setting IsUpdated = true.
        /// </summary>
        public void ResetCounters()
        {
            this.SetArea(this.Layers, true);

            this.Counters.Clear();
            this.TotalCount = 0;
            foreach (var item in this.Layers)
            {
                foreach (var block in item.Blocks)
                {
                    var counter = CounterViewModel.GetCounter(this.Counters, block);
                    counter.Count += 1;
                }
                this.TotalCount += item.Blocks.Count;
            }

            if (OnBlocksChanged != null) { this.OnBlocksChanged(this, new EventArgs()); }
            this.IsUpdated = true;
        }
    }
}
