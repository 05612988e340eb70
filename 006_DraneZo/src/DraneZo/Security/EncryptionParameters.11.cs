/*
 * Exposes a document's encryption settings as read-only public properties, each with its own
 * internal setter, so only assembly code fills them in. Until a setter runs, strings and arrays
 * are null and numbers are zero. The setters store values without checks, and the byte arrays are
 * kept by reference, so a later change to an array passed in shows through the getter. Permissions
 * and PermissionsInt are stored separately; setting one does not update the other.
 */
using System;
using System.Diagnostics.CodeAnalysis;
namespace DraneZo.Security;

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
