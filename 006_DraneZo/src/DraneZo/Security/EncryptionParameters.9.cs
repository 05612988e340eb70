using System;

namespace DraneZo.Security
{
    /// <summary>
    /// Read-only to callers; only internal setters fill it, and nothing is validated. Unset numbers
    /// read as 0 and unset strings and arrays as null.
    /// </summary>
    public class EncryptionParameters
    {
        private string _filter;
        private string _subFilter;
        private string _password;
        /// <summary>
        /// Permissions and PermissionsInt are stored separately; setting one never updates the
        /// other, so whoever fills this must keep both in step.
        /// </summary>
        private Permissions _permissions;
        private int _permissionsInt;
        /// <summary>
        /// Version and Revision are distinct values with separate setters; neither is derived from
        /// the other.
        /// </summary>
        private int _version;
        private int _length;
        /// <summary>
        /// Byte arrays are stored and returned as the same reference, so changing a returned
        /// UserKey, OwnerKey or Perms array changes this object's data.
        /// </summary>
        private byte[] _userKey;
        private byte[] _ownerKey;
        private int _revision;
        private byte[] _perms;

        /// <summary>
        /// Gets the filter name.
        /// </summary>
        public string Filter
        {
            get { return _filter; }
        }

        internal void SetFilter(string value)
        {
            this._filter = value;
        }

        /// <summary>
        /// Gets the filter sub-name.
        /// </summary>
        public string SubFilter
        {
            get { return _subFilter; }
        }

        internal void SetSubFilter(string value)
        {
            this._subFilter = value;
        }

        /// <summary>
        /// The password which can be used to decrypt the document.
        /// </summary>
        public string Password
        {
            get { return _password; }
        }

        internal void SetPassword(string value)
        {
            this._password = value;
        }

        /// <summary>
        /// The set of permissions specifying what manners of handling for the document are allowed.
        /// </summary>
        public Permissions Permissions
        {
            get { return _permissions; }
        }

        internal void SetPermissions(Permissions value)
        {
            this._permissions = value;
        }

        /// <summary>
        /// The set of permissions specifying what manners of handling for the document are allowed.
        /// </summary>
        public int PermissionsInt
        {
            get { return _permissionsInt; }
        }

        internal void SetPermissionsInt(int value)
        {
            this._permissionsInt = value;
        }

        /// <summary>
        /// Identifies version of an encryption algorithm.
        /// </summary>
        public int Version
        {
            get { return _version; }
        }

        internal void SetVersion(int value)
        {
            this._version = value;
        }

        /// <summary>
        /// Identifies the key length (size) used in attempt to encrypt the document. 
        /// </summary>
        public int KeyLength
        {
            get { return _length; }
        }

        internal void SetKeyLength(int value)
        {
            this._length = value;
        }

        /// <summary>
        /// The user password (if any) encryption key.
        /// </summary>
        public byte[] UserKey
        {
            get { return _userKey; }
        }

        internal void SetUserKey(byte[] value)
        {
            this._userKey = value;
        }

        /// <summary>
        /// The owner password (if any) encryption key. 
        /// </summary>
        public byte[] OwnerKey
        {
            get { return _ownerKey; }
        }

        internal void SetOwnerKey(byte[] value)
        {
            this._ownerKey = value;
        }

        /// <summary>
        /// The version of the encryption algorithm, it shouldn't be mistaken with [Version] property.
        /// </summary>
        public int Revision
        {
            get { return _revision; }
        }

        internal void SetRevision(int value)
        {
            this._revision = value;
        }

        /// <summary>
        /// Represents data from /Perms field of CF (Common Filter) dictionary.
        /// </summary>
        public byte[] Perms
        {
            get { return _perms; }
        }

        internal void SetPerms(byte[] value)
        {
            this._perms = value;
        }

    }
}
