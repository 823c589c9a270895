// Stands in for Realm .NET (Realms): an object store kept as one JSON file under the device's data folder.
// Objects read from it are the stored instances themselves, so changes made inside a write are saved when it ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using System.Threading;
using Xamarin.Essentials;

namespace Realms
{
    public class RealmObject
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PrimaryKeyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IgnoredAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }

    public class RealmConfiguration
    {
        public string DatabasePath { get; set; } = Path.Combine(FileSystem.AppDataDirectory, "default.realm");
        /// <summary>
        /// Ignored by this stub, so a schema change neither triggers a migration nor deletes the
        /// file, unlike Realm, which checks the stored schema version on open.
        /// </summary>
        public ulong SchemaVersion { get; set; }
        public bool ShouldDeleteIfMigrationNeeded { get; set; }
    }

    public class Realm : IDisposable
    {
        static readonly Dictionary<string, Store> Stores = new Dictionary<string, Store>();
        readonly Store _store;

        Realm(Store store) => _store = store;

        public static Realm GetInstance(RealmConfiguration config = null)
        {
            var path = (config ?? new RealmConfiguration()).DatabasePath;
            lock (Stores)
            {
                if (!Stores.TryGetValue(path, out var store))
                    Stores[path] = store = new Store(path);
                return new Realm(store);
            }
        }

        /// <summary>
        /// Returns a snapshot copied under the lock, so later adds and removals do not show in it,
        /// unlike Realm's live query results.
        /// </summary>
        public IQueryable<T> All<T>() where T : RealmObject
        {
            lock (_store)
                return _store.Table(typeof(T)).Cast<T>().ToList().AsQueryable();
        }

        public T Find<T>(long? primaryKey) where T : RealmObject => FindByKey<T>(primaryKey);

        public T Find<T>(string primaryKey) where T : RealmObject => FindByKey<T>(primaryKey);

        T FindByKey<T>(object key) where T : RealmObject
        {
            lock (_store)
                return (T)_store.Table(typeof(T)).FirstOrDefault(o => Store.SameKey(o, key));
        }

        public T Add<T>(T obj, bool update = false) where T : RealmObject
        {
            lock (_store)
            {
                _store.CheckWriting();
                var table = _store.Table(obj.GetType());
                if (table.Contains(obj))
                    return obj;
                var index = Store.KeyOf(obj.GetType()) == null ? -1 : table.FindIndex(o => Store.SameKey(o, Store.KeyOf(obj.GetType()).GetValue(obj)));
                // Realm throws RealmDuplicatePrimaryKeyValueException here; this stub throws
                // InvalidOperationException instead.
                if (index >= 0 && !update)
                    throw new InvalidOperationException($"An object of type {obj.GetType().Name} with this primary key already exists.");
                if (index >= 0)
                    table[index] = obj;
                else
                    table.Add(obj);
                return obj;
            }
        }

        public void Remove(RealmObject obj)
        {
            lock (_store)
            {
                _store.CheckWriting();
                _store.Table(obj.GetType()).Remove(obj);
            }
        }

        public void RemoveAll<T>() where T : RealmObject
        {
            lock (_store)
            {
                _store.CheckWriting();
                _store.Table(typeof(T)).Clear();
            }
        }

        public void Write(Action action)
        {
            using (var transaction = BeginWrite())
            {
                action();
                transaction.Commit();
            }
        }

        /// <summary>
        /// The store's monitor is reentrant and Depth counts levels, so a nested BeginWrite on one
        /// thread succeeds here, where Realm throws because a write transaction is already open.
        /// </summary>
        public Transaction BeginWrite()
        {
            Monitor.Enter(_store);
            _store.Depth++;
            return new Transaction(_store);
        }

        /// <summary>
        /// Does nothing here, while Realm's Dispose closes the instance and later calls on it
        /// throw.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class Transaction : IDisposable
    {
        readonly Store _store;
        bool _done;

        internal Transaction(Store store) => _store = store;

        public void Commit()
        {
            if (_done) return;
            _store.Save();
            End();
        }

        // Leaving without Commit drops the unsaved changes: the tables are read again from the file.
        public void Dispose()
        {
            if (_done) return;
            _store.Reload();
            End();
        }

        void End()
        {
            _done = true;
            _store.Depth--;
            Monitor.Exit(_store);
        }
    }

    sealed class Store
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    info =>
                    {
                        if (info.Kind != JsonTypeInfoKind.Object) return;
                        foreach (var p in info.Properties.Where(p => p.AttributeProvider?.IsDefined(typeof(IgnoredAttribute), true) == true).ToList())
                            info.Properties.Remove(p);
                    }
                }
            }
        };

        readonly string _path;
        readonly Dictionary<Type, List<RealmObject>> _tables = new Dictionary<Type, List<RealmObject>>();
        Dictionary<string, List<JsonElement>> _file;
        public int Depth;

        public Store(string path) => _path = path;

        Dictionary<string, List<JsonElement>> Rows => _file ??= File.Exists(_path)
            ? JsonSerializer.Deserialize<Dictionary<string, List<JsonElement>>>(File.ReadAllText(_path))
            : new Dictionary<string, List<JsonElement>>();

        public static PropertyInfo KeyOf(Type type) => type.GetProperties().FirstOrDefault(p => p.IsDefined(typeof(PrimaryKeyAttribute)));

        public static bool SameKey(RealmObject obj, object key) =>
            Convert.ToString(KeyOf(obj.GetType())?.GetValue(obj), CultureInfo.InvariantCulture) == Convert.ToString(key, CultureInfo.InvariantCulture);

        public void CheckWriting()
        {
            if (Depth == 0)
                throw new InvalidOperationException("Cannot modify managed objects outside of a write transaction.");
        }

        public List<RealmObject> Table(Type type)
        {
            if (_tables.TryGetValue(type, out var table))
                return table;
            table = Rows.TryGetValue(type.FullName, out var rows) ? rows.Select(r => (RealmObject)r.Deserialize(type, Options)).ToList() : new List<RealmObject>();
            return _tables[type] = table;
        }

        public void Save()
        {
            foreach (var table in _tables)
                Rows[table.Key.FullName] = table.Value.Select(o => JsonSerializer.SerializeToElement(o, table.Key, Options)).ToList();
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllText(_path + ".tmp", JsonSerializer.Serialize(Rows));
            File.Move(_path + ".tmp", _path, true);
        }

        public void Reload()
        {
            _tables.Clear();
            _file = null;
        }
    }
}
