/*
 * Observable trial-access state for binding. The access state, the days remaining and the
 * trial-day data each raise PropertyChanged through SetProperty, and only when the new value
 * differs from the stored one.
 */
using MvvmHelpers;
using CyleRia.Core.Models.Api;
using CyleRia.Core.Models.Enums;

namespace CyleRia.FireTV.Models
{
    public class AccessMode : ObservableObject
    {
        private AccessStateEnum _accessState;
        public AccessStateEnum AccessState
        {
            get => _accessState;
            set
            {
                SetProperty(ref _accessState, value);
            }
        }
        private double _daysRemaining;
        public double DaysRemaining
        {
            get => _daysRemaining;
            set
            {
                SetProperty(ref _daysRemaining, value);
            }
        }
        /// <summary>
        /// Starts as an empty instance, so bindings read a non-null object before any data is
        /// assigned.
        /// </summary>
        private TrialDaysApiModel _trialDays = new TrialDaysApiModel();

        public TrialDaysApiModel TrialDays
        {
            get => _trialDays;
            set
            {
                SetProperty(ref _trialDays, value);
            }
        }
    }
}
