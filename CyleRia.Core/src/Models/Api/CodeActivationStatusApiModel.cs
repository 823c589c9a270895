/*
 * Activation check result holding a Status string and a user ID, with constants for the three
 * known status texts.
 */
namespace CyleRia.Core.Models.Api
{
    public class CodeActivationStatusApiModel
    {
        public const string NotActivated = "Not Activated";
        public const string NotFound = "Not Found";
        public const string Completed = "Completed";

        public string Status { get; set; }
        public string UserID { get; set; }
    }
}
