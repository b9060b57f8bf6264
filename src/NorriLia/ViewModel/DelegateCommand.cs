using System;
using System.Globalization;
using System.Windows.Input;

namespace NorriLia.ViewModel
{
    /// <summary>
    /// Command that runs an action and can always execute.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        Action _Execute;

        public DelegateCommand(Action execute)
        {
            _Execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _Execute();
        }
    }

    /// <summary>
    /// Command that runs an action with its parameter converted to T, so a CommandParameter given
    /// in XAML as the string "-1" reaches a DelegateCommand&lt;int&gt; as -1.
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        Action<T> _Execute;

        public DelegateCommand(Action<T> execute)
        {
            _Execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _Execute((T)Convert.ChangeType(parameter, typeof(T), CultureInfo.InvariantCulture));
        }
    }
}
