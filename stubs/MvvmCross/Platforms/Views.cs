// Stands in for MvvmCross 7's Android views: MvxActivity(<T>), MvxSplashScreenActivity, MvxFragment(<T>) — the view
// model taken from the request (or set by the presenter), DataContext/BindingContext, SetContentView and BindingInflate
// that bind the inflated layout, and the view lifecycle passed on to the view model.
using System;
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Logging;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views
{
    public abstract class MvxActivity : FragmentActivity, IMvxBindingContextOwner, IMvxDataConsumer
    {
        private IMvxViewModel _viewModel;

        protected MvxActivity()
        {
            BindingContext = new MvxAndroidBindingContext(this);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                DataContext = value;
            }
        }

        /// <summary>The view model to load when the activity was started without a request.</summary>
        protected virtual Type DefaultViewModelType => null;

        public override void SetContentView(int layoutResID)
        {
            var view = ((IMvxAndroidBindingContext)BindingContext).BindingInflate(layoutResID, null);
            SetContentView(view);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (ViewModel == null)
            {
                var request = MvxAndroidViewPresenter.RequestFor(Intent);
                if (request == null && DefaultViewModelType != null)
                    request = new MvxViewModelRequest(DefaultViewModelType);
                if (request != null)
                    ViewModel = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(request);
            }
            ViewModel?.ViewCreated();
        }

        protected override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        protected override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
            if (Mvx.IoCProvider?.CanResolve(typeof(IMvxAndroidViewPresenter)) == true
                && Mvx.IoCProvider.Resolve<IMvxAndroidViewPresenter>() is MvxAndroidViewPresenter presenter)
                presenter.OnActivityResumed(this);
        }

        protected override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        protected override void OnStop()
        {
            ViewModel?.ViewDisappeared();
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            ViewModel?.ViewDestroy(IsFinishing);
            BindingContext.ClearAllBindings();
            base.OnDestroy();
        }
    }

    public abstract class MvxActivity<TViewModel> : MvxActivity where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }

        protected override Type DefaultViewModelType => typeof(TViewModel);
    }

    /// <summary>The launcher activity: shows its layout, runs the setup (the app's Initialize), then the app start.</summary>
    public abstract class MvxSplashScreenActivity : MvxActivity
    {
        private readonly int _resourceId;
        private bool _started;

        protected MvxSplashScreenActivity(int resourceId)
        {
            _resourceId = resourceId;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Setup runs synchronously on the UI thread before base.OnCreate. MvvmCross 7's splash
            // screen instead starts initialization in the background and continues when it reports
            // completion.
            MvxAndroidSetup.EnsureInitialized();
            base.OnCreate(savedInstanceState);
            SetContentView(_resourceId);
        }

        protected override async void OnResume()
        {
            base.OnResume();
            if (_started) return;
            _started = true;
            try
            {
                await Mvx.IoCProvider.Resolve<IMvxAppStart>().StartAsync();
            }
            catch (Exception e)
            {
                Mvx.IoCProvider.Resolve<IMvxLog>().Error(e, "App start failed: {0}", e);
            }
        }
    }
}

namespace MvvmCross.Platforms.Android.Views.Fragments
{
    public abstract class MvxFragment : Fragment, IMvxBindingContextOwner, IMvxDataConsumer
    {
        private IMvxViewModel _viewModel;

        protected MvxFragment()
        {
            BindingContext = new MvxAndroidBindingContext(null, () => Activity);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                DataContext = value;
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ViewModel?.ViewCreated();
        }

        public override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        public override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        public override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        public override void OnStop()
        {
            ViewModel?.ViewDisappeared();
            base.OnStop();
        }

        public override void OnDestroyView()
        {
            BindingContext.ClearAllBindings();
            base.OnDestroyView();
        }

        public override void OnDestroy()
        {
            ViewModel?.ViewDestroy(Activity == null || Activity.IsFinishing || IsRemoving);
            BindingContext.ClearAllBindings();
            base.OnDestroy();
        }
    }

    public abstract class MvxFragment<TViewModel> : MvxFragment where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }
}
