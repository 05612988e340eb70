/*
 * Exposes encryption settings read-only to outside code: filter, subfilter, password, permissions
 * as both an enum and an int, version, key length, user and owner keys, revision and perms bytes.
 * Each value is assigned through an internal setter and stays null or 0 until set. The permissions
 * enum and the int are stored separately, and nothing here keeps them in step.
 */
namespace DraneZo.Security
{
    public class EncryptionParameters
    {
        private string filter;
        private string subFilter;
        private string password;
        private Permissions permissions;
        private int permissionsInt;
        private int version;
        private int keyLength;
        private byte[] userKey;
        private byte[] ownerKey;
        private int revision;
        private byte[] perms;

        public string Filter => filter;

        internal void SetFilter(string value) => filter = value;

        public string SubFilter => subFilter;

        internal void SetSubFilter(string value) => subFilter = value;

        public string Password => password;

        internal void SetPassword(string value) => password = value;

        public Permissions Permissions => permissions;

        internal void SetPermissions(Permissions value) => permissions = value;

        public int PermissionsInt => permissionsInt;

        internal void SetPermissionsInt(int value) => permissionsInt = value;

        public int Version => version;

        internal void SetVersion(int value) => version = value;

        public int KeyLength => keyLength;

        internal void SetKeyLength(int value) => keyLength = value;

        /// <summary>
        /// Array setters store the given reference and getters return the same array, so changes to
        /// its contents by any holder are seen through this object.
        /// </summary>
        public byte[] UserKey => userKey;

        internal void SetUserKey(byte[] value) => userKey = value;

        public byte[] OwnerKey => ownerKey;

        internal void SetOwnerKey(byte[] value) => ownerKey = value;

        public int Revision => revision;

        internal void SetRevision(int value) => revision = value;

        public byte[] Perms => perms;

        internal void SetPerms(byte[] value) => perms = value;
    }
}
