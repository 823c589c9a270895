/*
 * Realm-stored record of one store purchase, tying a user name and product id to the store's
 * purchase token and the UTC transaction time.
 */
using System;
using Newtonsoft.Json;
using Realms;

namespace CyleRia.Core.Models.Database
{
    public class UserPurchaseDbModel : RealmObject
    {
        /// <summary>
        /// Id is the Realm primary key, so adding a second object with an existing Id fails unless
        /// it is written as an update.
        /// </summary>
        [PrimaryKey]
        [Preserve]
        public string Id { get; set; }

        [Preserve]
        public string Username { get; set; }

        [Preserve]
        public string ProductId { get; set; }

        [Preserve]
        public string PurchaseToken { get; set; }

        [Preserve]
        public DateTimeOffset TransactionDateUtc { get; set; }
    }
}
