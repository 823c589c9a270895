/*
 * A program category with name, description and image; ToString prints every field on one line for
 * logging.
 */
namespace CyleRia.Core.Models.Api
{
    public class ProgramCategoryApiModel
    {
        public int Id { get; set; }
        public string CategoryName { get; set; }
        public string Description { get; set; }
        public string ImageUrl { get; set; }

        public override string ToString()
        {
            return $"Id: {Id}, CategoryName: {CategoryName}, " +
                $"Description: {Description}, ImageUrl: {ImageUrl}";
        }
    }
}
