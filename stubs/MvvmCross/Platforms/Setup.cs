// Stands in for MvvmCross 7's Android start-up: MvxAndroidApplication(<TSetup, TApp>) which registers the setup type,
// and MvxAndroidSetup(<TApp>) which fills the IoC container (log, loader, navigation, converters, target bindings,
// presenter) and creates and initializes the app; MvxSplashScreenActivity runs it once.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Runtime;
using MvvmCross.Base;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.IoC;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android
{
    /// <summary>Writes MvvmCross log lines to the device log.</summary>
    public class MvxAndroidLog : IMvxLog
    {
        public bool Log(MvxLogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters)
        {
            var message = messageFunc();
            if (formatParameters != null && formatParameters.Length > 0) message = string.Format(message, formatParameters);
            if (exception != null && !message.Contains(exception.Message)) message += " " + exception;
            if (logLevel >= MvxLogLevel.Error) global::Android.Util.Log.E("MvvmCross", message);
            else if (logLevel >= MvxLogLevel.Info) global::Android.Util.Log.I("MvvmCross", message);
            else global::Android.Util.Log.D("MvvmCross", message);
            return true;
        }
    }
}

namespace MvvmCross.Platforms.Android.Core
{
    public abstract class MvxAndroidSetup
    {
        private static readonly object Gate = new object();
        private static MvxAndroidSetup _instance;

        internal static Func<MvxAndroidSetup> Factory { get; set; }

        public static bool IsInitialized => _instance != null;

        /// <summary>Creates the registered setup and runs it once.</summary>
        public static void EnsureInitialized()
        {
            lock (Gate)
            {
                if (_instance != null) return;
                var setup = Factory?.Invoke() ?? throw new InvalidOperationException("No setup type registered by the MvxAndroidApplication");
                // The whole start-up runs here in one synchronous call on the calling thread, and
                // its failure propagates out of EnsureInitialized with nothing recorded, so the
                // next call tries again. Real MvvmCross instead splits setup into primary and
                // secondary initialization steps that the framework drives through its setup
                // singleton.
                setup.Initialize();
                _instance = setup;
            }
        }

        protected abstract IMvxApplication CreateApp();

        protected virtual IEnumerable<Assembly> AndroidViewAssemblies => new[] { GetType().Assembly };

        protected virtual IEnumerable<Assembly> ValueConverterAssemblies => AndroidViewAssemblies;

        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry) => MvxAndroidTargets.Register(registry);

        protected virtual IMvxAndroidViewPresenter CreateViewPresenter() => new MvxAndroidViewPresenter(AndroidViewAssemblies);

        protected virtual void Initialize()
        {
            MvxMainThread.Context = global::Android.OS.Looper.MainLooper.SynchronizationContext;
            var ioc = new MvxIoCProvider();
            ioc.RegisterSingleton<IMvxLog>(new MvxAndroidLog());
            var loader = new MvxViewModelLoader();
            ioc.RegisterSingleton<IMvxViewModelLoader>(loader);
            ioc.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService(loader));

            var converters = new MvxValueConverterRegistry();
            foreach (var assembly in ValueConverterAssemblies.Distinct()) converters.Fill(assembly);
            var targets = new MvxTargetBindingFactoryRegistry();
            FillTargetFactories(targets);
            ioc.RegisterSingleton(converters);
            ioc.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(targets);
            ioc.RegisterSingleton(new MvxBinder(targets, converters));

            var presenter = CreateViewPresenter();
            ioc.RegisterSingleton(presenter);
            ioc.RegisterSingleton<IMvxViewPresenter>(presenter);

            var app = CreateApp();
            ioc.RegisterSingleton(app);
            app.Initialize();
        }
    }

    public abstract class MvxAndroidSetup<TApplication> : MvxAndroidSetup where TApplication : class, IMvxApplication, new()
    {
        protected override IMvxApplication CreateApp() => new TApplication();

        protected override IEnumerable<Assembly> AndroidViewAssemblies => new[] { GetType().Assembly, typeof(TApplication).Assembly }.Distinct();
    }
}

namespace MvvmCross.Platforms.Android.Views
{
    public abstract class MvxAndroidApplication : Application
    {
        protected MvxAndroidApplication() { }

        protected MvxAndroidApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public abstract class MvxAndroidApplication<TMvxAndroidSetup, TApplication> : MvxAndroidApplication
        where TMvxAndroidSetup : MvxAndroidSetup<TApplication>, new()
        where TApplication : class, IMvxApplication, new()
    {
        protected MvxAndroidApplication() { MvxAndroidSetup.Factory = () => new TMvxAndroidSetup(); }

        protected MvxAndroidApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            MvxAndroidSetup.Factory = () => new TMvxAndroidSetup();
        }
    }
}
