/*
 * Home page row pairing a program category title and id with its programs.
 */
namespace CyleRia.Core.Models.Api
{
    public class ProgramCategoryHomepageApiModel
    {
        public string CategoryTitle { get; set; }
        public int CategoryId { get; set; }
        public ProgramCollectionApiModel ProgramList { get; set; }
    }
}
