namespace DraneZo.Security
{
	/// <summary>
	/// Holds data about encryption of PDF document.
	/// </summary>
	public class EncryptionParameters
	{
		#region private members
		/// <summary>
		/// Every field stays null or zero until the matching internal setter runs. Callers outside
		/// the assembly can only read.
		/// </summary>
		private string filter;
		private string subFilter;
		private string password;
		private Permissions permissions;
		/// <summary>
		/// This is kept apart from Permissions so the raw integer read from the document survives
		/// unchanged.
		/// </summary>
		private int permissionsInt; // original PDF permission value
		private int version;
		private int keyLength;
		private byte[] userKey;
		private byte[] ownerKey;
		private int revision;
		private byte[] perms;
		#endregion

		/// <summary>
		/// Gets Filter name used for encryption.
		/// </summary>
		public string Filter => filter;

		internal void SetFilter(string value) => this.filter = value;

		/// <summary>
		/// Gets SubFilter name used for encryption.
		/// </summary>
		public string SubFilter => subFilter;

		internal void SetSubFilter(string value) => this.subFilter = value;

		/// <summary>
		/// Gets password used for encoding PDF document.
		/// </summary>
		public string Password => password;

		internal void SetPassword(string value) => this.password = value;

		/// <summary>
		/// Describes permissions and restrictions used for the document.
		/// </summary>
		public Permissions Permissions => permissions;

		internal void SetPermissions(Permissions value) => this.permissions = value;

		/// <summary>
		/// Describes permissions used for the document as an integer value
		/// (as it was set in the original PDF document).
		/// </summary>
		public int PermissionsInt => permissionsInt;

		internal void SetPermissionsInt(int value) => this.permissionsInt = value;

		/// <summary>
		/// Encryption Dictionary version
		/// </summary>
		public int Version => version;

		internal void SetVersion(int value) => this.version = value;

		/// <summary>
		/// Gets Encryption key length
		/// </summary>
		public int KeyLength => keyLength;

		internal void SetKeyLength(int value) => this.keyLength = value;

		/// <summary>
		/// Encryption U Key in document
		/// </summary>
		public byte[] UserKey => userKey;

		/// <summary>
		/// The arrays are stored and returned as the same references, so a change made through a
		/// getter alters the stored key.
		/// </summary>
		internal void SetUserKey(byte[] value) => this.userKey = value;

		/// <summary>
		/// Encryption O Key in document
		/// </summary>
		public byte[] OwnerKey => ownerKey;

		internal void SetOwnerKey(byte [] value) => this.ownerKey = value;

		/// <summary>
		/// Encryption Dictionary revision
		/// </summary>
		public int Revision => revision;

		internal void SetRevision(int value) => this.revision = value;

		/// <summary>
		/// Encryption Dictionary Perms value
		/// </summary>
		public byte[] Perms => perms;

		/// <summary>
		/// Perms follows the same reference rule as UserKey and OwnerKey.
		/// </summary>
		internal void SetPerms(byte[] value) => this.perms = value;

	}
}
