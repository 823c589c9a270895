/*
 * Builds the Unity dependency container at startup and registers timer and tracker singletons. It
 * picks the in-app billing implementation from the device type, then hands the container to
 * IOContainer and registers the favourites tracker and account manager. Finally it starts
 * connectivity and access tracking and makes the home page the first view model.
 */
using System;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.ViewModels;
using Unity;
using CyleRia.Core.BusinessLogic.Services;
using CyleRia.Core.Contracts.Services;
using CyleRia.Core.Helpers;
using CyleRia.FireTV.Contracts;
using CyleRia.FireTV.Helpers;
using CyleRia.FireTV.Services;
using CyleRia.FireTV.ViewModels;

namespace CyleRia.FireTV
{
    public class App : MvxApplication
    {
        public override void Initialize()
        {
            base.Initialize();

            var container = new UnityContainer();

            container.RegisterSingleton<ITimerService, TimerService>();
            container.RegisterSingleton<ITrackerService, TrackerService>();

            // This reads IOContainer.TypeOfDevice, which MainApplication.OnCreate sets from the
            // device's feature flags. Any other value leaves IInAppBilling unregistered at this
            // point.
            if (IOContainer.TypeOfDevice == ConstantHelper.TypeOfDevice.AndroidTV)
            {
                container.RegisterSingleton<IInAppBilling, InAppBillingAndroidImpl>();
            }
            else if (IOContainer.TypeOfDevice == ConstantHelper.TypeOfDevice.FireTV)
            {
                container.RegisterSingleton<IInAppBilling, InAppBillingAmazonImpl>();
            }

            var services = new IOContainer(container);
            services.RegisterTypes();

            // Register services
            IOContainer.Container.RegisterSingleton<IRemovedFavoritesTrackerService, RemovedFavoritesTrackerService>();
            IOContainer.Container.RegisterSingleton<IAccountManager, Managers.AccountManager>();

            // Initialize services
            IOContainer.Container.Resolve<IConnectivityService>().StartTracking(5, 1);
            // The account manager is resolved only after its registration just above, and it
            // rechecks access every five minutes from here on.
            IOContainer.Container.Resolve<IAccountManager>().StartTracking(TimeSpan.FromMinutes(5));

            RegisterAppStart<HomePageViewModel>();
        }
    }
}
