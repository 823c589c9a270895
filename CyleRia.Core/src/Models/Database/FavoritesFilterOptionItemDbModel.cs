/*
 * Realm-persisted record of one favorites filter option, holding a type code, category, name,
 * description and whether it is selected.
 */
using System;
using Realms;

namespace CyleRia.Core.Models.Database
{
    [Preserve(AllMembers = true)]
    public class FavoritesFilterOptionItemDbModel : RealmObject
    {
        /// <summary>
        /// Realm primary key, so two stored objects can't share an Id.
        /// </summary>
        [PrimaryKey]
        [Preserve]
        public string Id { get; set; }

        [Preserve]
        public int Type { get; set; }

        [Preserve]
        public string Category { get; set; }

        [Preserve]
        public string FilterItemName { get; set; }

        [Preserve]
        public string Description { get; set; }

        [Preserve]
        public bool IsSelected { get; set; }
    }
}
