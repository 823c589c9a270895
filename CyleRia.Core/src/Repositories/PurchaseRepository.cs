/*
 * Stores, finds and deletes user purchase records in the Realm database, looking them up by
 * primary key, by id, or by username plus transaction date.
 */
using System;
using System.Linq;
using CyleRia.Core.Contracts.Repositories;
using CyleRia.Core.Models.Database;

namespace CyleRia.Core.Repositories
{
    public class PurchaseRepository : RepositoryBase, IPurchaseRepository
    {
        public void DeletePurchase(UserPurchaseDbModel purchase)
        {
            // Looks the row up by primary key, so the argument need not be the stored object
            // itself. A missing row makes the call a silent no-op.
            UserPurchaseDbModel currentModel = DbInstanse.Find<UserPurchaseDbModel>(purchase.Id);

            if (currentModel == null)
            {
                return;
            }

            using (var trans = DbInstanse.BeginWrite())
            {
                DbInstanse.Remove(currentModel);
                // Without Commit, disposing the transaction rolls the removal back.
                trans.Commit();
            }
        }

        public UserPurchaseDbModel GetPurchaseByDate(string name, DateTimeOffset date)
        {
            // Loads every purchase into memory before filtering. SingleOrDefault throws if more
            // than one row has the same username and exact date.
            return DbInstanse.All<UserPurchaseDbModel>().ToList().SingleOrDefault(item => item.TransactionDateUtc == date && item.Username == name);
        }

        public UserPurchaseDbModel GetPurchaseById(string id)
        {
            return DbInstanse.All<UserPurchaseDbModel>().SingleOrDefault(item => item.Id == id);
        }

        public void SavePurchase(UserPurchaseDbModel purchase)
        {
            DbInstanse.Write(() =>
            {
                // Added without the update flag, so this call only inserts, unlike the upserts in
                // FilterRepository.
                DbInstanse.Add(purchase);
            });
        }
    }
}
