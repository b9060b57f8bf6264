/*
 * Renders an isometric preview of every layer on a background thread and publishes the bitmap and
 * a progress value back on the UI thread. A render starts from the image command or a rotation, or
 * it starts automatically. UpdateMode 2 redraws on every OnBlocksChanged, while UpdateMode 1
 * redraws on a selection change only when blocks changed since the last render. _Mode holds the
 * quarter turn, 0 to 3, and decides how block cells map into the grid. Uninitialize detaches the
 * handler and aborts any running render.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using NanoBlockMaker.Model;
using NanoBlockMaker.Windows;
using NorriLia.Modules;
using NorriLia.ViewModel;

namespace NanoBlockMaker.ViewModels
{
    class PreviewViewViewModel : ViewModelBase
    {
        /// <summary>
        /// Quarter turns applied to the preview, kept in 0 to 3 by Execute_Rotate.
        /// </summary>
        int _Mode;
        /// <summary>
        /// False after a block change, until the next render starts.
        /// </summary>
        bool _Updated;
        Thread _OldThread;
        public ImageSource FullImage
        {
            get { return Get<ImageSource>(); }
            set { Set(value); }
        }
        public double FullImageProgress
        {
            get { return Get<double>(); }
            set { Set(value); }
        }
        public bool IsSuit
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }
        public int UpdateMode
        {
            get { return Get<int>(); }
            set { Set(value); }
        }
        public DelegateCommand Command_Image { get; private set; }
        public DelegateCommand<int> Command_Rotate { get; private set; }
        public DelegateCommand Command_Zoom { get; private set; }

        public PreviewViewViewModel()
        {
            IsSuit = true;
            UpdateMode = 1;

            MainWindowViewModel.Instance.OnBlocksChanged += OnBlocksChanged;

            Command_Image = new DelegateCommand(Execute_Draw);
            Command_Rotate = new DelegateCommand<int>(Execute_Rotate);
            Command_Zoom = new DelegateCommand(Execute_Zoom);
            Bind(MainWindowViewModel.Instance, "SelectedLayer", OnSelectedLayerChanged);
        }
        private void OnBlocksChanged(object sender, EventArgs e)
        {
            _Updated = false;
            if (UpdateMode == 2) { Execute_Draw(); }
        }
        private void OnSelectedLayerChanged(string name, object before, object after)
        {
            if (!_Updated && UpdateMode == 1) { Execute_Draw(); }
        }
        void Execute_Rotate(int n)
        {
            _Mode += n;
            // Wraps around: 3 plus 1 gives 0 and 0 minus 1 gives 3; only steps of plus or minus 1
            // keep _Mode in range.
            if (_Mode == 4) { _Mode = 0; }
            if (_Mode == -1) { _Mode = 3; }
            Execute_Draw();
        }
        void Execute_Draw()
        {
            // Only one render runs at a time; a newer request aborts the older thread and waits
            // for it to end, so its stale result never reaches FullImage.
            if (_OldThread != null && _OldThread.IsAlive)
            {
                _OldThread.Abort();
                _OldThread.Join();
            }
            FullImageProgress = 0;
            _Updated = true;
            // Block lists, bounds and turn are copied here on the UI thread, so the worker uses
            // snapshots rather than values the UI thread may change while it runs.
            int mode = _Mode;
            var layers = new List<List<BlockViewModel>>();
            foreach (LayerViewModel layer in MainWindowViewModel.Instance.Layers)
            {
                layers.Add(new List<BlockViewModel>(layer.Blocks));
            }

            // Shifts block coordinates so that the model's top-left corner maps to grid cell 0, 0.
            int deltaX = -MainWindowViewModel.Instance.X;
            int deltaY = -MainWindowViewModel.Instance.Y;
            // Odd turns swap width and height: a model 6 wide and 4 high gives a grid 4 wide and 6
            // high in mode 1.
            int width = mode % 2 == 0 ? MainWindowViewModel.Instance.Width : MainWindowViewModel.Instance.Height;
            int height = mode % 2 == 0 ? MainWindowViewModel.Instance.Height : MainWindowViewModel.Instance.Width;
            _OldThread = new Thread(() =>
                {
                    // The canvas holds a diamond that is width + height cells across and half as
                    // tall, plus one QuaterHeight step per layer.
                    BitmapBuilder image = new BitmapBuilder((width + height) * SettingModel.QuaterWidth, (width + height) * SettingModel.QuaterWidth / 2 + layers.Count * SettingModel.QuaterHeight);

                    Action act = null;
                    // Layers are drawn from the highest index down to 0, each shifted down by i
                    // times QuaterHeight, and a progress update is posted to the UI thread for
                    // each layer.
                    for (int i = layers.Count - 1; i >= 0; i--)
                    {
                        Application.Current.Dispatcher.BeginInvoke(act ?? (act = () => { FullImageProgress = 1.0 - 1.0 * i / layers.Count; }));

                        // A grid of cells for each layer: each entry holds the block color and
                        // four flags telling which sides of the cell lie on the block's border, or
                        // null when the cell is empty.
                        var area = new Tuple<Color, bool, bool, bool, bool>[width, height];
                        foreach (BlockViewModel bl in layers[i])
                        {
                            for (int x = 0; x < bl.Width; x++)
                            {
                                for (int y = 0; y < bl.Height; y++)
                                {
                                    // Each turn maps cell x, y into the rotated grid and permutes
                                    // the four border flags with it, so a block's outer edges stay
                                    // marked after rotation.
                                    switch (mode)
                                    {
                                        case 0:
                                            area[x + bl.X + deltaX, y + bl.Y + deltaY]
                                                = new Tuple<Color, bool, bool, bool, bool>(bl.Color, y == 0, x == bl.Width - 1, y == bl.Height - 1, x == 0);
                                            break;
                                        case 1:
                                            area[y + bl.Y + deltaY, area.GetLength(1) - (x + bl.X + deltaX) - 1]
                                                = new Tuple<Color, bool, bool, bool, bool>(bl.Color, x == bl.Width - 1, y == bl.Height - 1, x == 0, y == 0);
                                            break;
                                        case 2:
                                            area[area.GetLength(0) - (x + bl.X + deltaX) - 1, area.GetLength(1) - (y + bl.Y + deltaY) - 1]
                                                = new Tuple<Color, bool, bool, bool, bool>(bl.Color, y == bl.Height - 1, x == 0, y == 0, x == bl.Width - 1);
                                            break;
                                        case 3:
                                            area[area.GetLength(0) - (y + bl.Y + deltaY) - 1, x + bl.X + deltaX]
                                                = new Tuple<Color, bool, bool, bool, bool>(bl.Color, x == 0, y == 0, x == bl.Width - 1, y == bl.Height - 1);
                                            break;
                                    }
                                }
                            }
                        }

                        for (int x = 0; x < width; x++)
                        {
                            for (int y = 0; y < height; y++)
                            {
                                if (area[x, y] != null)
                                {
                                    // Isometric placement: l grows with x and shrinks with y, so
                                    // cell 0, height - 1 sits at l 0; t grows with x + y at half
                                    // the rate.
                                    int l = (x - y) * SettingModel.QuaterWidth + (height - 1) * SettingModel.QuaterWidth;
                                    int t = (x + y) * SettingModel.QuaterWidth / 2 + i * SettingModel.QuaterHeight;
                                    image.PutSource(QuaterImageManager.GetBuilder(area[x, y]), l, t);
                                }
                            }
                        }
                    }

                    // Posted through the dispatcher, so the bitmap and full progress are set on
                    // the UI thread.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            FullImage = image.BitmapSource;
                            FullImageProgress = 1.0;
                        }));
                });
            _OldThread.Name = "DrawFullImageThread";
            _OldThread.Start();
        }
        void Execute_Zoom()
        {
            // Opens a modal dialog centered on the main window that shows the current FullImage.
            ImageDialog d = new ImageDialog(FullImage);
            d.Owner = Application.Current.MainWindow;
            d.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            d.Title = "Preview";
            d.ShowDialog();
        }
        public void Uninitialize()
        {
            // Detaching stops the shared main view model from calling into this instance; a
            // running render is aborted without waiting for it.
            MainWindowViewModel.Instance.OnBlocksChanged -= OnBlocksChanged;
            if (_OldThread != null && _OldThread.IsAlive)
            {
                _OldThread.Abort();
            }
        }
    }
}
