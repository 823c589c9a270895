/*
 * Keeps one process-wide Unity container in a static property and fills it with shared
 * registrations. The constructor stores the container it is given, so it must run before
 * RegisterTypes or any other use of the static Container; building a second instance replaces the
 * container. RegisterTypes maps each contract to a single shared implementation. It then wraps
 * whatever ITrackerService was registered earlier in an aggregator, together with an AppCenter
 * tracker.
 */
using Unity;
using CyleRia.Core.Contracts.Managers;
using CyleRia.Core.Contracts.Repositories;
using CyleRia.Core.Contracts.Services;
using CyleRia.Core.Helpers;
using CyleRia.Core.Managers;
using CyleRia.Core.Repositories;
using CyleRia.Core.Services;

namespace CyleRia.Core.BusinessLogic.Services
{
    public class IOContainer
    {
        public IOContainer(IUnityContainer container)
        {
            // The container is assigned to the static property, so every instance of this class
            // shares it.
            IOContainer.Container = container;
        }

        public static IUnityContainer Container
        {
            get;
            set;
        }

        /// <summary>
        /// A shared static value that nothing in this class sets or reads.
        /// </summary>
        public static ConstantHelper.TypeOfDevice TypeOfDevice
        {
            get;
            set;
        }

        // register a type with the container so it can be resolved to instance
        public void RegisterTypes()
        {
            // Register Types
            IOContainer.Container.RegisterSingleton<IErrorTracker, ErrorTracker>();
            IOContainer.Container.RegisterSingleton<IDataManager, DataManager>();
            IOContainer.Container.RegisterSingleton<IApiService, Core.Services.ApiService>();
            IOContainer.Container.RegisterSingleton<IFilterRepository, FilterRepository>();
            IOContainer.Container.RegisterSingleton<IDownloadsFilterRepository, DownloadsFilterRepository>();
            IOContainer.Container.RegisterSingleton<IDownloadFileService, DownloadFileService>();
            IOContainer.Container.RegisterSingleton<IDownloadManager, DownloadManager>();
            IOContainer.Container.RegisterSingleton<IDownloadRepository, DownloadRepository>();
            IOContainer.Container.RegisterSingleton<IPurchaseRepository, PurchaseRepository>();
            IOContainer.Container.RegisterSingleton<IConnectivityService, ConnectivityService>();
            IOContainer.Container.RegisterSingleton<IAccessManager, AccessManager>();
            // ITrackerService must already be registered before this method runs. It is resolved
            // here, before being overridden, so the aggregator wraps the earlier implementation
            // and not itself.
            var trackerService = IOContainer.Container.Resolve<ITrackerService>();
            var aggregator = new TrackerServiceAggregator();
            aggregator.AddTracker(trackerService);
            aggregator.AddTracker(new AppCenterTrackerService());
            // Registering the instance replaces the earlier ITrackerService mapping, so later
            // resolves return the aggregator that forwards to both trackers.
            IOContainer.Container.RegisterInstance(typeof(ITrackerService), aggregator);
            IOContainer.Container.RegisterSingleton<IReviewRequest, ReviewRequest>();
        }
    }
}
