/*
 * Trial lengths in days, defaulting to 5 initial and 15 after registration when the JSON omits
 * them.
 */
namespace CyleRia.Core.Models.Api
{
    public class TrialDaysApiModel
    {
        public double InitialTrialDays { get; set; } = 5.0;
        public double RegistrationTrialDays { get; set; } = 15.0;
    }
}
