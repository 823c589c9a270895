/*
 * Server reply giving the access mode text and the trial days left, which may be fractional.
 */
namespace CyleRia.Core.Models.Api
{
    public class AccessInfoApiModel
    {
        public string AccessMode { get; set; }
        public double TrialDaysRemaining { get; set; }
    }
}
