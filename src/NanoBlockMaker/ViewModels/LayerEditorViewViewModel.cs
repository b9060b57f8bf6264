/*
 * Turns pointer input on the layer editor into block edits on the selected layer held by
 * MainWindowViewModel.Instance. The constructor binds Layer, Block, MainX, MainY, MainWidth and
 * MainHeight to that shared instance and hooks change handlers. Each Position change finds the
 * block under the pointer and fits the preview Block near it. The four commands then draw, erase,
 * reshape or pan, according to LeftTool and RightTool. Screen pixels map to grid units at 4 * Zoom
 * pixels per unit, shifted by OffsetX, OffsetY, MainX and MainY. A "Move" click must come before
 * its drag, since the click records the starting point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorriLia.ViewModel;
using System.Windows;

namespace NanoBlockMaker.ViewModels
{
    class LayerEditorViewViewModel : ViewModelBase
    {
        public LayerViewModel Layer { get { return this.Get<LayerViewModel>("Layer"); } private set { this.Set("Layer", value); } }
        public BlockViewModel Block { get { return this.Get<BlockViewModel>("Block"); } private set { this.Set("Block", value); } }
        public Point? Position { get { return this.Get<Point?>("Position"); } set { this.Set("Position", value); } }
        public double Zoom { get { return this.Get<double>("Zoom"); } set { this.Set("Zoom", value); } }
        public double OffsetX { get { return this.Get<double>("OffsetX"); } set { this.Set("OffsetX", value); } }
        public double OffsetY { get { return this.Get<double>("OffsetY"); } set { this.Set("OffsetY", value); } }
        /// <summary>
        /// 0 hides the preview (no pointer, or a block under it), 0.7 means the preview fits, and
        /// 0.3 means no nearby spot fits.
        /// </summary>
        public double MoveingOpacity { get { return this.Get<double>("MoveingOpacity"); } private set { this.Set("MoveingOpacity", value); } }

        public System.Windows.Media.ImageSource LowerImage { get { return this.Get<System.Windows.Media.ImageSource>("LowerImage"); } private set { this.Set("LowerImage", value); } }
        public int LowerImageLeft { get { return this.Get<int>("LowerImageLeft"); } private set { this.Set("LowerImageLeft", value); } }
        public int LowerImageTop { get { return this.Get<int>("LowerImageTop"); } private set { this.Set("LowerImageTop", value); } }

        /// <summary>
        /// Equals OffsetX - shared X * 4 * Zoom, refreshed by OnGridPositionChanged after Zoom or
        /// an offset changes.
        /// </summary>
        public double OffsetXg { get { return this.Get<double>("OffsetXg"); } private set { this.Set("OffsetXg", value); } }
        public double OffsetYg { get { return this.Get<double>("OffsetYg"); } private set { this.Set("OffsetYg", value); } }

        public int MainX { get { return this.Get<int>("MainX"); } private set { this.Set("MainX", value); } }
        public int MainY { get { return this.Get<int>("MainY"); } private set { this.Set("MainY", value); } }
        public int MainWidth { get { return this.Get<int>("MainWidth"); } private set { this.Set("MainWidth", value); } }
        public int MainHeight { get { return this.Get<int>("MainHeight"); } private set { this.Set("MainHeight", value); } }

        public string LeftTool { get { return this.Get<string>("LeftTool"); } set { this.Set("LeftTool", value); } }
        public string RightTool { get { return this.Get<string>("RightTool"); } set { this.Set("RightTool", value); } }

        public bool FromLower { get { return this.Get<bool>("FromLower"); } set { this.Set("FromLower", value); } }

        public DelegateCommand Command_Left { get; private set; }
        public DelegateCommand Command_LeftDrag { get; private set; }
        public DelegateCommand Command_Right { get; private set; }
        public DelegateCommand Command_RightDrag { get; private set; }

        /// <summary>
        /// Block under the pointer, or null; Draw acts only when this is null, and Elase removes it
        /// when set.
        /// </summary>
        BlockViewModel _PointingBlock;
        /// <summary>
        /// Set on a "Move" click; each later drag adds the pointer's travel since then to the saved
        /// offset.
        /// </summary>
        Point _MoveStartPosition;
        Point _MoveStartOffset;

        public LayerEditorViewViewModel()
        {
            this.Zoom = 1;
            this.LeftTool = "Draw";
            this.RightTool = "Elase";

            var shared = MainWindowViewModel.Instance;
            this.Bind(shared, "SelectedBlockType", "Block");
            this.Bind(shared, "SelectedLayer", "Layer", OnLayerChanged);
            this.Bind(shared, "X", "MainX", OnMainXChanged);
            this.Bind(shared, "Y", "MainY", OnMainYChanged);
            this.Bind(shared, "Width", "MainWidth");
            this.Bind(shared, "Height", "MainHeight");
            this.AddEvent("Zoom", OnGridPositionChanged);
            this.AddEvent("OffsetX", OnGridPositionChanged);
            this.AddEvent("OffsetY", OnGridPositionChanged);
            this.AddEvent("Position", OnPositionChanged);
            this.AddEvent("FromLower", OnFromLowerChanged);

            this.Command_Left = new DelegateCommand(Execute_Left);
            this.Command_LeftDrag = new DelegateCommand(Execute_LeftDrag);
            this.Command_Right = new DelegateCommand(Execute_Right);
            this.Command_RightDrag = new DelegateCommand(Execute_RightDrag);
        }

        ~LayerEditorViewViewModel()
        {
            Command_Left = null;
            Command_LeftDrag = null;
            Command_Right = null;
            Command_RightDrag = null;
        }

        /// <summary>
        /// Rebuilds the lower image and pins it at the shared X and Y of that moment, so it keeps
        /// that position until the layer or FromLower changes again.
        /// </summary>
        private void OnFromLowerChanged()
        {
            var sh = MainWindowViewModel.Instance;
            this.LowerImage = this.Layer.GetLowerImage(this.FromLower, false);
            this.LowerImageLeft = sh.X;
            this.LowerImageTop = sh.Y;
        }

        /// <summary>
        /// Same steps as OnFromLowerChanged, but the new layer is read from newValue.
        /// </summary>
        private void OnLayerChanged(string name, object oldValue, object newValue)
        {
            var sh = MainWindowViewModel.Instance;
            this.LowerImage = ((LayerViewModel)newValue).GetLowerImage(this.FromLower, false);
            this.LowerImageLeft = sh.X;
            this.LowerImageTop = sh.Y;
        }

        /// <summary>
        /// Keeps OffsetX - X * 4 * Zoom unchanged across a shared X change: X going from 10 to 12
        /// at Zoom 1 adds 8 to OffsetX. A null old or new value skips the adjustment.
        /// </summary>
        private void OnMainXChanged(string name, object oldValue, object newValue)
        {
            if (oldValue == null || newValue == null) { return; }
            this.OffsetX -= ((int)oldValue - (int)newValue) * 4 * Zoom;
        }

        private void OnMainYChanged(string name, object oldValue, object newValue)
        {
            if (oldValue == null || newValue == null) { return; }
            this.OffsetY -= ((int)oldValue - (int)newValue) * 4 * Zoom;
        }

        private void OnGridPositionChanged()
        {
            var shared = MainWindowViewModel.Instance;
            this.OffsetXg = this.OffsetX - shared.X * 4 * Zoom;
            this.OffsetYg = this.OffsetY - shared.Y * 4 * Zoom;
        }

        private void OnPositionChanged()
        {
            if (this.Position == null)
            {
                this._PointingBlock = null;
                this.MoveingOpacity = 0;
                return;
            }

            // Rounds to the nearest grid point: at Zoom 1, z is 4, so pixel 10 with OffsetX 0 and
            // MainX 0 gives (10 + 2) / 4 = 3; below zero the int cast truncates toward zero
            // instead.
            var z = 4 * Zoom;
            var x = (int)((this.Position.Value.X - this.OffsetX + z / 2) / z + MainX);
            var y = (int)((this.Position.Value.Y - this.OffsetY + z / 2) / z + MainY);
            this._PointingBlock = this.Layer.CheckPositioin(x, y);

            // A block under the pointer hides the preview and leaves the preview's position as it
            // was.
            if (this._PointingBlock != null) { this.MoveingOpacity = 0; return; }

            // Centres the preview on the point, so a width of 4 puts X two units left of x.
            Block.X = x - Block.Width / 2;
            Block.Y = y - Block.Height / 2;
            if (Layer.CheckBlock(Block.Width, Block.Height, Block.X, Block.Y))
            {
                this.MoveingOpacity = 0.7;
            }
            else
            {
                // If the centred spot fails, tries rings at Manhattan distance 1 to 3, with 4 * i
                // offsets in each ring, and takes the first spot CheckBlock accepts. For i = 1, j
                // = 0 to 3 gives (w, h) = (0, -1), (1, 0), (0, 1), (-1, 0); i = 2 continues (0,
                // -2), (1, -1), (2, 0) and on round the diamond.
                for (var i = 1; i < 4; i++)
                {
                    for (var j = 0; j < i * 4; j++)
                    {
                        var h = Math.Min(j - i, i * 3 - j);
                        var w = i - Math.Abs(h);
                        if (j > i * 2) { w *= -1; }
                        if (Layer.CheckBlock(Block.Width, Block.Height, Block.X + w, Block.Y + h))
                        {
                            Block.X += w;
                            Block.Y += h;
                            this.MoveingOpacity = 0.7;
                            return;
                        }
                    }
                }
                // Nothing within distance 3 fits, so the preview stays centred and faint.
                this.MoveingOpacity = 0.3;
            }
        }

        private void Execute_Left() { this.ExecuteClick(this.LeftTool); }
        private void Execute_LeftDrag() { this.ExecuteDrag(this.LeftTool); }
        private void Execute_Right() { this.ExecuteClick(this.RightTool); }
        private void Execute_RightDrag() { this.ExecuteDrag(this.RightTool); }

        private void ExecuteClick(string tool)
        {
            switch (tool)
            {
                case "Draw":
                    // Adds a clone of the preview, not the preview itself, and adds nothing over
                    // an existing block.
                    if (this._PointingBlock != null) { return; }
                    this.Layer.Operate(new LayerOperation(new System.Collections.Generic.List<BlockViewModel>() { this.Block.Clone() }, null));
                    break;
                case "Elase":
                    if (this._PointingBlock != null)
                    {
                        this.Layer.Operate(new LayerOperation(null, new System.Collections.Generic.List<BlockViewModel>() { this._PointingBlock }));
                    }
                    else
                    {
                        // On empty space, passes Height before Width to SetSize, then reruns
                        // OnPositionChanged so the preview's fit and opacity match the new shape.
                        Block.SetSize(Block.X, Block.Y, Block.Height, Block.Width);
                        this.OnPositionChanged();
                    }
                    break;
                case "Move":
                    // Needs a non-null Position, because Position.Value throws otherwise.
                    _MoveStartPosition = this.Position.Value;
                    _MoveStartOffset = new Point(this.OffsetX, this.OffsetY);
                    break;
                default:
                    break;
            }
        }

        private void ExecuteDrag(string tool)
        {
            switch (tool)
            {
                case "Draw":
                    if (this._PointingBlock != null) { return; }
                    this.Layer.Operate(new LayerOperation(new System.Collections.Generic.List<BlockViewModel>() { this.Block.Clone() }, null));
                    break;
                case "Elase":
                    // Unlike a click, dragging over empty space leaves the preview's size alone.
                    if (this._PointingBlock == null) { break; }
                    this.Layer.Operate(new LayerOperation(null, new System.Collections.Generic.List<BlockViewModel>() { this._PointingBlock }));
                    break;
                case "Move":
                    // Pans by the pointer's travel since the "Move" click: a saved offset of (10,
                    // 0), a click at (100, 50) and the pointer now at (130, 40) give (40, -10).
                    this.OffsetX = _MoveStartOffset.X + (this.Position.Value.X - _MoveStartPosition.X);
                    this.OffsetY = _MoveStartOffset.Y + (this.Position.Value.Y - _MoveStartPosition.Y);
                    break;
                default:
                    break;
            }
        }
    }
}
