/*
 * Read-only public view of encryption settings, filled in through internal setters that store each
 * value as given, with no checks or conversion. Filter, version, revision, key length, password,
 * permissions and key bytes are all kept as independent fields.
 */
namespace DraneZo.Security;

public class EncryptionParameters
{
	private string filter;

	private string subFilter;

	private string password;

	/// <summary>
	/// Permissions and permissionsInt are set separately, and neither setter updates the other.
	/// </summary>
	private Permissions permissions;

	private int permissionsInt;

	private int version;

	private int keyLength;

	private byte[] userKey;

	private byte[] ownerKey;

	private int revision;

	private byte[] perms;

	public string Filter => filter;

	internal void SetFilter(string value)
	{
		filter = value;
	}

	public string SubFilter => subFilter;

	internal void SetSubFilter(string value)
	{
		subFilter = value;
	}

	public string Password => password;

	internal void SetPassword(string value)
	{
		password = value;
	}

	public Permissions Permissions => permissions;

	internal void SetPermissions(Permissions value){
        permissions = value;
    }

	public int PermissionsInt => permissionsInt;

	internal void SetPermissionsInt(int value){
        permissionsInt = value;
    }

	public int Version => version;

	internal void SetVersion(int value){
        version = value;
    }

	public int KeyLength => keyLength;

	internal void SetKeyLength(int value){
        keyLength = value;
    }

	/// <summary>
	/// The arrays are kept and returned by reference, so later changes to them by whoever set them,
	/// or by a caller, show through.
	/// </summary>
	public byte[] UserKey => userKey;

	internal void SetUserKey(byte[] value){
        userKey = value;
    }

	public byte[] OwnerKey => ownerKey;

	internal void SetOwnerKey(byte[] value){
        ownerKey = value;
    }

	public int Revision => revision;

	internal void SetRevision(int value){
        revision = value;
    }

	public byte[] Perms => perms;

	internal void SetPerms(byte[] value){
        perms = value;
    }
}
