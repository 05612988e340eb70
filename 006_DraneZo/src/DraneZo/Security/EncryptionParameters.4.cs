using System;

namespace DraneZo.Security
{   
    /// <summary>
    /// Provides access to encryptions parameters. 
    /// </summary>
    public class EncryptionParameters 
    {
        /// <summary>
        /// Public callers can only read these values. They are filled through the internal setters,
        /// and any value never set stays null or 0.
        /// </summary>
        private string filter;
        private string subFilter;
        private string password;
        /// <summary>
        /// Permissions and PermissionsInt are stored independently. Setting one does not update the
        /// other, so both setters must be called to keep them consistent.
        /// </summary>
        private Permissions permissions;
        private Int32 permissionsValue;
        private int version;
        private int keyLength;
        private byte[] userKey;
        private byte[] ownerKey;
        private int revision;
        private byte[] perms;

        /// <summary>
        /// Gets the Filter value
        /// </summary>
        public string Filter
        {
            get{ return this.filter;} 
        }

        internal void SetFilter(string value)
        {
            this.filter = value; 
        }

        /// <summary>
        /// Gets the SubFilter value
        /// </summary>
        public string SubFilter
        {
            get{ return this.subFilter;} 
        }

        internal void SetSubFilter(string value)
        {
            this.subFilter = value; 
        }
                
        /// <summary>
        /// Gets the Password value set while encryption. 
        /// Only if password encryption is used.
        /// </summary>
        public string Password
        {
            get{ return this.password;} 
        }

        /// <summary>
        /// Set only when password encryption is used. Otherwise Password is left unset.
        /// </summary>
        internal void SetPassword(string value)
        {
            this.password = value; 
        }

        /// <summary>
        /// Gets the Permissions enum value
        /// </summary>
        public Permissions Permissions
        {
            get{ return this.permissions;} 
        }

        internal void SetPermissions(Permissions value)
        {
            this.permissions = value; 
        }

        /// <summary>
        /// Gets the permissions value
        /// </summary>
        public Int32 PermissionsInt
        {
            get{ return this.permissionsValue;} 
        }

        internal void SetPermissionsInt(Int32 value)
        {
            this.permissionsValue = value; 
        }

        /// <summary>
        /// Gets the version of security algorithms.
        /// </summary>
        public int Version
        {
            get{ return this.version;} 
        }

        internal void SetVersion(int value)
        {
            this.version = value; 
        }

        /// <summary>
        /// Gets a value indicating the key length
        /// </summary>
        public int KeyLength
        {
            get{ return this.keyLength;} 
        }

        internal void SetKeyLength(int value)
        {
            this.keyLength = value; 
        }

        ///<summary>
        /// Gets the U key generated after encryption.
        /// </summary>
        public byte[] UserKey
        {
            get{ return this.userKey;} 
        }

        /// <summary>
        /// The array is stored by reference, and UserKey returns that same array. This applies to
        /// OwnerKey and Perms as well, so a caller changing the returned bytes changes the stored
        /// key.
        /// </summary>
        internal void SetUserKey(byte[] value)
        {
            this.userKey = value; 
        }

        ///<summary>
        /// Gets the O key generated after encryption.
        /// </summary>
        public byte[] OwnerKey
        {
            get{ return this.ownerKey;} 
        }

        internal void SetOwnerKey(byte[] value)
        {
            this.ownerKey = value; 
        }

        /// <summary>
        /// Gets the revision of security algorithms.
        /// </summary>
        public int Revision
        {
            get{ return this.revision;} 
        }

        internal void SetRevision(int value)
        {
            this.revision = value; 
        }

        /// <summary>
        /// Gets the Perms key generated after encryption.
        /// </summary>
        public byte[] Perms
        {
            get{ return this.perms;} 
        }

        internal void SetPerms(byte[] value)
        {
            this.perms = value; 
        }
    }
}
