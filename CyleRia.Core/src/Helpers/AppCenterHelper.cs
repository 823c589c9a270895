/*
 * Starts crash and usage reporting once at app launch, choosing the reporting key by the device
 * type held in IOContainer. After starting, it installs two crash hooks: one attaches the app's
 * log to each crash report, the other records a tracked error when sending a report fails. It logs
 * the app-start analytics event last, so that event only goes out once reporting is running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Unity;
using CyleRia.Core.BusinessLogic.Services;
using CyleRia.Core.Services;

namespace CyleRia.Core.Helpers
{
    public static class AppCenterHelper
    {
        const string AppCenterIOSSecret = "YOUR_APPCENTER_IOS_SECRET";
        const string AppCenterAndroidSecret = "YOUR_APPCENTER_ANDROID_SECRET";
        const string AppCenterAndroidTVSecret = "YOUR_APPCENTER_ANDROID_TV_SECRET";

        public static void SetupAppCenter()
        {
            Trace.WriteLine(IOContainer.TypeOfDevice);
            if (IOContainer.TypeOfDevice == ConstantHelper.TypeOfDevice.Unknown)
            {
                // Unknown is the phone path: one string carries both platform keys, and the SDK
                // picks the key for the running OS.
                AppCenter.Start($"ios={AppCenterIOSSecret};android={AppCenterAndroidSecret}", typeof(Analytics), typeof(Crashes));
            }
            else if (IOContainer.TypeOfDevice == ConstantHelper.TypeOfDevice.AndroidTV || IOContainer.TypeOfDevice == ConstantHelper.TypeOfDevice.FireTV)
            {
                AppCenter.Start(AppCenterAndroidTVSecret, typeof(Analytics), typeof(Crashes));
            }


            // Runs when a crash report is sent. A null log still yields one attachment, a text
            // note, so every report carries a file.
            Crashes.GetErrorAttachments = (report) =>
           {
               LogHelper.Debug("Get Error Attachments Started");

               var bytes = LogHelper.GetLogForCrashReport();
               if (bytes != null)
               {
                   return new[] { ErrorAttachmentLog.AttachmentWithBinary(bytes, "logfile.log", "text/plain") };
               }
               else
               {
                   return new[] { ErrorAttachmentLog.AttachmentWithText("Could not upload file", "error.txt") };
               }
           };

            Crashes.FailedToSendErrorReport += async (sender, e) =>
            {
                LogHelper.Debug("Failed to Send Error Report");
                // Waits two seconds before resolving the tracker. If resolving or tracking throws,
                // that exception is reported through Crashes instead.
                await Task.Delay(2000);
                try
                {

                    if (IOContainer.Container.Resolve(typeof(IErrorTracker)) is IErrorTracker tracker)
                    {
                        tracker.TrackError("FailedToSendErrorReport");
                    }
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex, new Dictionary<string, string> { { "FailedToSendErrorReport", string.Empty } });
                }
            };

            Analytics.TrackEvent(ConstantHelper.StartApplicationEvent);
        }
    }
}
