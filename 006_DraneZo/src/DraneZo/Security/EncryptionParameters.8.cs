namespace DraneZo.Security
{
    /// <summary>
    /// Provides information of encryption parameters of a PDF file.
    /// </summary>
    public class EncryptionParameters
    {
        /// <summary>
        /// Every value starts as null or 0 and changes only through the internal setters. Public
        /// users can only read it.
        /// </summary>
        string _filter;
        string _subFilter;
        /// <summary>
        /// The password is held as a plain string for as long as this object lives.
        /// </summary>
        string _password;
        Permissions _permissions;
        /// <summary>
        /// This is set apart from _permissions, and nothing here keeps the two in step.
        /// </summary>
        int _permissionsInt;
        int _version;
        int _keyLength;
        byte[] _userKey;
        byte[] _ownerKey;
        int _revision;
        byte[] _perms;

        /// <summary>
        /// Gets the filter specifies the security handler. 
        /// Encryption filter specified in the <see cref="Document"/>'s trailer encryption dictionary.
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
        /// Gets the value to ensure proper decryption of the document. Determines the syntax of security handler algorithms. 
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
        /// Gets encryption password.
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
        /// Gets permissions for the document.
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
        /// Gets permissions for the document, accoring to permissions table.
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
        /// Version.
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
        /// Length of key used to encrypt document.
        /// </summary>
        public int KeyLength
        {
            get { return _keyLength; }
        }

        internal void SetKeyLength(int value)
        {
            this._keyLength = value;
        }

        /// <summary>
        /// User key.
        /// </summary>
        public byte[] UserKey
        {
            get { return _userKey; }
        }

        /// <summary>
        /// Byte arrays are stored and returned by reference. Changing the array from UserKey,
        /// OwnerKey or Perms changes this object's data.
        /// </summary>
        internal void SetUserKey(byte[] value)
        {
            this._userKey = value;
        }

        /// <summary>
        /// Owner key.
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
        /// Revision.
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
        /// Perms key.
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
