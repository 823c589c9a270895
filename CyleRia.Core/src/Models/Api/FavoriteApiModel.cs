/*
 * Favorite flag for one item, keyed as ParentID in JSON; IsFavorite is always serialized, so false
 * is still written when settings drop default values.
 */
using Newtonsoft.Json;

namespace CyleRia.Core.Models.Api
{
    public class FavoriteApiModel
    {
        [JsonProperty("ParentID")]
        public int ParentId { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Include)]
        public bool IsFavorite { get; set; }
    }
}
