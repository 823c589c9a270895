/*
 * Navigation helpers. Reload sends a bundle holding the reload key and value that the custom
 * presenter checks. A static event lets menu code route navigation to whichever handler
 * subscribed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace CyleRia.FireTV.Helpers
{
    public static class NavigationExtension
    {
        public delegate Task<bool> MenuNavigation(Type viewModelType);

        public static event MenuNavigation NavigatedFromMenu;

        public static Task<bool> Reload<T>(this IMvxNavigationService navigationService)
            where T : IMvxViewModel
        {
            MvxBundle reloadBundle = new MvxBundle(new Dictionary<string, string>()
            {
                {FireTVConstants.Reload.Item1, FireTVConstants.Reload.Item2 }
            });
            return navigationService.Navigate<T>(reloadBundle);
        }

        public static Task<bool> NavigateFromMenuAsync<T>(this IMvxNavigationService navigationService)
            where T : IMvxViewModel
        {
            // Returns false when nobody has subscribed. With several subscribers all of them run,
            // but only the last handler's task is returned.
            if (NavigatedFromMenu == null)
            {
                return Task.FromResult(false);
            }

            return NavigatedFromMenu?.Invoke(typeof(T));
        }

        /// <summary>
        /// Unsubscribes every handler one by one; because the event is static, handlers stay
        /// referenced until this runs.
        /// </summary>
        public static void ClearNavigation()
        {
            if (NavigatedFromMenu != null)
            {
                foreach (MenuNavigation action in NavigatedFromMenu.GetInvocationList())
                {
                    NavigatedFromMenu -= action;
                }
            }
        }
    }
}
