using System;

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

		public string SubFilter => subFilter;

		public string Password => password;

		public Permissions Permissions => permissions;

		public int PermissionsInt => permissionsInt;

		public int Version => version;

		public int KeyLength => keyLength;

		public byte[] UserKey => userKey;

		public byte[] OwnerKey => ownerKey;

		public int Revision => revision;

		public byte[] Perms => perms;

		internal void SetFilter(string value)
		{
			filter = value;
		}

		internal void SetSubFilter(string value)
		{
			subFilter = value;
		}

		internal void SetPassword(string value)
		{
			password = value;
		}

		internal void SetPermissions(Permissions value)
		{
			permissions = value;
		}

		internal void SetPermissionsInt(int value)
		{
			permissionsInt = value;
		}

		internal void SetVersion(int value)
		{
			version = value;
		}

		internal void SetKeyLength(int value)
		{
			keyLength = value;
		}

		internal void SetUserKey(byte[] value)
		{
			userKey = value;
		}

		internal void SetOwnerKey(byte[] value)
		{
			ownerKey = value;
		}

		internal void SetRevision(int value)
		{
			revision = value;
		}

		internal void SetPerms(byte[] value)
		{
			perms = value;
		}
	}
}
