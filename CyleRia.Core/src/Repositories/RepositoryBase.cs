/*
 * Gives repositories a Realm opened from one shared configuration at schema version 2.
 */
using Realms;

namespace CyleRia.Core.Repositories
{
    public class RepositoryBase
    {
        private readonly RealmConfiguration _config;

        public RepositoryBase()
        {
            _config = new RealmConfiguration
            {
                ShouldDeleteIfMigrationNeeded = false,
                SchemaVersion = 2
            };
        }

        /// <summary>
        /// Each access calls GetInstance again with the same configuration.
        /// </summary>
        protected Realm DbInstanse => Realm.GetInstance(_config);
    }
}
