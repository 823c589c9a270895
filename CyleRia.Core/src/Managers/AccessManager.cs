/*
 * Keeps the user's access state and whole trial days stored through Settings, so other code reads
 * them without a server call; UpdateAccessState refreshes both from the access mode that
 * IDataManager returns.
 */
using System;
using System.Threading.Tasks;
using CyleRia.Core.Contracts.Managers;
using CyleRia.Core.Helpers;
using CyleRia.Core.Models.Enums;

namespace CyleRia.Core.Managers
{
    public class AccessManager : IAccessManager
    {
        private DateTime _registrationDate = DateTime.UtcNow.AddDays(-7);
        private readonly IDataManager _dataManager;

        public AccessStateEnum AccessState
        {
            get => Settings.AccessState;
            private set => Settings.AccessState = value;
        }

        public int DaysRemaining
        {
            get => Settings.DaysRemaining;
            private set => Settings.DaysRemaining = value;
        }

        public AccessManager(IDataManager dataManager)
        {
            _dataManager = dataManager;
        }

        public async Task<AccessStateEnum> UpdateAccessState()
        {
            var (accessState, trialDaysRemaining) = await _dataManager.GetAccessMode();

            // A NoConnection result leaves both stored values untouched, so the last known state
            // is returned while offline.
            if (accessState != AccessStateEnum.NoConnection)
            {
                AccessState = accessState;
                // Rounds up, e.g. 2.1 days left becomes 3 while 0.0 stays 0.
                DaysRemaining = (int)Math.Ceiling(trialDaysRemaining);
            }

            return AccessState;
        }
    }
}
