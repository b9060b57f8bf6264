/*
 * Keeps a counter list sorted for display: either the selected layer's counters or the whole
 * model's, ordered by count or by the counters' own comparison. It mirrors SelectedLayer and
 * IsTotalMode from the shared main view model and keeps the chosen source in Layer. It re-sorts
 * when either flag or the selection changes, and whenever the main view model raises
 * OnBlocksChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using NanoBlockMaker.Model;
using NorriLia.ViewModel;

namespace NanoBlockMaker.ViewModels
{
    class BlockListViewViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds either the main view model in total mode or the selected layer; outside total mode
        /// OnBlocksChanged casts it to LayerViewModel.
        /// </summary>
        public ViewModelBase Layer
        {
            get { return Get<ViewModelBase>(); }
            private set { Set(value); }
        }
        public LayerViewModel SelectedLayer
        {
            get { return Get<LayerViewModel>(); }
            private set { Set(value); }
        }
        public bool IsTotalMode
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }
        public bool IsNumberSort
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public BlockListViewViewModel()
        {
            Bind(MainWindowViewModel.Instance, "SelectedLayer", "SelectedLayer");
            Bind(MainWindowViewModel.Instance, "IsTotalMode", "IsTotalMode");

            AddEvent("IsTotalMode", OnIsTotalModeChanged);
            AddEvent("IsNumberSort", OnIsNumberSortChanged);
            AddEvent("SelectedLayer", OnSelectedLayerChanged);

            // Seeds Layer from the bound selection, so a re-sort outside total mode has a layer
            // even before the selection first changes.
            Layer = SelectedLayer;

            MainWindowViewModel.Instance.OnBlocksChanged += OnBlocksChanged;
        }
        private void OnBlocksChanged(object sender, EventArgs e)
        {
            Comparison<CounterViewModel> comparison;
            if (IsNumberSort)
            {
                // Ascending by count: counts 3 and 7 give -4, so the counter with 3 sorts first.
                comparison = (a, b) => a.Count - b.Count;
            }
            else
            {
                comparison = (a, b) => a.CompareWith(b);
            }

            ObservableCollection<CounterViewModel> counters;
            if (IsTotalMode)
            {
                counters = MainWindowViewModel.Instance.Counters;

            }
            else
            {
                counters = ((LayerViewModel)Layer).Counters;
            }

            // Sorts a copy and then refills the same collection, so the collection instance is
            // kept and only its order changes.
            List<CounterViewModel> list = new List<CounterViewModel>(counters);
            list.Sort(comparison);
            counters.Clear();
            foreach (var item in list)
            {
                counters.Add(item);
            }
        }
        private void OnIsTotalModeChanged()
        {
            Layer = IsTotalMode ? MainWindowViewModel.Instance : (ViewModelBase)SelectedLayer;
            OnBlocksChanged(this, EventArgs.Empty);
        }
        private void OnIsNumberSortChanged()
        {
            OnBlocksChanged(this, EventArgs.Empty);
        }
        private void OnSelectedLayerChanged()
        {
            if (!IsTotalMode) { Layer = SelectedLayer; }
            OnBlocksChanged(this, EventArgs.Empty);
        }
    }
}
