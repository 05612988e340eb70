/*
 * Entity for one storage provider configuration. It holds the host, credentials, two key pairs,
 * the root folder, a provider token and byte-sized option values, with the users, folders and
 * documents that refer to it. Constant ids name the temporary, local and HTTP preference rows, and
 * Clone gives a shallow copy.
 */
using System;
using System.Collections.Generic;

namespace Galnoras.Data
{
    public class StoragePreferences : ICloneable
    {
        public StoragePreferences()
        {
            this.UserStoragePrefs = new HashSet<UserStoragePrefs>();
            this.Folders = new HashSet<Folder>();
            this.Documents = new HashSet<Document>();
        }

        public const decimal TempPreferencesId = 0;

        public const decimal LocalPreferencesId = 1;

        public const decimal HttpPreferencesId = 2;

        /// <summary>
        /// This works out to 0 + 1 = 1, the same value as LocalPreferencesId, so the default id and
        /// the local id are equal.
        /// </summary>
        public const decimal DefaultPreferencesId = TempPreferencesId + 1;
    
        public decimal Id { get; set; }
        public byte StorageProviderId { get; set; }
        public string ServiceHost { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string PublicKey { get; set; }
        public string PrivateKey { get; set; }
        public string RootFolder { get; set; }
        public Nullable<byte> Mode { get; set; }
        public byte[] ProviderToken { get; set; }
        public Nullable<byte> Type { get; set; }
        public Nullable<byte> SyncOptions { get; set; }
        public string AlternatePublicKey { get; set; }
        public string AlternatePrivateKey { get; set; }
        public Nullable<bool> Interoperable { get; set; }
    
        public virtual ICollection<UserStoragePrefs> UserStoragePrefs { get; set; }
        public virtual ICollection<Folder> Folders { get; set; }
        public virtual ICollection<Document> Documents { get; set; }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies field references, so the clone shares the same collections
            // and ProviderToken array with the original; adding to the clone's Folders also
            // changes the original's.
            return MemberwiseClone();
        }
    }
}
