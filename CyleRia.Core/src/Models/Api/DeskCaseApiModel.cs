/*
 * Carries only the integer Id of a support case.
 */
namespace CyleRia.Core.Models.Api
{
    public class DeskCaseApiModel
    {
        public int Id { get; set; }
    }
}
