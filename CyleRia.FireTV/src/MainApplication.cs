/*
 * Android application entry point. On process start it records whether the device is a Fire TV,
 * initialises the dialog, Essentials, App Center and tracking libraries, and configures the shared
 * image loader. A landscape splash activity is the launcher; MvvmCross shows it while setup runs,
 * and NoHistory keeps it off the back stack.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Com.Galrinix;
using MvvmCross.Platforms.Android.Views;
using UniversalImageLoader.Cache.Disc.Naming;
using UniversalImageLoader.Core;
using UniversalImageLoader.Core.Assist;
using Xamarin.Essentials;
using CyleRia.Core.BusinessLogic.Services;
using CyleRia.Core.Helpers;

namespace CyleRia.FireTV
{
    [Application]
    public class MainApplication : MvxAndroidApplication<AndroidSetup, App>
    {
        public MainApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();

            // The device type is stored statically for App.Initialize, which chooses the billing
            // implementation from it.
            IOContainer.TypeOfDevice = GetDeviceType();

            Acr.UserDialogs.UserDialogs.Init(this);

            Platform.Init(this);
            AppCenterHelper.SetupAppCenter();

            GalriNixLib.Instance.Init("YOUR_GALRINIX_DEV_KEY", null, this);
            GalriNixLib.Instance.StartTracking(this, "YOUR_GALRINIX_DEV_KEY");

            InitImageLoader();
        }

        private void InitImageLoader()
        {
            // Loader settings are a below-normal thread priority, one cached size per image in
            // memory, MD5-hashed disk file names, and last-in-first-out loading so the newest
            // request is served first.
            var builder = new ImageLoaderConfiguration.Builder(this);
            builder.ThreadPriority(3);
            builder.DenyCacheImageMultipleSizesInMemory();
            builder.DiskCacheFileNameGenerator(new Md5FileNameGenerator());
            builder.DiskCacheSize(50 * 1024 * 1024); // 50 MB
            builder.TasksProcessingOrder(QueueProcessingType.Lifo);
            ImageLoader.Instance.Init(builder.Build());
        }

        private ConstantHelper.TypeOfDevice GetDeviceType()
        {
            // Fire TV hardware reports this system feature. Any device without it is treated as
            // Android TV, whatever kind of device it is.
            string AMAZON_FEATURE_FIRE_TV = "amazon.hardware.fire_tv";

            if (Application.Context.PackageManager.HasSystemFeature(AMAZON_FEATURE_FIRE_TV))
            {
                // Runs on an Amazon Device.
                return ConstantHelper.TypeOfDevice.FireTV;
            }
            else
            {
                // Runs on an Android Device.
                return ConstantHelper.TypeOfDevice.AndroidTV;
            }
        }
    }

    [Activity(NoHistory = true, MainLauncher = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Landscape, Name = "com.fenvanex.andtv.SplashScreen")]
    public class SplashScreen : MvxSplashScreenActivity
    {
        public SplashScreen()
            : base(Resource.Layout.SplashScreen)
        {
        }
    }
}
