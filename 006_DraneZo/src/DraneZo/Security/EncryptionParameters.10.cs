/*
 * Holds the encryption settings read from a PDF, with a public getter and an internal setter for
 * each value, so only code in the same assembly can fill them in. Nothing is set at construction,
 * so the strings and arrays read as null and the numbers as zero until the matching setter runs.
 * The setters do no checking and keep whatever value they receive, and a later call replaces an
 * earlier one.
 */
namespace DraneZo.Security
{
    /// <summary>
    /// Provides access to PDF  encryption parameters.
    /// </summary>
    public class EncryptionParameters
    {
        private string m_filter;

        private string m_subFilter;

        private string m_password;

        private Permissions m_permissions;

        /// <summary>
        /// Stored apart from m_permissions, and nothing in this class keeps the two values
        /// consistent with each other.
        /// </summary>
        private int m_permInt;

        private int m_version;

        private int m_keyLength;

        /// <summary>
        /// The byte-array getters return the same array instance the setter stored, so a caller who
        /// changes its contents changes what this object holds.
        /// </summary>
        private byte[] m_userKey;

        private byte[] m_ownerKey;

        private int m_revision;

        /// <summary>
        /// Like the key arrays, this stays null unless SetPerms is called.
        /// </summary>
        private byte[] m_perms;

        /// <summary>
        /// Get filter of PDF
        /// </summary>
        public string Filter
        {
            get
            {
                return m_filter;
            }
        }

        internal void SetFilter(string value)
        {
            m_filter = value;
        }

        /// <summary>
        /// Get sub filter of PDF
        /// </summary>
        public string SubFilter
        {
            get
            {
                return m_subFilter;
            }
        }

        internal void SetSubFilter(string value)
        {
            m_subFilter = value;
        }

        /// <summary>
        /// Gets password of PDF
        /// </summary>
        public string Password
        {
            get
            {
                return m_password;
            }
        }

        internal void SetPassword(string value)
        {
            m_password = value;
        }

        /// <summary>
        /// Gets permissions.
        /// </summary>
        public Permissions Permissions
        {
            get
            {
                return m_permissions;
            }
        }

        /// <summary>
        /// Both permission setters must be called separately, because setting one does not derive
        /// or update the other.
        /// </summary>
        internal void SetPermissions(Permissions value)
        {
            m_permissions = value;
        }

        /// <summary>
        /// Gets extra permissions.
        /// </summary>
        public int PermissionsInt
        {
            get
            {
                return m_permInt;
            }
        }

        internal void SetPermissionsInt(int value)
        {
            m_permInt = value;
        }

        /// <summary>
        /// Gets PDF version.
        /// </summary>
        public int Version
        {
            get
            {
                return m_version;
            }
        }

        internal void SetVersion(int value)
        {
            m_version = value;
        }

        /// <summary>
        /// Gets the length of encryption key.
        /// </summary>
        public int KeyLength
        {
            get
            {
                return m_keyLength;
            }
        }

        /// <summary>
        /// Any int is accepted, including zero or a negative value, since no range is enforced
        /// here.
        /// </summary>
        internal void SetKeyLength(int value)
        {
            m_keyLength = value;
        }

        /// <summary>
        /// Gets user password.
        /// </summary>
        public byte[] UserKey
        {
            get
            {
                return m_userKey;
            }
        }

        internal void SetUserKey(byte[] value)
        {
            m_userKey = value;
        }

        /// <summary>
        /// Gets owner password.
        /// </summary>
        public byte[] OwnerKey
        {
            get
            {
                return m_ownerKey;
            }
        }

        internal void SetOwnerKey(byte[] value)
        {
            m_ownerKey = value;
        }

        /// <summary>
        /// Gets revision.
        /// </summary>
        public int Revision
        {
            get
            {
                return m_revision;
            }
        }

        internal void SetRevision(int value)
        {
            m_revision = value;
        }

        /// <summary>
        /// Gets permission key encrypted.
        /// </summary>
        public byte[] Perms
        {
            get
            {
                return m_perms;
            }
        }

        internal void SetPerms(byte[] value)
        {
            m_perms = value;
        }
    }
}
