/*
 * Exposes an access state and a day count, plus an asynchronous call yielding an AccessStateEnum.
 */
using System.Threading.Tasks;
using CyleRia.Core.Models.Enums;

namespace CyleRia.Core.Contracts.Managers
{
    public interface IAccessManager
    {
        AccessStateEnum AccessState { get; }

        int DaysRemaining { get; }

        Task<AccessStateEnum> UpdateAccessState();
    }
}
