using DraneZo.Security;
using System;

internal sealed class EncryptionDictionaryBuilder : IEncryptionDictionaryProvider
{
    private readonly SecurityContext context;
    private readonly ICustomSecurityHandler securityHandler;
    private byte[] userKey;
    private byte[] ownerKey;

    internal EncryptionDictionaryBuilder(SecurityContext context)
    {
        this.context = context;
        securityHandler = this.context.GetSecurityHandler();
    }

    /// <summary>
    /// Filter, subfilter, version, revision and key length all come from the handler. Only the
    /// permission flags are computed here.
    /// </summary>
    public IObjectDictionary BuildEncryptionDictionary(string userPassword, string ownerPassword, ColorMaskFlags permissions, DraneZo.CryptoAlgorithm algorithm)
    {
        int flags;
        IObjectDictionary dictionary = PdfObjectFactory.CreateDictionary(context.GetDocument(), null);
        dictionary.Add(StringTable2.GetString2(-1499780022), new PdfName(securityHandler.Filter));
        dictionary.Add(StringTable2.GetString2(-1500074789), new PdfName(securityHandler.SubFilter));
        int normalized = NormalizePermissions((int)permissions);
        flags = normalized;
        // Both keys are kept in fields after this method returns.
        byte[] owner = securityHandler.GetOwnerKey(userPassword, ownerPassword);
        ownerKey = owner;
        byte[] user = securityHandler.GetUserKey(userPassword);
        userKey = user;
        // The same normalized flags are encrypted here and also stored in plain form below.
        byte[] encryptedPermissions = securityHandler.EncryptPermissions(flags);
        dictionary.Add(StringTable2.GetString2(-1500140521), PdfObjectFactory.CreateString(CharTable.GetString(encryptedPermissions), context.GetDocument()));
        dictionary.Add(StringTable2.GetString2(-1499532299), PdfObjectFactory.CreateString(CharTable.GetString(ownerKey), context.GetDocument()));
        dictionary.Add(StringTable2.GetString2(-1499532395), PdfObjectFactory.CreateString(CharTable.GetString(userKey), context.GetDocument()));
        dictionary.Add(StringTable2.GetString2(-1499678746), new PdfNumberObject(flags));
        dictionary.Add(StringTable2.GetString2(-1499532403), new PdfNumberObject(securityHandler.Version));
        dictionary.Add(StringTable2.GetString2(-1499707980), new PdfNumberObject(securityHandler.Revision));
        dictionary.Add(StringTable2.GetString2(-1499892057), new PdfNumberObject(securityHandler.KeyLength));
        return dictionary;
    }

    /// <summary>
    /// Clears the two lowest bits, then ORs in -8000 (0xFFFFE0C0), which sets every bit from 13
    /// upward, so the result is always negative. An input of 7 becomes -7996.
    /// </summary>
    private int NormalizePermissions(int value)
    {
        int result = value;
        result &= ~3;
        result |= -8000;
        return result;
    }
}
