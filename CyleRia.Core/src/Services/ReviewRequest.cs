/*
 * Decides whether to ask the user for a store review, using counters and timestamps kept in
 * Settings. A true result tells the caller to show its own prompt. On iOS 10.3 or later, eligible
 * calls alternate between the system review dialog, which returns false, and a true result.
 */
using System;
using Xamarin.Essentials;
using CyleRia.Core.Contracts.Services;
using CyleRia.Core.Helpers;
using Plugin.DeviceInfo;
using Plugin.StoreReview;

namespace CyleRia.Core.Services
{
    public class ReviewRequest : IReviewRequest
    {
        public bool CheckAndFireReviewRequest(bool is5Star)
        {
            // User has alredy selected review, not wish to remember last context
            if (Settings.UserHasSelectedReview)
            {
                return false;
            }

            // With no stored time, the first call records the current time, so the 5-day wait for
            // the first request counts from that call.
            if (Settings.LastTimeRequestedReview == DateTime.MinValue)
            {
                Settings.LastTimeRequestedReview = DateTime.UtcNow;
            }

            // User has selected requet for review 5 times, 
            if (Settings.RequestedReviewNumber >= 5)
            {
                return false;
            }

            // A 5-star result skips the count and time checks below but still counts toward the
            // limit of 5.
            if (!is5Star)
            {
                // First requested review
                if (Settings.RequestedReviewNumber == 0)
                {
                    // The first request needs at least 10 played classes and 5 days since the
                    // stored time.
                    if (Settings.NumPlayedClasses < 10)
                    {
                        return false;
                    }

                    if ((DateTime.UtcNow - Settings.LastTimeRequestedReview).TotalDays < 5)
                    {
                        return false;
                    }
                }
                else
                {
                    var lastTimeRequestedReview = Settings.LastTimeRequestedReview;

                    // The wait grows with the count: 14 days, then 1, 2 and 4 months after the
                    // last request. For example, with a count of 2 and the last request 20 days
                    // ago, about 10 more days must pass.
                    switch (Settings.RequestedReviewNumber)
                    {
                        case 1:
                            lastTimeRequestedReview = lastTimeRequestedReview.AddDays(14);
                            break;
                        case 2:
                            lastTimeRequestedReview = lastTimeRequestedReview.AddMonths(1);
                            break;
                        case 3:
                            lastTimeRequestedReview = lastTimeRequestedReview.AddMonths(2);
                            break;
                        case 4:
                            lastTimeRequestedReview = lastTimeRequestedReview.AddMonths(4);
                            break;
                    }

                    if ((DateTime.UtcNow - lastTimeRequestedReview).TotalDays < 0)
                    {
                        return false;
                    }
                }
            }

            // The count is raised before the platform branch, so a system dialog also uses up a
            // request.
            Settings.RequestedReviewNumber += 1;
            Settings.LastTimeRequestedReview = DateTime.UtcNow;

            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                if ((CrossDeviceInfo.Current.VersionNumber.Major == 10 && CrossDeviceInfo.Current.VersionNumber.Minor >= 3) || CrossDeviceInfo.Current.VersionNumber.Major > 10)
                {
                    // Type 0 shows the system dialog and switches the type to 1; type 1 switches
                    // it back to 0 and falls through to return true.
                    if (Settings.LastRequestedReviewType == 0)
                    {
                        Settings.LastRequestedReviewType = 1;
                        CrossStoreReview.Current.RequestReview();

                        return false;
                    }
                    else
                    {
                        Settings.LastRequestedReviewType = 0;
                    }
                }
            }

            return true;
        }
    }
}
