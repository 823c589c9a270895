// Stands in for MvvmCross 7's IMvxNavigationService / MvxNavigationService and the platform-neutral presenter
// contract (IMvxViewPresenter, MvxBasePresentationAttribute): load the view model, show it on the UI thread, await Initialize.
using System;
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Presenters
{
    public interface IMvxViewPresenter
    {
        Task<bool> Show(MvxViewModelRequest request);
        Task<bool> Close(IMvxViewModel viewModel);
    }
}

namespace MvvmCross.Presenters.Attributes
{
    public abstract class MvxBasePresentationAttribute : Attribute
    {
        public Type ViewModelType { get; set; }
        public Type ViewType { get; set; }
    }
}

namespace MvvmCross.Navigation
{
    public interface IMvxNavigationService
    {
        Task<bool> Navigate(Type viewModelType, IMvxBundle presentationBundle = null);
        Task<bool> Navigate<TParameter>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null);
        Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel;
        Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter>;
        Task<bool> Close(IMvxViewModel viewModel);
    }

    public class MvxNavigationService : IMvxNavigationService
    {
        private readonly IMvxViewModelLoader _loader;

        public MvxNavigationService(IMvxViewModelLoader viewModelLoader)
        {
            _loader = viewModelLoader;
        }

        private static IMvxViewPresenter Presenter => Mvx.IoCProvider.Resolve<IMvxViewPresenter>();

        public Task<bool> Navigate(Type viewModelType, IMvxBundle presentationBundle = null)
        {
            // This stub raises no navigation events, whereas MvvmCross 7's service raises
            // WillNavigate and DidNavigate around showing a view model and WillClose and DidClose
            // around closing.
            var request = new MvxViewModelRequest(viewModelType, presentationBundle);
            return Show(_loader.LoadViewModel(request), presentationBundle);
        }

        public Task<bool> Navigate<TParameter>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null)
        {
            var request = new MvxViewModelRequest(viewModelType, presentationBundle);
            return Show(_loader.LoadViewModel(request, param), presentationBundle);
        }

        public Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel
            => Navigate(typeof(TViewModel), presentationBundle);

        public Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter>
            => Navigate(typeof(TViewModel), param, presentationBundle);

        private static async Task<bool> Show(IMvxViewModel viewModel, IMvxBundle presentationBundle)
        {
            var request = new MvxViewModelInstanceRequest(viewModel, presentationBundle);
            bool shown = false;
            await MvxMainThread.RunAsync(async () => shown = await Presenter.Show(request));
            if (viewModel.InitializeTask != null)
                await viewModel.InitializeTask;
            return shown;
        }

        public async Task<bool> Close(IMvxViewModel viewModel)
        {
            bool closed = false;
            await MvxMainThread.RunAsync(async () => closed = await Presenter.Close(viewModel));
            return closed;
        }
    }
}
