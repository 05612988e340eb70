using System;
using DraneZo;
namespace DraneZo.Security
{
    /// <summary>
    /// Represents the encryption parameters read from an encrypted PDF document.
    /// </summary>
    public class EncryptionParameters
    {
        /// <summary>
        /// Values here are written only through the internal setters while a document is read;
        /// public callers get a read-only view. Fields never set stay null or zero.
        /// </summary>
        private string _filter;
        /// <summary>
        /// The filter used for encryption.
        /// </summary>
        public string Filter { get { return _filter; } }
        internal void SetFilter(string value) { this._filter = value; }
        private string _subFilter;
        /// <summary>
        /// The sub-filter used for encryption.
        /// </summary>
        public string SubFilter { get { return _subFilter; } }
        internal void SetSubFilter(string value) { this._subFilter = value; }
        private string _password;
        /// <summary>
        /// The password used to encrypt the PDF.
        /// </summary>
        public string Password { get { return _password; } }
        internal void SetPassword(string value) { this._password = value; }
        private Permissions _permissions;
        /// <summary>
        /// The permissions of PDF document.
        /// </summary>
        public Permissions Permissions { get { return _permissions; } }
        internal void SetPermissions(Permissions value) { this._permissions = value; }
        private int _permissionsInt;
        /// <summary>
        /// The 32-bit int that encodes the permissions of PDF document.
        /// </summary>
        public int PermissionsInt { get { return _permissionsInt; } }
        /// <summary>
        /// Raw signed 32-bit form kept next to Permissions. When the highest bit is set, the value
        /// reads as negative.
        /// </summary>
        internal void SetPermissionsInt(int value) { this._permissionsInt = value; }
        private int _version;
        /// <summary>
        /// The encryption version number returned from the encryption dictionary.
        /// </summary>
        public int Version { get { return _version; } }
        internal void SetVersion(int value) { this._version = value; }
        private int _length;
        /// <summary>
        /// The size of the encryption key, in bits.
        /// </summary>
        public int KeyLength { get { return _length; } }
        /// <summary>
        /// Kept in bits exactly as the reader passes it; no conversion from bytes happens here.
        /// </summary>
        internal void SetKeyLength(int value) { this._length = value; }
        private byte[] _userKey;
        /// <summary>
        /// Computed user key for the PDF document.
        /// </summary>
        public byte[] UserKey { get { return _userKey; } }
        /// <summary>
        /// The byte-array properties return the stored array itself, so changes a caller makes show
        /// up in later reads.
        /// </summary>
        internal void SetUserKey(byte[] value) { this._userKey = value; }
        private byte[] _ownerKey;
        /// <summary>
        /// Computed owner key for the PDF document.
        /// </summary>
        public byte[] OwnerKey { get { return _ownerKey; } }
        internal void SetOwnerKey(byte[] value) { this._ownerKey = value; }
        private int _revision;
        /// <summary>
        /// The revision of PDF document.
        /// </summary>
        public int Revision { get { return _revision; } }
        internal void SetRevision(int value) { this._revision = value; }
        private byte[] _perms;
        /// <summary>
        /// PDF o12.7.4.3.
        /// </summary>
        public byte[] Perms { get { return _perms; } }
        internal void SetPerms(byte[] value) { this._perms = value; }
    }
}
