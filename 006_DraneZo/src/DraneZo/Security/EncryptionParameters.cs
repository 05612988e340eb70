/*
 * Holds encryption values as a read-only public view. Each value has a public getter and an
 * internal setter, so only code in the same assembly can fill it. Nothing is set at construction,
 * so each value stays null or zero until its setter runs. The setters store values as given, with
 * no checks.
 */
namespace DraneZo.Security
{
    /// <include file='Doc/en/DraneZo.Security.EncryptionParameters.xml' path='Docs/members/class[@name="EncryptionParameters"]/*' />
    public class EncryptionParameters
    {
        private string filter;
        private string subFilter;
        private string password;
        /// <summary>
        /// The enum and the integer form of the permissions are separate fields; setting one leaves
        /// the other unchanged.
        /// </summary>
        private Permissions permissions;
        private int permissionsInt;
        private int version;
        private int keyLength;
        private byte[] userKey;
        private byte[] ownerKey;
        private int revision;
        private byte[] perms;

        /// <include file='Doc/en/DraneZo.Security.EncryptionParameters.xml' path='Docs/members/property[@name="P:DraneZo.Security.EncryptionParameters.Filter"]/*' />
        public string Filter => this.filter;

        /// <summary>
        /// Null is accepted and stored, and the getter then returns null.
        /// </summary>
        internal void SetFilter(string value) => this.filter = value;

        /// <include file='Doc/en/DraneZo.Security.EncryptionParameters.xml' path='Docs/members/property[@name="P:DraneZo.Security.EncryptionParameters.SubFilter"]/*' />
        public string SubFilter => this.subFilter;

        internal void SetSubFilter(string value) => this.subFilter = value;

        /// <include file='Doc/en/DraneZo.Security.EncryptionParameters.xml' path='Docs/members/property[@name="P:DraneZo.Security.EncryptionParameters.Password"]/*' />
        public string Password => this.password;

        internal void SetPassword(string value) => this.password = value;

        /// <include file='Doc/en/DraneZo.Security.EncryptionParameters.xml' path='Docs/members/property[@name="P:DraneZo.Security.EncryptionParameters.Permissions"]/*' />
        public Permissions Permissions => this.permissions;

        internal void SetPermissions(Permissions value) => this.permissions = value;

        /// <include file='Doc/en/DraneZo.Security.EncryptionParameters.xml' path='Docs/members/property[@name="P:DraneZo.Security.EncryptionParameters.PermissionsInt"]/*' />
        public int PermissionsInt => this.permissionsInt;

        internal void SetPermissionsInt(int value) => this.permissionsInt = value;

        /// <include file='Doc/en/DraneZo.Security.EncryptionParameters.xml' path='Docs/members/property[@name="P:DraneZo.Security.EncryptionParameters.Version"]/*' />
        public int Version => this.version;

        /// <summary>
        /// Any integer is stored; no range is enforced here.
        /// </summary>
        internal void SetVersion(int value) => this.version = value;

        public int KeyLength => this.keyLength;

        /// <summary>
        /// The length is stored as given; this class does not fix its unit.
        /// </summary>
        internal void SetKeyLength(int value) => this.keyLength = value;

        /// <include file='Doc/en/DraneZo.Security.EncryptionParameters.xml' path='Docs/members/property[@name="P:DraneZo.Security.EncryptionParameters.UserKey"]/*' />
        public byte[] UserKey => this.userKey;

        /// <summary>
        /// Keeps the caller's array itself, and UserKey returns that same array, so edits on either
        /// side change the stored key.
        /// </summary>
        internal void SetUserKey(byte[] value) => this.userKey = value;

        /// <include file='Doc/en/DraneZo.Security.EncryptionParameters.xml' path='Docs/members/property[@name="P:DraneZo.Security.EncryptionParameters.OwnerKey"]/*' />
        public byte[] OwnerKey => this.ownerKey;

        /// <summary>
        /// Shares the array the same way as SetUserKey: it is copied neither on the way in nor on
        /// the way out.
        /// </summary>
        internal void SetOwnerKey(byte[] value) => this.ownerKey = value;

        /// <include file='Doc/en/DraneZo.Security.EncryptionParameters.xml' path='Docs/members/property[@name="P:DraneZo.Security.EncryptionParameters.Revision"]/*' />
        public int Revision => this.revision;

        internal void SetRevision(int value) => this.revision = value;

        /// <include file='Doc/en/DraneZo.Security.EncryptionParameters.xml' path='Docs/members/property[@name="P:DraneZo.Security.EncryptionParameters.Perms"]/*' />
        public byte[] Perms => this.perms;

        /// <summary>
        /// Perms also shares the passed array, so a caller that changes it after this call changes
        /// what Perms returns.
        /// </summary>
        internal void SetPerms(byte[] value) => this.perms = value;
    }
}
