/*
 * Pairs a sort type value with the name shown for it.
 */
namespace CyleRia.Core.Models.Api
{
    public class SortOptionApiModel
    {
        public string SortType { get; set; }
        public string SortName { get; set; }
    }
}
