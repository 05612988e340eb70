/*
 * Hands encryption, decryption and password checks to a custom handler supplied by the security
 * settings. SetupEncryption must run before Encrypt or Decrypt. It reads the encryption dictionary
 * into EncryptionParameters, initializes the handler with them and, if either key is present,
 * stores the key the handler derives from the user password. Encrypt and Decrypt pass that stored
 * key on each call. If there is no encryption dictionary, nothing is set up.
 */
using System;
using DraneZo.Security;

internal sealed class CustomSecurityAdapter : ContentProcessor2
{
    /// <summary>
    /// Obtained from the settings once, in the constructor, and used for every later call.
    /// </summary>
    private readonly ICustomSecurityHandler customHandler;

    internal CustomSecurityAdapter(SecuritySettings a)
        : base(a)
    {
        customHandler = a.CustomHandler();
    }

    public override void SetupEncryption()
    {
        if (GetSecuritySettings().Permissions().GetEncryptionDictionary() == null)
        {
            return;
        }

        EncryptionParameters encryptionParameters = CreateParameters(GetSecuritySettings().Permissions().GetEncryptionDictionary());
        customHandler.Initialize(encryptionParameters);
        // The encryption key is set only when the dictionary yielded an owner or user key;
        // otherwise it keeps whatever value the base held.
        if (encryptionParameters.OwnerKey != null || encryptionParameters.UserKey != null)
        {
            SetEncryptionKey(customHandler.CalculateEncryptionKey(GetSecuritySettings().UserPassword()));
        }
    }

    /// <summary>
    /// Besides building the parameters, this stores the user key, owner key, revision and perms on
    /// this object through its setters, and the parameters are then filled from the matching
    /// getters.
    /// </summary>
    private EncryptionParameters CreateParameters(INamedValueMap a)
    {
        string value = a.GetChild(StringDecoder2.GetString(1580565890)).GetEpg().ToText();
        SetUserKey(PdfUtility.ToByteArray(value));
        
        value = a.GetChild(StringDecoder2.GetString(1580565986)).GetEpg().ToText();
        SetOwnerKey(PdfUtility.ToByteArray(value));
        
        IStreamObject obj = a.GetChild(StringDecoder2.GetString(1580666656));
        // The revision entry must carry an Sm value, or NotSupportedException is thrown.
        if (!obj.HasSm())
        {
            throw new NotSupportedException(StringDecoder2.GetString(1581121070));
        }

        SetRevision((byte)obj.GetSm().ToInt());
        
        value = a.GetChild(StringDecoder2.GetString(1581182821)).GetEpg().ToText();
        SetPerms(PdfUtility.ToByteArray(value));
        
        // The key length is 0 when its entry is absent; an entry that is present but has no Sm
        // value throws.
        int num = 0;
        if (a.ContainsKey(StringDecoder2.GetString(1580350018)))
        {
            obj = a.GetChild(StringDecoder2.GetString(1580350018));
            if (!obj.HasSm())
            {
                throw new NotSupportedException();
            }

            num = obj.GetSm().ToInt();
        }

        string filter = a.GetChild(StringDecoder2.GetString(1580232699)).ToString();
        string subFilter = a.GetChild(StringDecoder2.GetString(1581116427)).ToString();
        
        obj = a.GetChild(StringDecoder2.GetString(1580565914));
        if (!obj.HasSm())
        {
            throw new NotSupportedException(StringDecoder2.GetString(1581121216));
        }

        // The version is narrowed to a byte before it is stored, so a value of 260 would become 4.
        int num2 = (byte)obj.GetSm().ToInt();
        EncryptionParameters parameters = new EncryptionParameters();
        parameters.SetPassword(GetSecuritySettings().UserPassword());
        parameters.SetOwnerKey(GetOwnerKey());
        parameters.SetUserKey(GetUserKey());
        parameters.SetFilter(filter);
        parameters.SetSubFilter(subFilter);
        parameters.SetRevision(GetRevision());
        parameters.SetVersion(num2);
        parameters.SetKeyLength(num);
        // With no owner key the permissions value comes from the settings' KeyLength, cast through
        // EncryptionLevel; otherwise it comes from KeyInfo.
        parameters.SetPermissions((DraneZo.Permissions)(GetOwnerKey() == null ? (EncryptionLevel)GetSecuritySettings().KeyLength() : GetSecuritySettings().KeyInfo()));
        parameters.SetPerms(GetPerms());
        parameters.SetPermissionsInt(GetSecuritySettings().KeyLength());
        return parameters;
    }

    /// <summary>
    /// Uses the key stored by SetupEncryption, which must already have run.
    /// </summary>
    public override byte[] Encrypt(byte[] data, int start, int count)
    {
        return customHandler.Encrypt(data, start, count, GetEncryptionKey());
    }

    public override byte[] Decrypt(byte[] data, int start, int count)
    {
        return customHandler.Decrypt(data, start, count, GetEncryptionKey());
    }

    public override bool IsOwnerPassword(string password)
    {
        return customHandler.IsOwnerPassword(password);
    }

    public override bool IsUserPassword(string password)
    {
        return customHandler.IsUserPassword(password);
    }
}
