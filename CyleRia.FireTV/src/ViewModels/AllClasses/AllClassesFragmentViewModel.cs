/*
 * Wraps the inherited initialization in a loading indicator: IsLoading goes up before
 * base.Initialize runs and comes down afterwards. Exceptions are logged, not rethrown, so a failed
 * load still clears the indicator.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using CyleRia.Core.Helpers;

namespace CyleRia.FireTV.ViewModels.AllClasses
{
    public class AllClassesFragmentViewModel : BaseClassesFragmentViewModel
    {
        public AllClassesFragmentViewModel(IMvxNavigationService navigationService) : base(navigationService)
        {
        }

        public override async Task Initialize()
        {
            try
            {
                IsLoading = true;
                await base.Initialize();

                // The success flag is set only when the inherited initialization reported no
                // errors and nothing was thrown.
                if (!_hadErrorsInInit)
                {
                    _initializedWithoutErrors = true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            finally
            {
                // This 300 ms pause runs on every path, including after a logged exception, before
                // IsLoading drops.
                await Task.Delay(300);
                IsLoading = false;
            }
        }
    }
}
