/*
 * Device login and registration steps that ViewModelBase's startup calls; RegisterDevice chains
 * into LoginDevice, and each failure is logged with the device ID instead of thrown.
 */
using System;
using System.Threading.Tasks;
using CyleRia.Core.Helpers;
using CyleRia.Core.Models.Enums;

namespace CyleRia.FireTV.ViewModels.Common
{
    public abstract partial class ViewModelBase
    {
        #region Device login and registration

        /// <summary>
        /// Succeeds only if DataManager.Login returns a non-blank token and
        /// AccessManager.UpdateAccessState then reports a state other than Unknown; either failure
        /// is logged and gives false.
        /// </summary>
        private async Task<bool> LoginDevice()
        {
            var token = await DataManager.Login();
            if (!string.IsNullOrWhiteSpace(token))
            {
                var loginAccessState = await AccessManager.UpdateAccessState();
                if (loginAccessState != AccessStateEnum.Unknown)
                {
                    return true;
                }
                else
                {
                    LogHelper.Error(new Exception("Start Up Failure - Login Device Access Mode Invalid"), "Device ID=" + DeviceInfoHelper.DeviceId);
                }
            }
            else
            {
                LogHelper.Error(new Exception("Start Up Failure - Login Device Failed w No Token"), "Device ID=" + DeviceInfoHelper.DeviceId);
            }

            return false;
        }

        private async Task RegisterDevice()
        {
            var isDeviceRegistered = await DataManager.RegisterDevice();
            if (isDeviceRegistered)
            {
                // Set before the login attempt, so a registered device leaves the first-start path
                // even if that login fails.
                Settings.IsNewToYoga = false;

                bool ok = await LoginDevice();
                if (!ok)
                {
                    LogHelper.Error(new Exception("Start Up Failure - Device login failed right after registration"), "Device ID=" + DeviceInfoHelper.DeviceId);
                }
            }
        }

        #endregion
    }
}
