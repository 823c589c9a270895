/*
 * Stores user purchase records, fetched by string id or by a name plus DateTimeOffset, with save
 * and delete.
 */
using System;
using CyleRia.Core.Models.Database;

namespace CyleRia.Core.Contracts.Repositories
{
    public interface IPurchaseRepository
    {
        UserPurchaseDbModel GetPurchaseById(string id);

        void SavePurchase(UserPurchaseDbModel purchase);

        void DeletePurchase(UserPurchaseDbModel purchase);

        UserPurchaseDbModel GetPurchaseByDate(string name, DateTimeOffset date);
    }
}
