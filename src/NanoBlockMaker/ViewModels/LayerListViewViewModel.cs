/*
 * Edits the main window's layer list: Items and SelectedItem are bound both ways to the main view
 * model's Layers and SelectedLayer. Selecting a layer at either end adds an empty layer there, and
 * removing or inserting a layer resets the main view model's counters. Copy keeps clones of a
 * layer's blocks, which paste clones again into the selected layer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Microsoft.Win32;
using NorriLia;
using DataModel = NanoBlockMaker.DataModel;
using Model = NanoBlockMaker.Model;
using View = NanoBlockMaker.Windows;
using NorriLia.ViewModel;
using NorriLia.Modules;

namespace NanoBlockMaker.ViewModels
{
    class LayerListViewViewModel : ViewModelBase
    {
        public ObservableCollection<LayerViewModel> Items
        {
            get { return Get<ObservableCollection<LayerViewModel>>("Items"); }
            private set { base.Set("Items", value); }
        }

        public LayerViewModel SelectedItem
        {
            get { return Get<LayerViewModel>("SelectedItem"); }
            set { base.Set("SelectedItem", value); }
        }

        public int MainX
        {
            get { return Get<int>("MainX"); }
            private set { base.Set("MainX", value); }
        }

        public int MainY
        {
            get { return Get<int>("MainY"); }
            private set { base.Set("MainY", value); }
        }

        public int MainWidth
        {
            get { return Get<int>("MainWidth"); }
            private set { base.Set("MainWidth", value); }
        }

        public int MainHeight
        {
            get { return Get<int>("MainHeight"); }
            private set { base.Set("MainHeight", value); }
        }

        /// <summary>
        /// Copy buffer; holds clones so later edits to the source layer do not change it.
        /// </summary>
        List<BlockViewModel> _Copyed = new List<BlockViewModel>();

        public LayerListViewViewModel()
        {
            var mainViewModel = MainWindowViewModel.Instance;
            Bind(mainViewModel, "X", "MainX");
            Bind(mainViewModel, "Y", "MainY");
            Bind(mainViewModel, "Width", "MainWidth");
            Bind(mainViewModel, "Height", "MainHeight");
            Bind(mainViewModel, "Layers", "Items");
            Bind(mainViewModel, "SelectedLayer", "SelectedItem");
            // Registered after the bindings, so the initial pull of SelectedLayer does not add
            // edge layers.
            AddEvent("SelectedItem", OnSelectedLayerChanged);
        }

        /// <summary>
        /// Keeps a layer on both sides of the selection: if the first layer is selected an empty
        /// one is inserted before it, and the index is read again since that insert shifts it; if
        /// it is then last, an empty one is appended. With a single layer both inserts happen.
        /// </summary>
        void OnSelectedLayerChanged()
        {
            if (SelectedItem != null)
            {
                var index = Items.IndexOf(SelectedItem);
                if (index == 0)
                {
                    Items.Insert(0, new LayerViewModel());
                }
                if (Items.IndexOf(SelectedItem) == Items.Count - 1)
                {
                    Items.Add(new LayerViewModel());
                }
            }
        }

        /// <summary>
        /// Each read builds a new command acting on whatever layer is selected when it runs.
        /// </summary>
        public NorriLia.ViewModel.DelegateCommand Command_Remove
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    RemoveLayer(SelectedItem);
                });
            }
        }

        public NorriLia.ViewModel.DelegateCommand Command_AddUpper
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    AddRelativeLayer(SelectedItem, 0);
                });
            }
        }

        public NorriLia.ViewModel.DelegateCommand Command_AddLower
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    AddRelativeLayer(SelectedItem, 1);
                });
            }
        }

        public NorriLia.ViewModel.DelegateCommand Command_Copy
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    CopyLayer(SelectedItem);
                });
            }
        }

        public NorriLia.ViewModel.DelegateCommand Command_Paste
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    PasteLayer(SelectedItem);
                });
            }
        }

        /// <summary>
        /// After removal the index points at the next layer. If that is now the last layer, the
        /// previous one is picked instead unless exactly two layers remain: removing C from A,B,C,D
        /// selects B. Setting SelectedItem can then add an edge layer through
        /// OnSelectedLayerChanged.
        /// </summary>
        public void RemoveLayer(LayerViewModel layer)
        {
            var index = Items.IndexOf(layer);
            Items.Remove(layer);
            if (Items.Count == index + 1 && Items.Count != 2)
            {
                --index;
            }
            SelectedItem = Items[index];
            MainWindowViewModel.Instance.ResetCounters();
        }

        /// <summary>
        /// n is 0 to insert before the layer and 1 to insert after it.
        /// </summary>
        public void AddRelativeLayer(LayerViewModel layer, int n)
        {
            var index = Items.IndexOf(layer) + n;
            Items.Insert(index, new LayerViewModel());
            MainWindowViewModel.Instance.ResetCounters();
        }

        public void CopyLayer(LayerViewModel layer)
        {
            _Copyed.Clear();
            foreach (var i in layer.Blocks)
            {
                _Copyed.Add(i.Clone());
            }
        }

        /// <summary>
        /// Clones the buffer again so repeated pastes get separate blocks; the current blocks are
        /// copied into a new list before both go to the layer's Operate call.
        /// </summary>
        public void PasteLayer(LayerViewModel layer)
        {
            var after = new List<BlockViewModel>();
            foreach (var i in _Copyed)
            {
                after.Add(i.Clone());
            }
            layer.Operate(new LayerOperation(after, new List<BlockViewModel>(layer.Blocks)));
        }
    }
}
