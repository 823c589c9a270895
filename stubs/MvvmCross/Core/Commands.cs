// Stands in for MvvmCross 7's commands: IMvxCommand(<T>), IMvxAsyncCommand(<T>), MvxCommand(<T>), MvxAsyncCommand(<T>).
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Base;
using MvvmCross.Logging;

namespace MvvmCross.Commands
{
    public interface IMvxCommand : ICommand
    {
        void Execute();
        bool CanExecute();
        void RaiseCanExecuteChanged();
    }

    public interface IMvxCommand<T> : ICommand
    {
        void Execute(T parameter);
        bool CanExecute(T parameter);
        void RaiseCanExecuteChanged();
    }

    public interface IMvxAsyncCommand : IMvxCommand
    {
        Task ExecuteAsync(object parameter = null);
    }

    public interface IMvxAsyncCommand<T> : IMvxCommand<T>
    {
        Task ExecuteAsync(T parameter);
    }

    public abstract class MvxCommandBase
    {
        /// <summary>
        /// Handlers are held by strong references in this stub, whereas MvvmCross's default command
        /// helper keeps CanExecuteChanged subscribers as weak references.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged() => MvxMainThread.Post(() => CanExecuteChanged?.Invoke(this, EventArgs.Empty));

        protected static T Cast<T>(object parameter)
        {
            if (parameter is T typed) return typed;
            if (parameter == null) return default;
            return (T)Convert.ChangeType(parameter, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
        }
    }

    public class MvxCommand : MvxCommandBase, IMvxCommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute() => _canExecute?.Invoke() ?? true;
        public bool CanExecute(object parameter) => CanExecute();

        public void Execute()
        {
            if (CanExecute()) _execute();
        }

        public void Execute(object parameter) => Execute();
    }

    public class MvxCommand<T> : MvxCommandBase, IMvxCommand<T>
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(T parameter) => _canExecute?.Invoke(parameter) ?? true;
        public bool CanExecute(object parameter) => CanExecute(Cast<T>(parameter));

        public void Execute(T parameter)
        {
            if (CanExecute(parameter)) _execute(parameter);
        }

        public void Execute(object parameter) => Execute(Cast<T>(parameter));
    }

    /// <summary>Shared running state: without concurrent executions the command cannot execute while it runs.</summary>
    public abstract class MvxAsyncCommandBase : MvxCommandBase
    {
        private readonly bool _allowConcurrentExecutions;
        private int _running;

        protected MvxAsyncCommandBase(bool allowConcurrentExecutions)
        {
            _allowConcurrentExecutions = allowConcurrentExecutions;
        }

        public bool IsRunning => _running > 0;

        protected bool NotBusy => _allowConcurrentExecutions || !IsRunning;

        protected async Task Run(Func<Task> action)
        {
            if (!NotBusy) return;
            _running++;
            if (_running == 1) RaiseCanExecuteChanged();
            try
            {
                await action();
            }
            finally
            {
                _running--;
                if (_running == 0) RaiseCanExecuteChanged();
            }
        }

        /// <summary>ICommand.Execute is fire and forget: a failure is logged instead of being lost.</summary>
        protected static async void Forget(Task task)
        {
            try
            {
                await task;
            }
            catch (Exception e)
            {
                var log = Mvx.IoCProvider?.CanResolve(typeof(IMvxLog)) == true ? Mvx.IoCProvider.Resolve<IMvxLog>() : null;
                if (log != null) log.Error(e, "Command failed: {0}", e);
                else Console.Error.WriteLine("E/MvxCommand: " + e);
            }
        }
    }

    public class MvxAsyncCommand : MvxAsyncCommandBase, IMvxAsyncCommand
    {
        private readonly Func<Task> _execute;
        private readonly Func<bool> _canExecute;

        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute() => NotBusy && (_canExecute?.Invoke() ?? true);
        public bool CanExecute(object parameter) => CanExecute();
        public void Execute() => Execute(null);

        public void Execute(object parameter)
        {
            if (CanExecute()) Forget(ExecuteAsync(parameter));
        }

        public Task ExecuteAsync(object parameter = null) => Run(_execute);
    }

    public class MvxAsyncCommand<T> : MvxAsyncCommandBase, IMvxAsyncCommand<T>
    {
        private readonly Func<T, Task> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(T parameter) => NotBusy && (_canExecute?.Invoke(parameter) ?? true);
        public bool CanExecute(object parameter) => CanExecute(Cast<T>(parameter));

        public void Execute(T parameter)
        {
            if (CanExecute(parameter)) Forget(ExecuteAsync(parameter));
        }

        public void Execute(object parameter) => Execute(Cast<T>(parameter));

        public Task ExecuteAsync(T parameter) => Run(() => _execute(parameter));
    }
}
