// Stands in for MvvmCross 7's view model layer: MvxNotifyPropertyChanged, MvxViewModel(<TParameter>) with its
// lifecycle, bundles and requests, MvxObservableCollection, MvxApplication with its app start, and the view model loader.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.Logging;
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels
{
    public abstract class MvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raises the event on the UI thread; the task completes once it has been raised.</summary>
        public Task RaisePropertyChanged([CallerMemberName] string whichProperty = "")
            => RaisePropertyChanged(new PropertyChangedEventArgs(whichProperty));

        public Task RaisePropertyChanged<T>(Expression<Func<T>> property)
            => RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);

        public virtual Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
        {
            return MvxMainThread.RunAsync(() =>
            {
                PropertyChanged?.Invoke(this, changedArgs);
                return Task.CompletedTask;
            });
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
    }

    public interface IMvxViewModel
    {
        void ViewCreated();
        void ViewAppearing();
        void ViewAppeared();
        void ViewDisappearing();
        void ViewDisappeared();
        void ViewDestroy(bool viewFinishing = true);
        void Prepare();
        Task Initialize();
        /// <summary>
        /// InitializeTask is a plain Task in this stub, whereas in MvvmCross it is an MvxNotifyTask
        /// and callers await its Task property.
        /// </summary>
        Task InitializeTask { get; set; }
    }

    public interface IMvxViewModel<in TParameter> : IMvxViewModel
    {
        void Prepare(TParameter parameter);
    }

    public abstract class MvxViewModel : MvxNotifyPropertyChanged, IMvxViewModel
    {
        public Task InitializeTask { get; set; }
        public virtual void ViewCreated() { }
        public virtual void ViewAppearing() { }
        public virtual void ViewAppeared() { }
        public virtual void ViewDisappearing() { }
        public virtual void ViewDisappeared() { }
        public virtual void ViewDestroy(bool viewFinishing = true) { }
        public virtual void Prepare() { }
        public virtual Task Initialize() => Task.CompletedTask;
    }

    public abstract class MvxViewModel<TParameter> : MvxViewModel, IMvxViewModel<TParameter>
    {
        public abstract void Prepare(TParameter parameter);
    }

    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }
    }

    public class MvxBundle : IMvxBundle
    {
        public MvxBundle(IDictionary<string, string> data = null)
        {
            Data = data ?? new Dictionary<string, string>();
        }

        public IDictionary<string, string> Data { get; }
    }

    public class MvxViewModelRequest
    {
        public MvxViewModelRequest(Type viewModelType, IMvxBundle presentationBundle = null)
            : this(viewModelType, presentationBundle?.Data) { }

        public MvxViewModelRequest(Type viewModelType, IDictionary<string, string> presentationValues)
        {
            ViewModelType = viewModelType;
            PresentationValues = presentationValues;
        }

        public Type ViewModelType { get; set; }
        public IDictionary<string, string> PresentationValues { get; set; }
    }

    /// <summary>A request that carries the already loaded view model to the view.</summary>
    public class MvxViewModelInstanceRequest : MvxViewModelRequest
    {
        public MvxViewModelInstanceRequest(IMvxViewModel viewModel, IMvxBundle presentationBundle = null)
            : base(viewModel.GetType(), presentationBundle)
        {
            ViewModelInstance = viewModel;
        }

        public IMvxViewModel ViewModelInstance { get; }
    }

    /// <summary>
    /// This class is empty in the stub, whereas MvvmCross's MvxObservableCollection adds members
    /// such as AddRange and ReplaceWith.
    /// </summary>
    public class MvxObservableCollection<T> : ObservableCollection<T>
    {
    }

    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request);
        IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param);
    }

    /// <summary>Constructs view models through the IoC container and runs Prepare, Prepare(param) and Initialize.</summary>
    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request)
        {
            if (request is MvxViewModelInstanceRequest instanceRequest)
                return instanceRequest.ViewModelInstance;
            var viewModel = (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(request.ViewModelType);
            viewModel.Prepare();
            RunInitialize(viewModel);
            return viewModel;
        }

        public IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param)
        {
            var viewModel = (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(request.ViewModelType);
            viewModel.Prepare();
            if (viewModel is IMvxViewModel<TParameter> withParameter)
                withParameter.Prepare(param);
            else
                throw new InvalidOperationException($"{request.ViewModelType.Name} does not take a parameter of type {typeof(TParameter).Name}");
            RunInitialize(viewModel);
            return viewModel;
        }

        private static void RunInitialize(IMvxViewModel viewModel)
        {
            viewModel.InitializeTask = Guarded(viewModel);
        }

        private static async Task Guarded(IMvxViewModel viewModel)
        {
            try
            {
                await viewModel.Initialize();
            }
            catch (Exception e)
            {
                Mvx.IoCProvider.Resolve<IMvxLog>()?.Error(e, "Initialize of {0} failed: {1}", viewModel.GetType().Name, e.Message);
            }
        }
    }

    public interface IMvxAppStart
    {
        Task StartAsync(object hint = null);
        bool IsStarted { get; }
    }

    public class MvxAppStart<TViewModel> : IMvxAppStart where TViewModel : IMvxViewModel
    {
        private readonly IMvxNavigationService _navigationService;

        public MvxAppStart(IMvxNavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public bool IsStarted { get; private set; }

        /// <summary>
        /// The hint is ignored here, whereas MvvmCross's app start passes it to the application's
        /// startup before navigating to the first view model.
        /// </summary>
        public async Task StartAsync(object hint = null)
        {
            IsStarted = true;
            await _navigationService.Navigate<TViewModel>();
        }
    }

    public interface IMvxApplication
    {
        void Initialize();
    }

    public abstract class MvxApplication : IMvxApplication
    {
        public virtual void Initialize() { }

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
        {
            Mvx.IoCProvider.RegisterSingleton<IMvxAppStart>(() => new MvxAppStart<TViewModel>(Mvx.IoCProvider.Resolve<IMvxNavigationService>()));
        }
    }
}
