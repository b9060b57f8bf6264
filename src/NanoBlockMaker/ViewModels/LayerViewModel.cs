/*
 * Holds one layer's blocks and keeps its bounds, pixel image, per-kind counters and total in step
 * with them. Every edit goes through Operate as a LayerOperation, which is validated, applied and
 * pushed on the undo stack. Undo and Redo move operations between the two stacks and apply them in
 * reverse or forward. After each change UpdateBlocks recomputes this layer's and the main view
 * model's bounds and counters, and _IsUpdated marks the cached FullImage stale. GetLowerImage
 * renders this layer together with the layers above or below it, using the main view model's
 * bounds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using NanoBlockMaker.Model;
using NorriLia.Modules;
using NorriLia.ViewModel;

namespace NanoBlockMaker.ViewModels
{
    /// <summary>
    /// 层对象
    /// </summary>
    public class LayerViewModel : SizedViewModelBase
    {
        /// <summary>
        /// Cache for FullImage, valid only while _IsUpdated is false.
        /// </summary>
        ImageSource _FullImage;
        /// <summary>
        /// 积木集合
        /// </summary>
        public ObservableCollection<BlockViewModel> Blocks { get; private set; }
        /// <summary>
        /// 计数器集合
        /// </summary>
        public ObservableCollection<CounterViewModel> Counters
        {
            get { return Get<ObservableCollection<CounterViewModel>>(); }
            set { Set(value); }
        }
        /// <summary>
        /// 积木个数
        /// </summary>
        public int TotalCount
        {
            get { return Get<int>(); }
            set { Set(value); }
        }
        /// <summary>
        /// 图片
        /// </summary>
        public ImageSource LayerImage
        {
            get { return Get<ImageSource>(); }
            private set { Set(value); }
        }
        /// <summary>
        /// 撤销操作堆栈
        /// </summary>
        public Stack<LayerOperation> UndoOperations { get; private set; }
        /// <summary>
        /// 重做操作堆栈
        /// </summary>
        public Stack<LayerOperation> RedoOperations { get; private set; }
        /// <summary>
        /// 撤销命令
        /// </summary>
        public DelegateCommand Command_Undo { get; private set; }
        /// <summary>
        /// 重做命令
        /// </summary>
        public DelegateCommand Command_Redo { get; private set; }

        public LayerViewModel()
        {
            Blocks = new ObservableCollection<BlockViewModel>();
            Counters = new ObservableCollection<CounterViewModel>();
            UndoOperations = new Stack<LayerOperation>();
            RedoOperations = new Stack<LayerOperation>();
            Command_Undo = new DelegateCommand(Undo);
            Command_Redo = new DelegateCommand(Redo);
        }
        /// <summary>
        /// 积木数量变化时引发，重建层图片，重新设置各种属性
        /// </summary>
        public void UpdateBlocks(bool updateMain)
        {
            // This layer's own bounds are set first, so the main view model's union over all
            // layers sees its new rectangle. DrawLayerImage then relies on the Width, Height, Left
            // and Top just set.
            this.SetArea(Blocks);
            MainWindowViewModel.Instance.SetArea(MainWindowViewModel.Instance.Layers);

            DrawLayerImage();
            // Counters are rebuilt from scratch: each block raises by one the Count of the counter
            // that GetCounter returns for it.
            Counters.Clear();
            foreach (BlockViewModel block in Blocks)
            {
                CounterViewModel.GetCounter(Counters, block).Count++;
            }
            this.TotalCount = Blocks.Count;
            // Operate, Undo and Redo all pass true, so each edit also refreshes the main view
            // model's counters.
            if (updateMain) { MainWindowViewModel.Instance.ResetCounters(); }
        }
        /// <summary>
        /// 积木操作
        /// </summary>
        public bool Operate(LayerOperation operation)
        {
            // The whole model is capped at 100 blocks; an operation whose additions less its
            // removals would exceed it is refused before anything changes.
            if (operation.Addings != null && MainWindowViewModel.Instance.TotalCount + operation.Addings.Count - (operation.Removeings != null ? operation.Removeings.Count : 0) > 100) { return false; }
            // Every removal must be a non-null block of this layer; one bad entry rejects the
            // whole operation before anything is removed.
            if (operation.Removeings != null)
            {
                foreach (BlockViewModel removing in operation.Removeings)
                {
                    if (removing == null || !Blocks.Contains(removing))
                    {
                        return false;
                    }
                }
            }
            // Removals go first, so additions are checked against the layer without them, which
            // lets an operation put a block where a removed one stood.
            if (operation.Removeings != null)
            {
                foreach (BlockViewModel removing in operation.Removeings)
                {
                    Blocks.Remove(removing);
                }
            }
            if (operation.Addings != null)
            {
                foreach (BlockViewModel adding in operation.Addings)
                {
                    // When a new block overlaps a remaining one, the removed blocks are added back
                    // and false is returned, with the undo and redo stacks untouched.
                    if (!CheckBlock(adding.Width, adding.Height, adding.X, adding.Y))
                    {
                        if (operation.Removeings != null)
                        {
                            foreach (BlockViewModel removing in operation.Removeings)
                            {
                                Blocks.Add(removing);
                            }
                        }
                        return false;
                    }
                }
            }
            if (operation.Addings != null)
            {
                foreach (BlockViewModel adding in operation.Addings)
                {
                    Blocks.Add(adding);
                }
            }
            // A new edit discards the redo history and then becomes the most recent undo entry.
            RedoOperations.Clear();
            UndoOperations.Push(operation);
            UpdateBlocks(true);
            // Marks FullImage stale; Undo and Redo do the same.
            _IsUpdated = true;
            return true;
        }
        /// <summary>
        /// 撤销
        /// </summary>
        public void Undo()
        {
            // An empty undo stack does nothing. Otherwise the popped operation is reversed, its
            // additions removed and its removals added back, with no overlap or cap check.
            if (UndoOperations.Count == 0) { return; }
            LayerOperation operation = UndoOperations.Pop();
            RedoOperations.Push(operation);
            if (operation.Addings != null)
            {
                foreach (BlockViewModel adding in operation.Addings)
                {
                    Blocks.Remove(adding);
                }
            }
            if (operation.Removeings != null)
            {
                foreach (BlockViewModel removeing in operation.Removeings)
                {
                    Blocks.Add(removeing);
                }
            }
            UpdateBlocks(true);
            _IsUpdated = true;
        }
        /// <summary>
        /// 重做
        /// </summary>
        public void Redo()
        {
            // Reapplies the operation in the order Operate used, removals then additions, again
            // without re-validation.
            if (RedoOperations.Count == 0) { return; }
            LayerOperation operation = RedoOperations.Pop();
            UndoOperations.Push(operation);
            if (operation.Removeings != null)
            {
                foreach (BlockViewModel removeing in operation.Removeings)
                {
                    Blocks.Remove(removeing);
                }
            }
            if (operation.Addings != null)
            {
                foreach (BlockViewModel adding in operation.Addings)
                {
                    Blocks.Add(adding);
                }
            }
            UpdateBlocks(true);
            _IsUpdated = true;
        }
        /// <summary>
        /// 用指定矩形检查不选中任何积木
        /// </summary>
        public bool CheckBlock(int width, int height, int x, int y)
        {
            // Half-open overlap test, so blocks whose edges only meet do not overlap. A block at X
            // 0 and Width 2 against x 2 gives 2 < 0 + 2 false and passes. Returns true only when
            // no block overlaps.
            foreach (BlockViewModel block in Blocks)
            {
                if (block.X < x + width && x < block.X + block.Width && block.Y < y + height && y < block.Y + block.Height)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 检查某位置积木
        /// </summary>
        public BlockViewModel CheckPositioin(int x, int y)
        {
            foreach (BlockViewModel block in Blocks)
            {
                // The hit test excludes a block's left and top edge and includes its right and
                // bottom edge. For X 0 and Width 2, x values 1 and 2 match but 0 does not. The
                // first match in collection order is returned, or null.
                if (block.X < x && x <= block.X + block.Width
                    && block.Y < y && y <= block.Y + block.Height)
                {
                    return block;
                }
            }
            return null;
        }
        /// <summary>
        /// 绘制层图片
        /// </summary>
        private void DrawLayerImage()
        {
            // Draws one pixel per cell on a bitmap the size of the layer's bounds; cells are
            // offset by Left and Top, so a cell at x 5 in a layer with Left 3 lands on pixel 2.
            BitmapBuilder image = new BitmapBuilder(Width, Height);
            foreach (BlockViewModel block in Blocks)
            {
                for (int x = block.X; x < block.X + block.Width; x++)
                {
                    for (int y = block.Y; y < block.Y + block.Height; y++)
                    {
                        image.SetPixel(x - Left, y - Top, block.Color);
                    }
                }
            }

            LayerImage = image.BitmapSource;
        }

        /// <summary>
        /// Starts true, so the first read of FullImage builds it.
        /// </summary>
        bool _IsUpdated = true;
        /// <summary>
        /// 层图片
        /// </summary>
        public ImageSource FullImage
        {
            get
            {
                // Rebuilt lazily from this layer and all layers above it, and only after an edit
                // has set _IsUpdated.
                if (_IsUpdated)
                {
                    _FullImage = GetLowerImage(false, true);
                    _IsUpdated = false;
                }
                return _FullImage;
            }
        }
        /// <summary>
        /// 获取某层上/下的积木图像
        /// </summary>
        public ImageSource GetLowerImage(bool fromLower, bool includeCurrent = false)
        {
            // The canvas covers the main view model's bounds at four pixels per cell; a block at X
            // 3 with main Left 1 is placed at pixel 8. Block sizes reach ImageManager halved.
            var vm = MainWindowViewModel.Instance;
            // If this layer is not in Layers, index is -1: the upward branch then draws every
            // layer and the downward branch none.
            int index = vm.Layers.IndexOf(this);
            BitmapBuilder image = new BitmapBuilder(vm.Width * 4, vm.Height * 4);
            if (!fromLower)
            {
                // Upward pass: from the top layer down to this one, or down to the one just above
                // it when includeCurrent is false.
                for (int i = vm.Layers.Count - 1; i >= index + (includeCurrent ? 0 : 1); i--)
                {
                    foreach (BlockViewModel block in vm.Layers[i].Blocks)
                    {
                        Color mainColor;
                        Color subColor;
                        // This layer keeps its block colors with an opaque black secondary color;
                        // the adjacent layer and the farther layers each get one fixed color pair.
                        if (i == index)
                        {
                            mainColor = block.Color;
                            subColor = Color.FromArgb(255, 0, 0, 0);
                        }
                        else if (i == index + 1)
                        {
                            mainColor = Color.FromArgb(255, 192, 224, 240);
                            subColor = Color.FromArgb(255, 64, 192, 192);
                        }
                        else
                        {
                            mainColor = Color.FromArgb(255, 224, 240, 240);
                            subColor = Color.FromArgb(255, 128, 224, 224);
                        }
                        var smallBuilder = ImageManager.GetBuilder(block.Width / 2, block.Height / 2, mainColor, block.Type, subColor);
                        image.SetSource(smallBuilder, (block.X - vm.Left) * 4, (block.Y - vm.Top) * 4);
                    }
                }
            }
            else
            {
                // Downward pass: from layer 0 up to this one, or up to the one just below it; here
                // the adjacent layer is index - 1, and mainColor is passed to GetBuilder a second
                // time.
                for (int i = 0; i <= index - (includeCurrent ? 0 : 1); i++)
                {
                    foreach (BlockViewModel block in vm.Layers[i].Blocks)
                    {
                        Color mainColor;
                        Color subColor;
                        if (i == index)
                        {
                            mainColor = block.Color;
                            subColor = Color.FromArgb(255, 0, 0, 0);
                        }
                        else if (i == index - 1)
                        {
                            mainColor = Color.FromArgb(255, 192, 224, 240);
                            subColor = Color.FromArgb(255, 64, 192, 192);
                        }
                        else
                        {
                            mainColor = Color.FromArgb(255, 224, 240, 240);
                            subColor = Color.FromArgb(255, 128, 224, 224);
                        }
                        var smallBuilder = ImageManager.GetBuilder(block.Width / 2, block.Height / 2, mainColor, block.Type, subColor, mainColor);
                        image.SetSource(smallBuilder, (block.X - vm.Left) * 4, (block.Y - vm.Top) * 4);
                    }
                }
            }

            return image.BitmapSource;
        }
    }
}
