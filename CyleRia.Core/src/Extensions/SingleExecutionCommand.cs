/*
 * ICommand implementations that ignore a new Execute while the previous run is still in progress,
 * which guards against double taps. Execute clears _canExecute, awaits the async delegate or calls
 * the sync one, then sets the flag back; CanExecute only reports that flag.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CyleRia.Core.Extensions
{
    public class SingleExecutionCommand : ICommand
    {
        private readonly Func<object, Task> _task;

        private readonly Action _func;

        private bool _canExecute;

        public SingleExecutionCommand(Func<Task> task)
        {
            // Wraps the parameterless task so Execute can pass its parameter the same way for
            // every delegate; the parameter is ignored.
            this._task = async (obj) =>
            {
                await task.Invoke();
            };
            _canExecute = true;
        }

        public SingleExecutionCommand(Action func)
        {
            this._func = func;
            _canExecute = true;
        }

        public SingleExecutionCommand(Func<object, Task> task)
        {
            this._task = task;
            _canExecute = true;
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute;
        }

        public async void Execute(object parameter)
        {
            if (!_canExecute)
            {
                return;
            }
            _canExecute = false;
            try
            {
                if (_task != null)
                {
                    await _task.Invoke(parameter);
                }
                else if( _func != null)
                {
                    _func.Invoke();
                }
            }
            finally
            {
                _canExecute = true;
            }
        }

        /// <summary>
        /// Never raised by this class, so bound controls are not told when CanExecute changes.
        /// </summary>
        public event EventHandler CanExecuteChanged;
    }

    public class SingleExecutionCommand<T> : ICommand
    {
        private readonly Func<T, Task> _task;

        private readonly Action<T> _func;

        private bool _canExecute;

        public SingleExecutionCommand(Func<T, Task> task)
        {
            this._task = task;
            _canExecute = true;
        }

        public SingleExecutionCommand(Action<T> func)
        {
            this._func = func;
            _canExecute = true;
        }


        public bool CanExecute(object parameter)
        {
            return _canExecute;
        }

        public async void Execute(object parameter)
        {
            if (!_canExecute)
            {
                return;
            }
            _canExecute = false;
            if (_task != null)
            {
                // The parameter is cast to T, so a parameter of another type throws
                // InvalidCastException.
                await _task.Invoke((T)parameter);
            }
            else if( _func != null)
            {
                _func.Invoke((T)parameter);
            }

            _canExecute = true;
        }

        public event EventHandler CanExecuteChanged;
    }
}
