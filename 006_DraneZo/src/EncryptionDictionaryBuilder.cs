/*
 * Builds an encryption dictionary by asking the custom security handler taken from
 * SecuritySettings for its filter names, owner and user keys, encrypted permissions and version
 * numbers. The computed owner and user keys stay in fields after the call.
 */
using DraneZo;
using DraneZo.Security;

internal sealed class EncryptionDictionaryBuilder : IEncryptionProvider
{
	private readonly SecuritySettings settings;

	private readonly ICustomSecurityHandler securityHandler;

	private byte[] _userKey;
	private byte[] _ownerKey;

	internal EncryptionDictionaryBuilder(SecuritySettings settings)
	{
		this.settings = settings;
		this.securityHandler = this.settings.CustomHandler();
	}

	public INamedValueMap CreateEncryptDictionary(string userPassword, string ownerPassword, EncryptionLevel permissions, CryptoAlgorithm algorithm)
	{
		INamedValueMap dictionary = PdfObjectFactory.CreateStreamDictionary(this.settings.Permissions(), null);
		dictionary.SetChild(StringDecoder2.GetString(1580232699), new PathReference(this.securityHandler.Filter));
		dictionary.SetChild(StringDecoder2.GetString(1581116427), new PathReference(this.securityHandler.SubFilter));
		int num = this.NormalizePermissions((int)permissions);
		// The handler is asked for the owner key, then the user key, then the encrypted
		// permissions, all before those byte strings are written into the dictionary.
		this._ownerKey = this.securityHandler.GetOwnerKey(userPassword, ownerPassword);
		this._userKey = this.securityHandler.GetUserKey(userPassword);
		byte[] encryptedPermissions = this.securityHandler.EncryptPermissions(num);
		dictionary.SetChild(StringDecoder2.GetString(1581182821), PdfObjectFactory.CreateStringObjectFromText(PdfUtility.BytesToLatin1String(encryptedPermissions), this.settings.Permissions()));
		dictionary.SetChild(StringDecoder2.GetString(1580565986), PdfObjectFactory.CreateStringObjectFromText(PdfUtility.BytesToLatin1String(this._ownerKey), this.settings.Permissions()));
		dictionary.SetChild(StringDecoder2.GetString(1580565890), PdfObjectFactory.CreateStringObjectFromText(PdfUtility.BytesToLatin1String(this._userKey), this.settings.Permissions()));
		// The numeric permission entry holds the normalized value, not the raw argument.
		dictionary.SetChild(StringDecoder2.GetString(1580727666), new NumericValue4((double)num));
		dictionary.SetChild(StringDecoder2.GetString(1580565914), new NumericValue4((double)this.securityHandler.Version));
		dictionary.SetChild(StringDecoder2.GetString(1580666656), new NumericValue4((double)this.securityHandler.Revision));
		dictionary.SetChild(StringDecoder2.GetString(1580350018), new NumericValue4((double)this.securityHandler.KeyLength));
		return dictionary;
	}

	private int NormalizePermissions(int permissions)
	{
		// ORs in the bits of -8000 and clears the two lowest bits, so the result is always
		// negative: 0 gives -8000 and 7 gives -7996.
		return ((permissions | -8000) & -4);
	}
}
