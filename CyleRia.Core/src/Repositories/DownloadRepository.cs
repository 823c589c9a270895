/*
 * Saves downloaded files and class records in Realm, and reads them back. Every use of DbInstance
 * opens a Realm with the shared configuration, and all changes run inside Write transactions.
 * Files are matched by Url, and classes by Id or DownloadUrl. Class categories are stored as
 * separate objects and are reattached to each class by ClassId whenever a class is read.
 */
using Realms;
using System.Collections.Generic;
using System.Linq;
using CyleRia.Core.Contracts.Repositories;
using CyleRia.Core.Helpers;
using CyleRia.Core.Models.Database;
using CyleRia.Core.Models.Enums;

namespace CyleRia.Core.Repositories
{
    public class DownloadRepository : RepositoryBase, IDownloadRepository
    {
        public void AddOrUpdateFile(FileDbModel file)
        {
            // Save to DB
            DbInstanse.Write(() =>
            {
                // With update set to true, an existing stored object with the same primary key is
                // overwritten instead of added again.
                DbInstanse.Add(file, update: true);
            });

        }

        public void RemoveFile(FileDbModel file)
        {
            LogHelper.Debug("Started");

            // Remove needs the stored copy, so it is looked up by Url. When there is no match
            // nothing is removed, and only the first match is taken.
            var realmObj = DbInstanse.All<FileDbModel>().Where(f => f.Url == file.Url).FirstOrDefault();
            if (realmObj != null)
            {
                DbInstanse.Write(() =>
                {
                    DbInstanse.Remove(realmObj);
                });
            }

            LogHelper.Debug("Finished");
        }

        public List<FileDbModel> GetFiles()
        {
            LogHelper.Debug();

            return DbInstanse.All<FileDbModel>().ToList();
        }

        public FileDbModel GetFile(string url)
        {
            LogHelper.Debug();

            return DbInstanse.All<FileDbModel>().Where(f => f.Url == url).FirstOrDefault();
        }

        public void SaveClassModel(ClassDbModel classModel)
        {
            LogHelper.Debug("Started");

            // Save to DB
            DbInstanse.Write(() =>
            {
                // need to generate unique ID since we use two fields a PK
                foreach (var c in classModel.ClassCatetories)
                {
                    // This builds the category key from the class id and the name. For example,
                    // ClassId 12 and Name "Yoga" give "12_Yoga".
                    c.UniqueId = $"{c.ClassId}_{c.Name}";
                    DbInstanse.Add(c, update: true);
                }
                // The class is stored after its categories have received their keys.
                DbInstanse.Add(classModel, update: true);
            });

            LogHelper.Debug("Finished");
        }

        public void UpdateDownloadState(string url, DownloadStateEnum state)
        {
            LogHelper.Debug("Started");

            // ToList loads every class with this DownloadUrl, but only the first one is updated.
            var classModel =
                DbInstanse.All<ClassDbModel>()
                .Where(c => c.DownloadUrl == url)
                .ToList()
                .FirstOrDefault();

            if (classModel != null)
            {
                DbInstanse.Write(() =>
                {
                    // Stored objects can only be changed inside a Write transaction, so the state
                    // is set here rather than before Write.
                    classModel.DownloadState = (int)state;
                    DbInstanse.Add(classModel, update: true);
                });
            }

            LogHelper.Debug("Finished");
        }

        public void RemoveClassModel(int id)
        {
            LogHelper.Debug("Started");
            // Find looks up the record by primary key and returns null when there is none, so a
            // missing id does nothing.
            var classModel = DbInstanse.Find<ClassDbModel>(id);
            if (classModel != null)
            {
                DbInstanse.Write(() =>
                {
                    DbInstanse.Remove(classModel);
                });
            }
            LogHelper.Debug("Finished");
        }

        public List<ClassDbModel> GetDownloadedClasses()
        {
            LogHelper.Debug("Started");

            var downloadedClasses = DbInstanse.All<ClassDbModel>().ToList();
            // Each class gets the categories whose ClassId equals its Id, read from their own
            // table.
            foreach (var classModel in downloadedClasses)
            {
                // need to do this otherwise we get a
                // System.MissingMethodException: Method not found: 'System.Collections.Generic.List`1<CyleRia.Core.Models.Database.ClassRealmObject> Realms.DynamicObjectHelpers.ListObject(Realms.Realm, System.String)'.
                // https://github.com/realm/realm-dotnet/issues/1195

                classModel.ClassCatetories = DbInstanse.All<ClassCategoryDbModel>().Where(c => c.ClassId == classModel.Id).ToList();
            }

            LogHelper.Debug("Finished");

            return downloadedClasses;
        }

        public ClassDbModel GetClassModel(int id)
        {
            LogHelper.Debug("Started");

            var classModel = DbInstanse.Find<ClassDbModel>(id);
            if (classModel != null)
            {
                // need to do this otherwise we get a
                // System.MissingMethodException: Method not found: 'System.Collections.Generic.List`1<CyleRia.Core.Models.Database.ClassRealmObject> Realms.DynamicObjectHelpers.ListObject(Realms.Realm, System.String)'.
                // https://github.com/realm/realm-dotnet/issues/1195

                classModel.ClassCatetories = DbInstanse.All<ClassCategoryDbModel>().Where(c => c.ClassId == classModel.Id).ToList();
            }
            LogHelper.Debug("Finished");

            return classModel;
        }

        public void RemoveAll()
        {
            LogHelper.Debug("Started");
            DbInstanse.Write(() =>
            {
                // Both types are cleared in one transaction, and only these two types are removed.
                DbInstanse.RemoveAll<FileDbModel>();
                DbInstanse.RemoveAll<ClassDbModel>();
            });
            LogHelper.Debug("Finished");
        }
    }
}
