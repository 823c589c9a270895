/*
 * One selectable filter option with a string ID, display name, description and image link.
 */
namespace CyleRia.Core.Models.Api
{
    public class FilterItemApiModel
    {
        public string ID { get; set; }
        public string FilterItemName { get; set; }
        public string Description { get; set; }
        public string ImageUrl { get; set; }
    }
}
