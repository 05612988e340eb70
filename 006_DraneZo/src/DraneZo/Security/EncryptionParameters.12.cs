/*
 * Carries a set of encryption settings. Each value has a public getter and an internal setter, so
 * code inside the assembly fills the object piece by piece and outside callers only read it. No
 * setter validates or converts its input, and nothing enforces which setters run or in what order,
 * so any value left unset keeps its default of null or zero.
 */
using DraneZo;

namespace DraneZo.Security
{
    public class EncryptionParameters
    {
        public string Filter { get; private set; }

        internal void SetFilter(string filter)
        {
            this.Filter = filter;
        }

        public string SubFilter { get; private set; }

        internal void SetSubFilter(string subFilter)
        {
            this.SubFilter = subFilter;
        }

        public string Password { get; private set; }

        internal void SetPassword(string password)
        {
            this.Password = password;
        }

        public Permissions Permissions { get; private set; }

        internal void SetPermissions(Permissions permissions)
        {
            this.Permissions = permissions;
        }

        /// <summary>
        /// Set independently of Permissions; nothing here keeps the two in step.
        /// </summary>
        public int PermissionsInt { get; private set; }

        internal void SetPermissionsInt(int permissionsInt)
        {
            this.PermissionsInt = permissionsInt;
        }

        public int Version { get; private set; }

        internal void SetVersion(int version)
        {
            this.Version = version;
        }

        public int KeyLength { get; private set; }

        internal void SetKeyLength(int keyLength)
        {
            this.KeyLength = keyLength;
        }

        /// <summary>
        /// The byte-array setters store the caller's array reference, so later changes to that
        /// array show through these properties.
        /// </summary>
        public byte[] UserKey { get; private set; }

        internal void SetUserKey(byte[] userKey)
        {
            this.UserKey = userKey;
        }

        public byte[] OwnerKey { get; private set; }

        internal void SetOwnerKey(byte[] ownerKey)
        {
            this.OwnerKey = ownerKey;
        }

        public int Revision { get; private set; }

        internal void SetRevision(int revision)
        {
            this.Revision = revision;
        }

        public byte[] Perms { get; private set; }

        internal void SetPerms(byte[] perms)
        {
            this.Perms = perms;
        }
    }
}
