/*
 * Property-bag base for view models: values live in _Fields by name, Set raises PropertyChanged
 * only when the value changes, and Get returns the stored value or the type's default. Bind links
 * a property of another view model to one of this one in both directions: source changes are
 * copied in, and changes here are copied back out. AddEvent hooks a callback that runs when a
 * named property of this object changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Runtime.CompilerServices;

namespace NorriLia.ViewModel
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public Dictionary<string, object> _Fields = new Dictionary<string, object>();
        private Dictionary<string, Action> _ChangedEvents = new Dictionary<string, Action>();
        /// <summary>
        /// For each source view model, maps its property name to the local target name and an
        /// optional callback; one target per source property.
        /// </summary>
        private Dictionary<ViewModelBase, Dictionary<string, Tuple<string, Action<string, object, object>>>> _Bindings = new Dictionary<ViewModelBase, Dictionary<string, Tuple<string, Action<string, object, object>>>>();

        public ViewModelBase()
        {
            // Subscribed first, so change callbacks and push-backs run before handlers added
            // later.
            PropertyChanged += OnPropertyChanged;
        }

        ~ViewModelBase()
        {
            PropertyChanged -= OnPropertyChanged;
            foreach (var vm in _Bindings.Keys)
            {
                vm.PropertyChanged -= viewModel_PropertyChanged;
            }
            _Fields.Clear();
            _Bindings.Clear();
            _ChangedEvents.Clear();
        }

        /// <summary>
        /// Subscribes to vm only on its first binding; binding the same path again replaces the
        /// earlier target. The current source value is pulled at once, so the target matches the
        /// source when Bind returns.
        /// </summary>
        protected void Bind(ViewModelBase vm, string path, string target, Action<string, object, object> action)
        {
            if (!_Bindings.ContainsKey(vm))
            {
                vm.PropertyChanged += viewModel_PropertyChanged;
                _Bindings.Add(vm, new Dictionary<string, Tuple<string, Action<string, object, object>>>());
                _Bindings[vm].Add(path, new Tuple<string, Action<string, object, object>>(target, action));
            }
            else if (!_Bindings[vm].ContainsKey(path))
            {
                _Bindings[vm].Add(path, new Tuple<string, Action<string, object, object>>(target, action));
            }
            else
            {
                _Bindings[vm][path] = new Tuple<string, Action<string, object, object>>(target, action);
            }
            viewModel_PropertyChanged(vm, new PropertyChangedEventArgs(path));
        }

        protected void Bind(ViewModelBase vm, string path, string target)
        {
            Bind(vm, path, target, null);
        }

        /// <summary>
        /// Without a target name the value is stored under a key like TypeName::path, which gives
        /// the callback an old value to compare on the next change.
        /// </summary>
        protected void Bind(ViewModelBase vm, string path, Action<string, object, object> action)
        {
            Bind(vm, path, vm.GetType().ToString() + "::" + path, action);
        }

        /// <summary>
        /// Runs the optional callback with the property name, the local old value and the source's
        /// new value, then stores the new value. A sender that was never bound throws.
        /// </summary>
        void viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var vm = sender as ViewModelBase;
            if (vm == null || !_Bindings.ContainsKey(vm))
            {
                throw new Exception("実装ミス");
            }
            if (!_Bindings[vm].ContainsKey(e.PropertyName))
            {
                return;
            }

            if (_Bindings[vm][e.PropertyName].Item2 != null)
            {
                _Bindings[vm][e.PropertyName].Item2(e.PropertyName, Get<object>(_Bindings[vm][e.PropertyName].Item1), vm.Get<object>(e.PropertyName));
            }
            Set(_Bindings[vm][e.PropertyName].Item1, vm.Get<object>(e.PropertyName));
        }

        /// <summary>
        /// One callback per property; Dictionary.Add throws if the name is already registered.
        /// </summary>
        protected void AddEvent(string propertyName, Action action)
        {
            _ChangedEvents.Add(propertyName, action);
        }

        /// <summary>
        /// Pushes a changed value back to every source bound to this name. The round trip stops
        /// because the source's Set, and then ours, see an equal value and return without
        /// notifying.
        /// </summary>
        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_ChangedEvents.ContainsKey(e.PropertyName) && _ChangedEvents[e.PropertyName] != null)
            {
                _ChangedEvents[e.PropertyName]();
            }

            foreach (var vm in _Bindings)
            {
                foreach (var bind in vm.Value)
                {
                    if (e.PropertyName.Equals(bind.Value.Item1))
                    {
                        vm.Key.Set(bind.Key, Get<object>(e.PropertyName));
                    }
                }
            }
        }

        /// <summary>
        /// The first Set of a name always notifies, even with null. Later calls return early when
        /// both values are null or the stored value Equals the new one, so a collection without its
        /// own Equals counts as changed only when it is a different instance.
        /// </summary>
        protected void Set(string propertyName, object value)
        {
            if (!_Fields.ContainsKey(propertyName))
            {
                _Fields.Add(propertyName, value);
            }
            else
            {
                if (_Fields[propertyName] == null && value == null)
                {
                    return;
                }
                if (_Fields[propertyName] != null && _Fields[propertyName].Equals(value))
                {
                    return;
                }

                _Fields[propertyName] = value;
            }
            NotifyPropertyChanged(propertyName);
        }

        /// <summary>
        /// Stores the value under the calling property's name.
        /// </summary>
        protected void Set<T>(T value, [CallerMemberName] string propertyName = null)
        {
            Set(propertyName, (object)value);
        }

        /// <summary>
        /// Keeps Set("Name", text) on the named form: without it, the form above fits a string
        /// value better and would take the name as the value.
        /// </summary>
        protected void Set(string propertyName, string value)
        {
            Set(propertyName, (object)value);
        }

        /// <summary>
        /// Returns default(T) when the name is missing or null, e.g. 0 for an unset int; a stored
        /// value of another type makes the cast throw.
        /// </summary>
        protected T Get<T>([CallerMemberName] string propertyName = null)
        {
            if (!_Fields.ContainsKey(propertyName) || _Fields[propertyName] == null)
            {
                return default(T);
            }
            return (T)_Fields[propertyName];
        }

        public void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
