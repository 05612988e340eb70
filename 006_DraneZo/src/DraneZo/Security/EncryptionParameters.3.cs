/*
 * Holds values that describe how a document is encrypted. Anyone can read them, but only code in
 * the same assembly can set them. Every field starts as null or 0 until its setter is called, and
 * no setter checks its input.
 */
using System;

namespace DraneZo.Security
{
	public class EncryptionParameters
	{
		private string filter;

		private string subFilter;

		private string password;

		private Permissions permissions;

		/// <summary>
		/// This field is kept apart from permissions. Setting one never updates the other, so
		/// callers must keep the two consistent themselves.
		/// </summary>
		private int permissionsInt;

		private int version;

		private int keyLength;

		/// <summary>
		/// The user key, owner key and perms arrays are stored and returned as the same array
		/// references. Changing an array after setting it, or after reading it, changes what later
		/// readers see.
		/// </summary>
		private byte[] userKey;

		private byte[] ownerKey;

		private int revision;

		private byte[] perms;

		public string Filter
		{
			get
			{
				return filter;
			}
		}

		internal void SetFilter(string value)
		{
			filter = value;
		}

		public string SubFilter
		{
			get
			{
				return subFilter;
			}
		}

		internal void SetSubFilter(string value)
		{
			subFilter = value;
		}

		public string Password
		{
			get
			{
				return password;
			}
		}

		internal void SetPassword(string value)
		{
			password = value;
		}

		public Permissions Permissions
		{
			get
			{
				return permissions;
			}
		}

		internal void SetPermissions(Permissions value)
		{
			permissions = value;
		}

		public int PermissionsInt
		{
			get
			{
				return permissionsInt;
			}
		}

		internal void SetPermissionsInt(int value)
		{
			permissionsInt = value;
		}

		public int Version
		{
			get
			{
				return version;
			}
		}

		internal void SetVersion(int value)
		{
			version = value;
		}

		public int KeyLength
		{
			get
			{
				return keyLength;
			}
		}

		internal void SetKeyLength(int value)
		{
			keyLength = value;
		}

		public byte[] UserKey
		{
			get
			{
				return userKey;
			}
		}

		internal void SetUserKey(byte[] value)
		{
			userKey = value;
		}

		public byte[] OwnerKey
		{
			get
			{
				return ownerKey;
			}
		}

		internal void SetOwnerKey(byte[] value)
		{
			ownerKey = value;
		}

		public int Revision
		{
			get
			{
				return revision;
			}
		}

		internal void SetRevision(int value)
		{
			revision = value;
		}

		public byte[] Perms
		{
			get
			{
				return perms;
			}
		}

		internal void SetPerms(byte[] value)
		{
			perms = value;
		}
	}
}
