/*
 * Extends the MvvmCross Android presenter so a fragment request can force its host activity to
 * restart, which is how screens reload. A request marks a reload with a presentation value.
 * ShowFragment then shows the host activity instead of swapping in the fragment.
 * CreateIntentForRequest turns a marked intent into a fresh single-top task, clears the fragment
 * back stack and finishes the current activities. Unmarked requests behave as in the base
 * presenter, except that a missing activity host defaults to the current activity.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Android.Content;
using AndroidX.Fragment.App;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.IoC;
using MvvmCross.Logging;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;

namespace CyleRia.FireTV.Helpers
{
    public class CustomAndroidViewPresenter : MvxAndroidViewPresenter
    {
        protected readonly IMvxLog MvxLog;

        public CustomAndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies)
            : base(androidViewAssemblies)
        {
            MvxLog = MvxSingleton<IMvxIoCProvider>.Instance.Resolve<IMvxLog>();
        }

        protected override Task<bool> ShowFragment(Type view,
              MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            if (attribute.FragmentHostViewType != null)
            {
                ShowNestedFragment(view, attribute, request);
                return Task.FromResult(true);
            }

            // Defaulting the host to the current activity's view model type makes the comparison
            // below equal, so a fragment with no host normally goes into the current activity.
            if (attribute.ActivityHostViewModelType == null)
            {
                attribute.ActivityHostViewModelType = GetCurrentActivityViewModelType();
            }

            var currentHostActivityViewModelType = GetCurrentActivityViewModelType();
            // A reload holds only when the key is present and its value equals the reload value;
            // any other value is handled as a normal request.
            var isReload = false;
            if (request.PresentationValues != null &&
                 request.PresentationValues.ContainsKey(FireTVConstants.Reload.Item1) &&
                 request.PresentationValues[FireTVConstants.Reload.Item1] == FireTVConstants.Reload.Item2)
            {
                isReload = true;
            }
            if (attribute.ActivityHostViewModelType != currentHostActivityViewModelType || isReload)
            {
                if (!isReload)
                {
                    MvxLog.Trace("Activity host with ViewModelType {0} is not CurrentTopActivity. " +
                              "Showing Activity before showing Fragment for {1}",
                              attribute.ActivityHostViewModelType, attribute.ViewModelType);
                }
                else
                {
                    MvxLog.Trace("Reloading. Showing ActivityHost with ViewModelType {0} as SingleTop before showing Fragment for {1}",
                              attribute.ActivityHostViewModelType, attribute.ViewModelType);
                }

                // The request is kept as pending so the fragment can be shown once the host
                // activity appears.
                PendingRequest = request;
                ShowHostActivity(attribute);
            }
            else
            {
                // Fails early with a clear message when the current layout has no container with
                // FragmentContentId.
                if (CurrentActivity.FindViewById(attribute.FragmentContentId) == null)
                    throw new NullReferenceException("FrameLayout to show Fragment not found");

                PerformShowFragmentTransaction(
                    ((FragmentActivity)CurrentActivity).SupportFragmentManager, attribute, request);
            }

            return Task.FromResult(true);
        }

        protected override Intent CreateIntentForRequest(MvxViewModelRequest request)
        {
            var intent = base.CreateIntentForRequest(request);
            // SetFlags replaces every flag the base intent set with NewTask and SingleTop.
            // Removing the key means this request no longer reads as a reload if it is presented
            // again. The back stack is then popped inclusively to empty it before the current
            // task's activities finish.
            if (request.PresentationValues != null &&
                 request.PresentationValues.ContainsKey(FireTVConstants.Reload.Item1) &&
                 request.PresentationValues[FireTVConstants.Reload.Item1] == FireTVConstants.Reload.Item2)
            {
                //if the intent is for the same activity as the one the user is currently in, and we want to reload from the activity we are in.
                intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.SingleTop);
                request.PresentationValues.Remove(FireTVConstants.Reload.Item1);
                CurrentFragmentManager.PopBackStackImmediate(null, FragmentManager.PopBackStackInclusive);
                CurrentActivity.FinishAffinity();
                CurrentActivity.Finish();
            }
            return intent;
        }
    }
}
