internal sealed partial class StandardSecurityHandler : SecurityHandlerBase {
    /// <summary>
    /// Compared against the options' algorithm at the start of InitializeSecurity: any other value
    /// means an algorithm is already chosen, so only the hash is set up and the encryption
    /// dictionary is not read.
    /// </summary>
    private const DraneZo.CryptoAlgorithm UnsetAlgorithm = (DraneZo.CryptoAlgorithm)(-1);

    /// <summary>
    /// Supplies the fill bytes for PadPassword and is the data that ComputeUserValue encrypts or
    /// hashes. PadPassword can read indexes 0 to 31 of it (for an empty password), so it must hold
    /// at least 32 bytes.
    /// </summary>
    private readonly byte[] passwordPadding;

    /// <summary>
    /// Works in one of two modes. If the options already carry an algorithm, only the matching hash
    /// is installed. Otherwise it reads the document's encryption dictionary, fixes the revision
    /// and algorithm, checks or recovers the password and stores the derived encryption key. Later
    /// key and password checks depend on the values this method sets.
    /// </summary>
    public override void InitializeSecurity() {
        IAttributeMap3 encryptionDictionary;
        string text;
        IPdfObject entry;
        byte revision;
        int keyLength;
        DraneZo.CryptoAlgorithm algorithm;
        if (GetOptions().GetCryptoAlgorithm() != UnsetAlgorithm) {
            algorithm = GetOptions().GetCryptoAlgorithm();
            switch (algorithm) {
            case DraneZo.CryptoAlgorithm.RC4x40:
            case DraneZo.CryptoAlgorithm.RC4x128:
            case DraneZo.CryptoAlgorithm.AESx128:
                // MD5 for the RC4 and 128-bit AES algorithms, SHA-256 for AESx256; any other enum
                // value leaves the hash unchanged.
                SetHashAlgorithm(HashFactory.CreateMd5());
                break;
            case DraneZo.CryptoAlgorithm.AESx256:
                SetHashAlgorithm(HashFactory.Create(DraneZo.DigestHashAlgorithm.Sha256));
                break;
            }
            // Returning here skips all dictionary parsing and key derivation, so no user or owner
            // values are loaded on this path.
            return;
        }
        encryptionDictionary = GetOptions().GetDocument().GetEncryptionDictionary();
        // The string entry's text is turned into raw bytes with FloatComparer.ToBytes; every
        // string entry read below goes through the same conversion.
        text = encryptionDictionary.Get(StringTable.GetString(1486923029)).GetDictionary().GetText();
        SetUserValue(FloatComparer.ToBytes(text));
        text = encryptionDictionary.Get(StringTable.GetString(1486923061)).GetDictionary().GetText();
        SetOwnerValue(FloatComparer.ToBytes(text));
        entry = encryptionDictionary.Get(StringTable.GetString(1487024069));
        // The revision entry is only accepted when IsIndirect reports true; any other entry raises
        // NotSupportedException before a revision is stored.
        if (!entry.IsIndirect()) {
            throw new System.NotSupportedException(StringTable.GetString(1487452056));
        }
        SetRevision((byte)entry.GetValue().ToInt());
        // Only revisions 2 through 6 inclusive get past this check, and the range test applies to
        // the value after it was narrowed to a byte.
        if (GetRevision() < 2 || GetRevision() > 6) {
            throw new System.NotSupportedException(string.Format(StringTable.GetString(1487450491), GetRevision()));
        }
        byte[] userValue;
        // Replaces the stored value only when its length is wrong for the revision: revisions up
        // to 4 need 32 bytes and revisions 5 and above need 48. A 30-byte value at revision 3 gets
        // two zero bytes added, and a 34-byte one keeps only its first 32 bytes.
        if (TryNormalizeKeyLength(GetUserValue(), GetRevision(), out userValue)) {
            SetUserValue(userValue);
        }
        byte[] ownerValue;
        if (TryNormalizeKeyLength(GetOwnerValue(), GetRevision(), out ownerValue)) {
            SetOwnerValue(ownerValue);
        }
        revision = GetRevision();
        switch (revision) {
        case 2:
            GetOptions().SetCryptoAlgorithm(DraneZo.CryptoAlgorithm.RC4x40);
            break;
        case 3:
            // 40 is the key length used when the dictionary has no length entry.
            keyLength = 40;
            if (encryptionDictionary.Contains(StringTable.GetString(1487344712))) {
                entry = encryptionDictionary.Get(StringTable.GetString(1487344712));
                if (!entry.IsIndirect()) {
                    throw new System.NotSupportedException();
                }
                keyLength = entry.GetValue().ToInt();
            }
            switch (keyLength) {
            case 40:
                GetOptions().SetCryptoAlgorithm(DraneZo.CryptoAlgorithm.RC4x40);
                break;
            case 128:
                GetOptions().SetCryptoAlgorithm(DraneZo.CryptoAlgorithm.RC4x128);
                break;
            // Lengths other than 40 and 128 still select RC4x128 but also pass the value to
            // SetKeyLength exactly as read; for 40 and 128 no key length is set here.
            default:
                GetOptions().SetCryptoAlgorithm(DraneZo.CryptoAlgorithm.RC4x128);
                SetKeyLength(keyLength);
                break;
            }
            break;
        case 4:
            // For revision 4 the algorithm comes from the crypt filter's method name, not from the
            // revision itself.
            ReadCryptFilters(encryptionDictionary, GetRevision());
            break;
        case 5:
        case 6:
            // Revisions 5 and 6 also need the two encrypted file keys and the perms value, which
            // ComputeAesEncryptionKey uses to recover and check the file key.
            ReadCryptFilters(encryptionDictionary, GetRevision());
            text = encryptionDictionary.Get(StringTable.GetString(1487450451)).GetDictionary().GetText();
            SetUserEncryptedKey(FloatComparer.ToBytes(text));
            text = encryptionDictionary.Get(StringTable.GetString(1486922133)).GetDictionary().GetText();
            SetOwnerEncryptedKey(FloatComparer.ToBytes(text));
            text = encryptionDictionary.Get(StringTable.GetString(1487642833)).GetDictionary().GetText();
            SetPermsValue(FloatComparer.ToBytes(text));
            break;
        default:
            throw new System.NotSupportedException(StringTable.GetString(1487451378));
        }
        revision = GetRevision();
        // For RC4-era revisions the supplied password is tested as a user password first. If that
        // fails, it is treated as an owner password: RecoverUserPassword decrypts the owner value
        // to get the user password, and that result replaces the password stored in the options
        // before it is checked again. The key is always derived from the user password.
        if (revision >= 2 && revision <= 4) {
            SetHashAlgorithm(HashFactory.CreateMd5());
            if (!IsUserPassword(GetOptions().GetPassword())) {
                GetOptions().SetPassword(RecoverUserPassword(GetOptions().GetPassword()));
                if (!IsUserPassword(GetOptions().GetPassword())) {
                    throw new DraneZo.InvalidPasswordException(StringTable.GetString(1487450284));
                }
            }
            SetEncryptionKey(ComputeEncryptionKey(GetOptions().GetPassword()));
            return;
        }
        // ComputeAesEncryptionKey tries the password as owner, then as user, and throws
        // InvalidPasswordException if both fail, so this path needs no check of its own.
        if (revision == 5 || revision == 6) {
            SetHashAlgorithm(HashFactory.Create(DraneZo.DigestHashAlgorithm.Sha256));
            SetEncryptionKey(ComputeAesEncryptionKey(GetOptions().GetPassword()));
        }
    }

    /// <summary>
    /// OR with -8000 (0xFFFFE0C0) sets bits 6 and 7 and every bit from 13 upward. AND with -4
    /// clears bits 0 and 1. Bits 2 to 5 and 8 to 12 keep the caller's values.
    /// </summary>
    private int ApplyExtendedPermissionMask(int permissions) {
        return (permissions | -8000) & -4;
    }

    /// <summary>
    /// OR with -64 sets every bit from 6 upward and AND with -4 clears bits 0 and 1, so only bits 2
    /// to 5 come from the caller. Example: 12 gives (12 | -64) = -52, and -52 &amp; -4 stays -52.
    /// </summary>
    private int ApplyBasicPermissionMask(int permissions) {
        return (permissions | -64) & -4;
    }

    /// <summary>
    /// Builds the encryption dictionary for writing. It masks the permissions, picks the revision
    /// from the algorithm, computes the owner and user values (and for revisions 5 and 6 the
    /// encrypted file keys and perms), then adds the entries that depend on the revision. The order
    /// matters: for revisions 2 to 4 the owner value is computed before the user value because the
    /// key derivation reads it, and for 5 and 6 the user value comes first because the owner
    /// computations hash it.
    /// </summary>
    public override IAttributeMap3 BuildEncryptionDictionary() {
        IAttributeMap3 dictionary = (IAttributeMap3)PdfDateConverter.CreateObject(PdfObjectKind.Dictionary, GetOptions().GetDocument());
        dictionary.Add(StringTable.GetString(1487222608), new CosNameObject(StringTable.GetString(1487581018)));
        if (GetOptions().GetCryptoAlgorithm() == DraneZo.CryptoAlgorithm.RC4x40) {
            GetOptions().SetPermissionFlags(ApplyBasicPermissionMask((int)GetOptions().GetPermissions()));
        } else {
            GetOptions().SetPermissionFlags(ApplyExtendedPermissionMask((int)GetOptions().GetPermissions()));
        }
        // Revision 2 is the starting value and stays in place if the algorithm matches none of the
        // cases below.
        SetRevision(2);
        PermissionSet permissionSet;
        string userPassword, ownerPassword;
        byte revision;
        IAttributeMap3 aesV2Filter;
        CosObjectStore aesV3Filter;
        byte[] userKeySalt, ownerKeySalt;
        IAttributeMap3 aesV2Filters;
        CosObjectStore aesV3Filters;
        DraneZo.CryptoAlgorithm algorithm = GetOptions().GetCryptoAlgorithm();
        switch (algorithm) {
        default:
            break;
        case DraneZo.CryptoAlgorithm.RC4x40:
            SetRevision(2);
            permissionSet = new PermissionSet(GetOptions().GetPermissionFlags());
            // Once simplified, revision 2 is kept only if FillForms, ExtractForAccessibility,
            // AssembleDocument and PrintHighQuality are all present in the masked flags. Any one
            // missing raises the revision to 3, while the key length written later stays 40.
            if (!permissionSet.HasPermission(PermissionFlag.Print) && !permissionSet.HasPermission(PermissionFlag.PrintHighQuality) || (!permissionSet.HasPermission(PermissionFlag.ExtractContent) && !permissionSet.HasPermission(PermissionFlag.ExtractForAccessibility) || (!permissionSet.HasPermission(PermissionFlag.FillForms) || !permissionSet.HasPermission(PermissionFlag.ExtractForAccessibility) || !permissionSet.HasPermission(PermissionFlag.AssembleDocument) || !permissionSet.HasPermission(PermissionFlag.PrintHighQuality)))) {
                SetRevision(3);
            }
            break;
        case DraneZo.CryptoAlgorithm.RC4x128:
            SetRevision(3);
            break;
        case DraneZo.CryptoAlgorithm.AESx128:
            SetRevision(4);
            break;
        case DraneZo.CryptoAlgorithm.AESx256:
            // A fresh random 32-byte file key. It must exist before ComputeUserEncryptedKey,
            // ComputeOwnerEncryptedKey and ComputePermsValue run, because each of them
            // AES-encrypts this key or encrypts with it.
            System.Security.Cryptography.RNGCryptoServiceProvider random = new System.Security.Cryptography.RNGCryptoServiceProvider();
            SetFileKey(new byte[32]);
            random.GetBytes(GetFileKey());
            // The UsePdf20 option chooses revision 6, which uses the iterative
            // ComputeHashRevision6; otherwise revision 5 uses a single SHA-256.
            if (GetOptions().GetUsePdf20()) {
                SetRevision(6);
            } else {
                SetRevision(5);
            }
            break;
        }
        // With no owner password, the user password is used for both roles.
        if (GetOptions().GetOwnerPassword() == null) {
            GetOptions().SetOwnerPassword(GetOptions().GetUserPassword());
        }
        revision = GetRevision();
        if (revision >= 2 && revision <= 4) {
            // ComputeUserValue derives its key from GetOwnerValue, so SetOwnerValue has to run
            // first.
            SetOwnerValue(ComputeOwnerValue(GetOptions().GetUserPassword(), GetOptions().GetOwnerPassword()));
            SetUserValue(ComputeUserValue(GetOptions().GetUserPassword()));
        } else if (revision == 5 || revision == 6) {
            userPassword = GetOptions().GetUserPassword();
            // Passwords are cut to 127 characters before they are encoded. The encoded user
            // password is then cut to 127 bytes, as the readers do.
            if (userPassword.Length > 127) {
                userPassword = userPassword.Substring(0, 127);
            }
            // The 127-byte limit applies to the encoded form, because one character can encode to
            // several bytes.
            byte[] userPasswordBytes = FloatComparer.ToBytes(userPassword, true);
            if (userPasswordBytes.Length > 127) {
                System.Array.Resize<byte>(ref userPasswordBytes, 127);
            }
            // Revision 5 creates its salts inside ComputeUserValueRevision5. Revision 6 makes one
            // 8-byte key salt here and passes the same array to both calls, so the salt stored at
            // bytes 40 to 47 of the user value is the one that protects the encrypted user key.
            if (GetRevision() == 5) {
                SetUserValue(ComputeUserValueRevision5(userPasswordBytes));
                SetUserEncryptedKey(ComputeUserEncryptedKey(userPasswordBytes));
            } else {
                userKeySalt = new byte[8];
                new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(userKeySalt);
                SetUserValue(ComputeUserValueRevision6(userPasswordBytes, userKeySalt));
                SetUserEncryptedKey(ComputeUserEncryptedKeyRevision6(userPasswordBytes, userKeySalt));
            }
            // Only the encrypted user key is added now; the user and owner values are added after
            // the branch, once both exist.
            dictionary.Add(StringTable.GetString(1487450451), PdfDateConverter.CreateObject(PdfObjectKind.String, new object[]{ GetOptions().GetDocument(), FloatComparer.ToText(GetUserEncryptedKey()) }));
            // The owner password is cut by characters only. ComputeOwnerValueRevision6 trims its
            // own byte input to 127 afterwards.
            ownerPassword = GetOptions().GetOwnerPassword();
            if (ownerPassword.Length > 127) {
                ownerPassword = ownerPassword.Substring(0, 127);
            }
            if (GetRevision() == 5) {
                SetOwnerValue(ComputeOwnerValueRevision5(ownerPassword));
                SetOwnerEncryptedKey(ComputeOwnerEncryptedKey(ownerPassword));
            } else {
                ownerKeySalt = new byte[8];
                new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(ownerKeySalt);
                SetOwnerValue(ComputeOwnerValueRevision6(FloatComparer.ToBytes(ownerPassword, true), ownerKeySalt));
                // Receives the user value computed just above, so the owner's encrypted key
                // depends on it.
                SetOwnerEncryptedKey(ComputeOwnerEncryptedKeyRevision6(FloatComparer.ToBytes(ownerPassword, true), ownerKeySalt, GetUserValue()));
            }
            dictionary.Add(StringTable.GetString(1486922133), PdfDateConverter.CreateObject(PdfObjectKind.String, new object[]{ GetOptions().GetDocument(), FloatComparer.ToText(GetOwnerEncryptedKey()) }));
            // The perms block is built and AES-encrypted with the file key generated for AESx256.
            byte[] perms = ComputePermsValue();
            dictionary.Add(StringTable.GetString(1487642833), PdfDateConverter.CreateObject(PdfObjectKind.String, new object[]{ GetOptions().GetDocument(), FloatComparer.ToText(perms) }));
        } else {
            throw new PdfEncryptionException(string.Format(StringTable.GetString(1487450291), GetRevision()));
        }
        dictionary.Add(StringTable.GetString(1486923061), PdfDateConverter.CreateObject(PdfObjectKind.String, new object[]{ GetOptions().GetDocument(), FloatComparer.ToText(GetOwnerValue()) }));
        dictionary.Add(StringTable.GetString(1486923029), PdfDateConverter.CreateObject(PdfObjectKind.String, new object[]{ GetOptions().GetDocument(), FloatComparer.ToText(GetUserValue()) }));
        // The masked permission flags are stored as a number. ComputePermsValue and ValidatePerms
        // work from the same flags.
        dictionary.Add(StringTable.GetString(1487068567), new CosNumberObject((double)GetOptions().GetPermissionFlags()));
        revision = GetRevision();
        switch (revision) {
        case 2:
            dictionary.Add(StringTable.GetString(1486923117), new CosNumberObject(1d));
            dictionary.Add(StringTable.GetString(1487024069), new CosNumberObject(2d));
            dictionary.Add(StringTable.GetString(1487344712), new CosNumberObject(40d));
            break;
        case 3:
            dictionary.Add(StringTable.GetString(1486923117), new CosNumberObject(2d));
            dictionary.Add(StringTable.GetString(1487024069), new CosNumberObject(3d));
            // RC4x40 content that was raised to revision 3 still records 40 here; every other
            // revision 3 case records 128.
            dictionary.Add(StringTable.GetString(1487344712), new CosNumberObject(GetOptions().GetCryptoAlgorithm() == DraneZo.CryptoAlgorithm.RC4x40 ? 40d : 128d));
            break;
        case 4:
            // The method entry is the key that GetCryptFilterAlgorithm reads, and its value is the
            // one it maps to AESx128. The filter is stored under the same key that
            // ReadCryptFilters looks up.
            aesV2Filter = new CosObjectStore(GetOptions().GetDocument());
            aesV2Filter.Add(StringTable.GetString(1487450337), new CosNameObject(StringTable.GetString(1487450353)));
            aesV2Filter.Add(StringTable.GetString(1487451372), new CosNameObject(StringTable.GetString(1487451366)));
            aesV2Filter.Add(StringTable.GetString(1487344712), new CosNumberObject(16d));
            aesV2Filters = new CosObjectStore(GetOptions().GetDocument());
            aesV2Filters.Add(StringTable.GetString(1487450319), (IPdfObject)aesV2Filter);
            dictionary.Add(StringTable.GetString(1487593619), (IPdfObject)aesV2Filters);
            // These two entries are the ones ReadCryptFilters copies into the stream and string
            // filter names; both point to the filter defined above.
            dictionary.Add(StringTable.GetString(1487451707), new CosNameObject(StringTable.GetString(1487450319)));
            dictionary.Add(StringTable.GetString(1487451768), new CosNameObject(StringTable.GetString(1487450319)));
            dictionary.Add(StringTable.GetString(1486923117), new CosNumberObject(4d));
            dictionary.Add(StringTable.GetString(1487024069), new CosNumberObject(4d));
            dictionary.Add(StringTable.GetString(1487344712), new CosNumberObject(128d));
            break;
        case 5:
        case 6:
            if (GetRevision() == 5) {
                dictionary.Add(StringTable.GetString(1487024069), new CosNumberObject(5d));
            } else {
                dictionary.Add(StringTable.GetString(1487024069), new CosNumberObject(6d));
            }
            dictionary.Add(StringTable.GetString(1486923117), new CosNumberObject(5d));
            dictionary.Add(StringTable.GetString(1487344712), new CosNumberObject(256d));
            dictionary.Add(StringTable.GetString(1487451707), new CosNameObject(StringTable.GetString(1487450319)));
            dictionary.Add(StringTable.GetString(1487451768), new CosNameObject(StringTable.GetString(1487450319)));
            aesV3Filter = new CosObjectStore(GetOptions().GetDocument());
            aesV3Filter.Add(StringTable.GetString(1487450337), new CosNameObject(StringTable.GetString(1487450353)));
            // Uses the method value that GetCryptFilterAlgorithm maps to AESx256. Its length is
            // 32, while revision 4 writes 16.
            aesV3Filter.Add(StringTable.GetString(1487451372), new CosNameObject(StringTable.GetString(1487450331)));
            aesV3Filter.Add(StringTable.GetString(1487344712), new CosNumberObject(32d));
            aesV3Filters = new CosObjectStore(GetOptions().GetDocument());
            aesV3Filters.Add(StringTable.GetString(1487450319), (IPdfObject)aesV3Filter);
            dictionary.Add(StringTable.GetString(1487593619), (IPdfObject)aesV3Filters);
            break;
        }
        return dictionary;
    }

    /// <summary>
    /// For AESx256 the password is encoded and cut to 127 bytes when the string has more than 127
    /// characters, then checked against the stored owner value. Other algorithms use the RC4 route:
    /// recover the user password from the owner value and test that.
    /// </summary>
    public override bool IsOwnerPassword(string password) {
        if (GetOptions().GetCryptoAlgorithm() == DraneZo.CryptoAlgorithm.AESx256) {
            byte[] bytes = FloatComparer.ToBytes(password, true);
            if (password.Length > 127) {
                System.Array.Resize<byte>(ref bytes, 127);
            }
            return ValidateOwnerPassword(bytes, GetUserValue(), GetOwnerValue());
        }
        return IsOwnerPassword(FloatComparer.ToBytes(password, true), GetKeyLength(), GetRevision(), GetEncryptMetadata(), GetOptions().GetPermissionFlags(), GetOptions().GetFileId(), GetOwnerValue(), GetUserValue());
    }

    /// <summary>
    /// For AESx256 the encoded bytes are cut to 127 and checked by hash. Otherwise the byte
    /// overload recomputes the user value and compares it with the stored one.
    /// </summary>
    public override bool IsUserPassword(string password) {
        if (GetOptions().GetCryptoAlgorithm() == DraneZo.CryptoAlgorithm.AESx256) {
            byte[] bytes = FloatComparer.ToBytes(password, true);
            if (bytes.Length > 127) {
                System.Array.Resize<byte>(ref bytes, 127);
            }
            return ValidateUserPassword(bytes, GetUserValue());
        }
        return IsUserPassword(FloatComparer.ToBytes(password), GetKeyLength(), GetRevision(), GetEncryptMetadata(), GetOptions().GetPermissionFlags(), GetOptions().GetFileId(), GetOwnerValue(), GetUserValue());
    }

    private byte[] ComputeUserValue(string password) {
        if (GetOptions().GetCryptoAlgorithm() == DraneZo.CryptoAlgorithm.AESx256) {
            return ComputeUserValueRevision5(FloatComparer.ToBytes(password, true));
        }
        // Called while building the dictionary for revisions 2 to 4; the owner value must already
        // be set because the key derivation reads it.
        return ComputeUserValue(FloatComparer.ToBytes(password), GetKeyLength(), GetRevision(), GetEncryptMetadata(), GetOptions().GetPermissionFlags(), GetOptions().GetFileId(), GetOwnerValue());
    }

    private byte[] ComputeUserValueRevision5(string password) {
        return ComputeUserValueRevision5(FloatComparer.ToBytes(password, true));
    }

    private byte[] ComputeUserEncryptedKey(string password) {
        return ComputeUserEncryptedKey(FloatComparer.ToBytes(password, true));
    }

    private byte[] ComputeOwnerValue(string userPassword, string ownerPassword) {
        return ComputeOwnerValue(FloatComparer.ToBytes(userPassword), FloatComparer.ToBytes(ownerPassword), GetKeyLength(), GetRevision());
    }

    private byte[] ComputeOwnerValueRevision5(string password) {
        return ComputeOwnerValueRevision5(FloatComparer.ToBytes(password, true));
    }

    /// <summary>
    /// Forwards the current key length, revision, metadata flag, permission flags, file ID and
    /// owner value, so all of them must be loaded before calling.
    /// </summary>
    private byte[] ComputeEncryptionKey(string password) {
        return ComputeEncryptionKey(FloatComparer.ToBytes(password), GetKeyLength(), GetRevision(), GetEncryptMetadata(), GetOptions().GetPermissionFlags(), GetOptions().GetFileId(), GetOwnerValue());
    }

    /// <summary>
    /// Forwards every stored revision 5/6 value, so it needs the user and owner values, both
    /// encrypted keys and the perms value loaded by InitializeSecurity.
    /// </summary>
    private byte[] ComputeAesEncryptionKey(string password) {
        return ComputeAesEncryptionKey(FloatComparer.ToBytes(password, true), GetUserValue(), GetOwnerValue(), GetUserEncryptedKey(), GetOwnerEncryptedKey(), GetPermsValue());
    }

    /// <summary>
    /// Builds a 16-byte block. Bytes 0 to 3 hold the permission flags, low byte first; bytes 4 to 7
    /// are 255; byte 8 depends on the encrypt-metadata flag; bytes 9 to 11 are fixed values that
    /// ValidatePerms checks; bytes 12 to 15 are random. Example: flags -3904 (0xFFFFF0C0) give C0
    /// F0 FF FF in bytes 0 to 3. The block is AES-encrypted under the file key in CBC mode.
    /// </summary>
    private byte[] ComputePermsValue() {
        byte[] perms = new byte[16];
        perms[0] = (byte)GetOptions().GetPermissionFlags();
        perms[1] = (byte)(GetOptions().GetPermissionFlags() >> 8);
        perms[2] = (byte)(GetOptions().GetPermissionFlags() >> 16);
        perms[3] = (byte)(GetOptions().GetPermissionFlags() >> 24);
        perms[4] = 255;
        perms[5] = 255;
        perms[6] = 255;
        perms[7] = 255;
        perms[8] = (byte)(GetEncryptMetadata() ? 84 : 70);
        perms[9] = 97;
        perms[10] = 100;
        perms[11] = 98;
        perms[12] = (byte)RandomSource.Next(0, 255);
        perms[13] = (byte)RandomSource.Next(0, 255);
        perms[14] = (byte)RandomSource.Next(0, 255);
        perms[15] = (byte)RandomSource.Next(0, 255);
        return AesCipher.Encrypt(perms, (byte[])null, GetFileKey(), false, System.Security.Cryptography.CipherMode.CBC);
    }

    /// <summary>
    /// Iterative hash for revision 6. It first hashes password, salt and user value, then splits
    /// the first 32 bytes of that digest into an AES key and IV. Each round encrypts repeated
    /// copies of password, current state and user value, sums the first 16 output bytes, and uses
    /// the sum mod 3 to pick SHA-256, SHA-384 or SHA-512. That digest becomes the next state, key
    /// and IV. The output is the first 32 bytes of the last digest.
    /// </summary>
    private byte[] ComputeHashRevision6(byte[] password, byte[] salt, byte[] userValue) {
        if (password == null) {
            // A null password is hashed as an empty one rather than failing.
            password = System.Array.Empty<byte>();
        }
        byte[] block;
        System.Security.Cryptography.HashAlgorithm hash;
        int blockSize = 32;
        byte[] result, chunk;
        System.IO.MemoryStream stream;
        byte[] state;
        int offset;
        byte[] input = new byte[password.Length + salt.Length + userValue.Length];
        System.Array.Copy(password, 0, input, 0, password.Length);
        System.Array.Copy(salt, 0, input, password.Length, salt.Length);
        // User-side callers pass an empty user value, so nothing is added; owner-side callers pass
        // the 48-byte user value.
        if (userValue.Length != 0) {
            System.Array.Copy(userValue, 0, input, password.Length + salt.Length, userValue.Length);
        }
        // 64 bytes is enough for the largest digest, SHA-512, which a round may copy back into the
        // state.
        state = new byte[64];
        // The first hash uses the handler's installed algorithm, which the revision 5/6 paths set
        // to SHA-256, giving the 32 bytes split into key and IV below.
        System.Array.Copy(GetHashAlgorithm().ComputeHash(input), state, 32);
        byte[] aesKey = new byte[16];
        System.Array.Copy(state, aesKey, 16);
        byte[] iv = new byte[16];
        System.Array.Copy(state, 16, iv, 0, 16);
        result = null;
        chunk = new byte[blockSize];
        hash = null;
        // The loop runs at least 64 rounds and after that continues while the round index is below
        // the last byte of the most recent chunk plus 32. For example, if that byte is 40 when
        // checked at round 70, another round runs because 70 is less than 72.
        for (int round = 0; round < 64 || round < chunk[chunk.Length - 1] + 32; round++) {
            byte[] current = new byte[blockSize];
            // The state used as input has the length chosen in the previous round, 32 at the
            // start, then 32, 48 or 64 depending on the digest picked.
            System.Array.Copy(state, 0, current, 0, current.Length);
            block = null;
            AesCbcTransform aes = new AesCbcTransform();
            aes.SetIv(iv);
            aes.SetKey(aesKey);
            stream = new System.IO.MemoryStream();
            try {
                int written = 0;
                int sum;
                System.Collections.Generic.List<byte[]> chunks = new System.Collections.Generic.List<byte[]>();
                for (int repeat = 0; repeat < 64; repeat++) {
                    if (password.Length != 0) {
                        stream.Write(password, 0, password.Length);
                    }
                    stream.Write(current, 0, current.Length);
                    if (userValue.Length != 0) {
                        stream.Write(userValue, 0, userValue.Length);
                    }
                    stream.Position = 0L;
                    block = aes.Transform(stream);
                    if (repeat == 0) {
                        sum = 0;
                        for (int index = 0; index < 16; index++) {
                            sum += block[index];
                        }
                        // The sum of the first 16 encrypted bytes decides the digest. For example,
                        // a sum of 1000 gives 1000 % 3 = 1, so SHA-384 is used and 48 bytes of
                        // state carry over to the next round.
                        switch (sum % 3) {
                        case 0:
                            blockSize = 32;
                            hash = HashFactory.Create(DraneZo.DigestHashAlgorithm.Sha256);
                            break;
                        case 1:
                            blockSize = 48;
                            hash = HashFactory.Create(DraneZo.DigestHashAlgorithm.Sha384);
                            break;
                        case 2:
                            blockSize = 64;
                            hash = HashFactory.Create(DraneZo.DigestHashAlgorithm.Sha512);
                            break;
                        }
                    }
                    if (hash != null) {
                        // Each chunk holds only the bytes of the transform output beyond those
                        // already recorded, so together the chunks cover the output once.
                        chunk = new byte[block.Length - written];
                        System.Array.Copy(block, written, chunk, 0, chunk.Length);
                        written = block.Length;
                        chunks.Add(chunk);
                    }
                }
                if (hash != null && block != null) {
                    offset = 0;
                    foreach (byte[] part in chunks) {
                        offset += hash.TransformBlock(part, 0, part.Length, block, offset);
                    }
                    hash.TransformFinalBlock(block, offset, block.Length - offset);
                    result = hash.Hash;
                    // The new digest seeds the next round: the state takes blockSize bytes, the
                    // AES key takes bytes 0 to 15 and the IV takes bytes 16 to 31.
                    System.Array.Copy(result, 0, state, 0, blockSize);
                    System.Array.Copy(result, 0, aesKey, 0, 16);
                    System.Array.Copy(result, 16, iv, 0, 16);
                }
            } finally {
                stream.Dispose();
            }
        }
        byte[] output = new byte[32];
        // If no round set a result, the returned 32 bytes stay zero.
        if (result != null) {
            System.Array.Copy(result, 0, output, 0, 32);
        }
        return output;
    }

    /// <summary>
    /// Always returns 32 bytes: the password's first 32 bytes, with any shortfall filled from the
    /// start of passwordPadding. A 5-byte password fills bytes 0 to 4, and bytes 5 to 31 take
    /// padding bytes 0 to 26.
    /// </summary>
    private byte[] PadPassword(byte[] password) {
        byte[] padded = new byte[32];
        for (int index = 0; index < System.Math.Min(32, password.Length); index++) {
            padded[index] = password[index];
        }
        if (password.Length < 32) {
            for (int index = password.Length; index < 32; index++) {
                padded[index] = passwordPadding[index - password.Length];
            }
        }
        return padded;
    }

    /// <summary>
    /// XORs every byte with the same value, producing the derived RC4 keys used in the 19 extra
    /// passes.
    /// </summary>
    private byte[] XorBytes(byte[] data, byte value) {
        byte[] result = new byte[data.Length];
        for (int index = 0; index < data.Length; index++) {
            result[index] = (byte)(data[index] ^ value);
        }
        return result;
    }

    /// <summary>
    /// Reverses ComputeOwnerValue. Revision 2 uses one RC4 decryption with the owner key. Revision
    /// 3 and above decrypt with the key XORed by 19, then 18 down to 1, then with the plain key.
    /// The result is the padded 32-byte user password. Revisions below 2 return null.
    /// </summary>
    private byte[] RecoverUserPassword(byte[] ownerPassword, int keyLength, byte revision, byte[] ownerValue) {
        byte[] key = ComputeRc4Key(ownerPassword, keyLength, revision);
        byte[] result = null;
        if (revision == 2) {
            result = Rc4Cipher.Decrypt(ownerValue, key);
        }
        if (revision >= 3) {
            result = Rc4Cipher.Decrypt(ownerValue, XorBytes(key, 19));
            for (byte step = 18; step > 0; step--) {
                result = Rc4Cipher.Decrypt(result, XorBytes(key, step));
            }
            result = Rc4Cipher.Decrypt(result, key);
        }
        return result;
    }

    /// <summary>
    /// The recovered bytes, padding included, are turned back into text; InitializeSecurity stores
    /// that text as the options' password.
    /// </summary>
    private string RecoverUserPassword(string ownerPassword) {
        byte[] bytes = FloatComparer.ToBytes(ownerPassword, true);
        return FloatComparer.ToText(RecoverUserPassword(bytes, GetKeyLength(), GetRevision(), GetOwnerValue()));
    }

    /// <summary>
    /// The owner password is correct exactly when the user password recovered with it passes the
    /// user-password check.
    /// </summary>
    private bool IsOwnerPassword(byte[] password, int keyLength, byte revision, bool encryptMetadata, int permissions, byte[] fileId, byte[] ownerValue, byte[] userValue) {
        byte[] userPassword = RecoverUserPassword(password, keyLength, revision, ownerValue);
        return IsUserPassword(userPassword, keyLength, revision, encryptMetadata, permissions, fileId, ownerValue, userValue);
    }

    /// <summary>
    /// Revisions below 3 compare the whole arrays and require equal lengths. Revisions 3 and 4
    /// compare only the first 16 bytes, because ComputeUserValue leaves bytes 16 to 31 as zero.
    /// Revisions 5 and up compare 32 bytes, skipping the salts stored after the hash. Arrays
    /// shorter than the compared length throw IndexOutOfRangeException.
    /// </summary>
    private bool CompareKeys(int revision, byte[] expected, byte[] actual) {
        if (revision < 3 && expected.Length != actual.Length) {
            return false;
        }
        for (int length = revision < 3 ? expected.Length : revision < 5 ? 16 : 32, index = 0; index < length; index++) {
            if (expected[index] != actual[index]) {
                return false;
            }
        }
        return true;
    }

    private bool IsUserPassword(byte[] password, int keyLength, byte revision, bool encryptMetadata, int permissions, byte[] fileId, byte[] ownerValue, byte[] userValue) {
        byte[] computed = ComputeUserValue(password, keyLength, revision, encryptMetadata, permissions, fileId, ownerValue);
        return CompareKeys(revision, computed, userValue);
    }

    /// <summary>
    /// Revision 2 RC4-encrypts passwordPadding with the derived key. Later revisions hash
    /// passwordPadding followed by the file ID, RC4-encrypt the 16-byte digest, apply 19 more
    /// passes with the key XORed by 1 to 19, and return it in a 32-byte array whose last 16 bytes
    /// are zero.
    /// </summary>
    private byte[] ComputeUserValue(byte[] password, int keyLength, byte revision, bool encryptMetadata, int permissions, byte[] fileId, byte[] ownerValue) {
        byte[] result;
        byte step, index;
        byte[] key = ComputeEncryptionKey(password, keyLength, revision, encryptMetadata, permissions, fileId, ownerValue);
        if (revision == 2) {
            result = Rc4Cipher.Encrypt(passwordPadding, key);
        } else {
            GetHashAlgorithm().Initialize();
            // Passing passwordPadding as its own output buffer copies its bytes onto themselves,
            // so its contents are unchanged.
            GetHashAlgorithm().TransformBlock(passwordPadding, 0, passwordPadding.Length, passwordPadding, 0);
            if (fileId == null) {
                // A missing file ID adds nothing to the hash instead of throwing.
                fileId = new byte[0];
            }
            GetHashAlgorithm().TransformFinalBlock(fileId, 0, fileId.Length);
            byte[] encrypted = Rc4Cipher.Encrypt(GetHashAlgorithm().Hash, key);
            for (step = 0; step < 19; step++) {
                encrypted = Rc4Cipher.Encrypt(encrypted, XorBytes(key, (byte)(step + 1)));
            }
            result = new byte[32];
            encrypted.CopyTo(result, 0);
            for (index = 16; index < result.Length; index++) {
                result[index] = 0;
            }
        }
        return result;
    }

    /// <summary>
    /// Revision 5 hashes the password with bytes 40 to 47 of the user value, the key salt that
    /// TryDecryptUserKey later reads through GetKeySalt. Revision 6 takes the user value's first 32
    /// bytes as the key. Either key AES-encrypts the file key.
    /// </summary>
    private byte[] ComputeUserEncryptedKey(byte[] password) {
        byte[] key;
        if (GetRevision() < 6) {
            key = new byte[password.Length + 8];
            System.Array.Copy(password, 0, key, 0, password.Length);
            System.Array.Copy(GetUserValue(), 40, key, password.Length, 8);
            key = GetHashAlgorithm().ComputeHash(key);
        } else {
            key = new byte[32];
            System.Array.Copy(GetUserValue(), key, 32);
        }
        key = AesCipher.Encrypt(GetFileKey(), (byte[])null, key, false);
        return key;
    }

    /// <summary>
    /// The intermediate key uses the same key salt that ComputeUserValueRevision6 places at bytes
    /// 40 to 47, so TryDecryptUserKey can rebuild it.
    /// </summary>
    private byte[] ComputeUserEncryptedKeyRevision6(byte[] password, byte[] keySalt) {
        byte[] key = ComputeHashRevision6(password, keySalt, new byte[0]);
        return AesCipher.Encrypt(GetFileKey(), (byte[])null, key, false);
    }

    /// <summary>
    /// Creates 16 random bytes and hashes the password with the first 8 of them. The result is the
    /// 32-byte hash followed by all 16 bytes, so bytes 32 to 39 are the validation salt that
    /// ValidateUserPassword reads and bytes 40 to 47 are the key salt.
    /// </summary>
    private byte[] ComputeUserValueRevision5(byte[] password) {
        byte[] result = new byte[48];
        GetHashAlgorithm().Initialize();
        byte[] salts = new byte[16];
        new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(salts);
        byte[] data = new byte[password.Length + 8];
        System.Array.Copy(password, 0, data, 0, password.Length);
        System.Array.Copy(salts, 0, data, password.Length, 8);
        data = GetHashAlgorithm().ComputeHash(data);
        System.Array.Copy(data, 0, result, 0, 32);
        System.Array.Copy(salts, 0, result, 32, 16);
        return result;
    }

    /// <summary>
    /// Layout is a 32-byte hash, the fresh validation salt at bytes 32 to 39 and the caller's key
    /// salt at bytes 40 to 47, which are the offsets ExtractSalt reads.
    /// </summary>
    private byte[] ComputeUserValueRevision6(byte[] password, byte[] keySalt) {
        byte[] result = new byte[48];
        byte[] validationSalt = new byte[8];
        new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(validationSalt);
        if (password.Length > 127) {
            System.Array.Resize<byte>(ref password, 127);
        }
        System.Array.Copy(ComputeHashRevision6(password, validationSalt, new byte[0]), result, 32);
        System.Array.Copy(validationSalt, 0, result, 32, 8);
        System.Array.Copy(keySalt, 0, result, 40, 8);
        return result;
    }

    /// <summary>
    /// Hashes the padded password; revision 3 and above hash the digest 50 more times. The key is
    /// the first keyLength bytes, so keyLength cannot exceed the digest length or Array.Copy
    /// throws. For example, a keyLength of 5 keeps digest bytes 0 to 4.
    /// </summary>
    private byte[] ComputeRc4Key(byte[] password, int keyLength, byte revision) {
        byte[] padded = PadPassword(password);
        GetHashAlgorithm().Initialize();
        byte[] digest = GetHashAlgorithm().ComputeHash(padded);
        int iteration;
        if (revision >= 3) {
            for (iteration = 0; iteration < 50; iteration++) {
                digest = GetHashAlgorithm().ComputeHash(digest);
            }
        }
        byte[] key = new byte[keyLength];
        System.Array.Copy(digest, key, keyLength);
        return key;
    }

    /// <summary>
    /// RC4-encrypts the padded user password with a key derived from the owner password; revision 3
    /// and above add 19 passes with the key XORed by 1 to 19. RecoverUserPassword undoes these
    /// steps in reverse order.
    /// </summary>
    private byte[] ComputeOwnerValue(byte[] userPassword, byte[] ownerPassword, int keyLength, byte revision) {
        byte[] key = ComputeRc4Key(ownerPassword, keyLength, revision);
        byte[] result = Rc4Cipher.Encrypt(PadPassword(userPassword), key);
        if (revision >= 3) {
            for (byte step = 0; step < 19; step++) {
                result = Rc4Cipher.Encrypt(result, XorBytes(key, (byte)(step + 1)));
            }
        }
        return result;
    }

    /// <summary>
    /// Same layout as the revision 5 user value, but the hash also covers the full 48-byte user
    /// value, which must already be computed.
    /// </summary>
    private byte[] ComputeOwnerValueRevision5(byte[] password) {
        byte[] result = new byte[48];
        GetHashAlgorithm().Initialize();
        byte[] salts = new byte[16];
        new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(salts);
        byte[] data = new byte[password.Length + 8 + 48];
        System.Array.Copy(password, 0, data, 0, password.Length);
        System.Array.Copy(salts, 0, data, password.Length, 8);
        System.Array.Copy(GetUserValue(), 0, data, password.Length + 8, 48);
        data = GetHashAlgorithm().ComputeHash(data);
        System.Array.Copy(data, 0, result, 0, 32);
        System.Array.Copy(salts, 0, result, 32, 16);
        return result;
    }

    /// <summary>
    /// Like the revision 6 user value, except the iterative hash also covers the current user
    /// value, so that value must already be set.
    /// </summary>
    private byte[] ComputeOwnerValueRevision6(byte[] password, byte[] keySalt) {
        byte[] result = new byte[48];
        byte[] validationSalt = new byte[8];
        new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(validationSalt);
        if (password.Length > 127) {
            System.Array.Resize<byte>(ref password, 127);
        }
        System.Array.Copy(ComputeHashRevision6(password, validationSalt, GetUserValue()), result, 32);
        System.Array.Copy(validationSalt, 0, result, 32, 8);
        System.Array.Copy(keySalt, 0, result, 40, 8);
        return result;
    }

    /// <summary>
    /// Hashes the password, the owner value's key salt (bytes 40 to 47) and the whole user value,
    /// then AES-encrypts the file key with the digest. The owner value must already be set, as it
    /// is in BuildEncryptionDictionary.
    /// </summary>
    private byte[] ComputeOwnerEncryptedKey(byte[] password) {
        byte[] data = new byte[password.Length + 8 + 48];
        System.Array.Copy(password, 0, data, 0, password.Length);
        System.Array.Copy(GetOwnerValue(), 40, data, password.Length, 8);
        System.Array.Copy(GetUserValue(), 0, data, password.Length + 8, GetUserValue().Length);
        GetHashAlgorithm().Initialize();
        data = GetHashAlgorithm().ComputeHash(data);
        return AesCipher.Encrypt(GetFileKey(), (byte[])null, data, false);
    }

    private byte[] ComputeOwnerEncryptedKeyRevision6(byte[] password, byte[] keySalt, byte[] userValue) {
        byte[] key = ComputeHashRevision6(password, keySalt, userValue);
        return AesCipher.Encrypt(GetFileKey(), (byte[])null, key, false);
    }

    private byte[] ComputeOwnerEncryptedKey(string password) {
        return ComputeOwnerEncryptedKey(FloatComparer.ToBytes(password, true));
    }

    /// <summary>
    /// Every stored revision 5/6 value must have at least 48 bytes; shorter ones raise
    /// PdfEncryptionException before any salt is read.
    /// </summary>
    private byte[] ExtractSalt(byte[] value, int offset) {
        if (value.Length < 48) {
            throw new PdfEncryptionException(StringTable.GetString(1487450327));
        }
        byte[] salt = new byte[8];
        System.Array.Copy(value, offset, salt, 0, 8);
        return salt;
    }

    private byte[] GetValidationSalt(byte[] value) {
        return ExtractSalt(value, 32);
    }

    private byte[] GetKeySalt(byte[] value) {
        return ExtractSalt(value, 40);
    }

    /// <summary>
    /// Decrypts perms with the recovered file key. Bytes 9 to 11 must match the fixed values
    /// ComputePermsValue writes, and bytes 0 to 3 must match the flags GetPermissionFlags returns
    /// at that moment, low byte first. Any mismatch throws instead of returning false.
    /// </summary>
    private void ValidatePerms(byte[] perms, byte[] key) {
        byte[] decrypted = AesCipher.Decrypt(perms, (byte[])null, key, false);
        if (decrypted[9] != 97 || (decrypted[10] != 100 || decrypted[11] != 98)) {
            throw new PdfEncryptionException(StringTable.GetString(1487450209));
        }
        if (decrypted[0] != (GetOptions().GetPermissionFlags() & 255) || decrypted[1] != (GetOptions().GetPermissionFlags() >> 8 & 255) || decrypted[2] != (GetOptions().GetPermissionFlags() >> 16 & 255) || decrypted[3] != (GetOptions().GetPermissionFlags() >> 24 & 255)) {
            throw new PdfEncryptionException(StringTable.GetString(1487451050));
        }
    }

    /// <summary>
    /// Revision 5 hashes the password, the owner value's validation salt and the 48-byte user
    /// value. Revision 6 runs the iterative hash on the same inputs. Only the first 32 bytes are
    /// compared.
    /// </summary>
    private bool ValidateOwnerPassword(byte[] password, byte[] userValue, byte[] ownerValue) {
        GetHashAlgorithm().Initialize();
        byte[] hash;
        if (GetRevision() == 5) {
            hash = new byte[password.Length + 8 + 48];
            System.Array.Copy(password, 0, hash, 0, password.Length);
            System.Array.Copy(GetValidationSalt(ownerValue), 0, hash, password.Length, 8);
            System.Array.Copy(userValue, 0, hash, password.Length + 8, 48);
            hash = GetHashAlgorithm().ComputeHash(hash);
        } else {
            byte[] salt = new byte[8];
            System.Array.Copy(GetValidationSalt(ownerValue), salt, salt.Length);
            hash = ComputeHashRevision6(password, salt, userValue);
        }
        return CompareKeys(GetRevision(), ownerValue, hash);
    }

    /// <summary>
    /// Same pattern as the owner check, but with the user value's own validation salt and no extra
    /// data.
    /// </summary>
    private bool ValidateUserPassword(byte[] password, byte[] userValue) {
        GetHashAlgorithm().Initialize();
        byte[] hash;
        if (GetRevision() == 5) {
            hash = new byte[password.Length + 8];
            System.Array.Copy(password, 0, hash, 0, password.Length);
            System.Array.Copy(GetValidationSalt(userValue), 0, hash, password.Length, 8);
            hash = GetHashAlgorithm().ComputeHash(hash);
        } else {
            byte[] salt = new byte[8];
            System.Array.Copy(GetValidationSalt(userValue), salt, salt.Length);
            hash = ComputeHashRevision6(password, salt, new byte[0]);
        }
        return CompareKeys(GetRevision(), userValue, hash);
    }

    /// <summary>
    /// Passwords longer than 127 bytes are cut first. The owner route is tried before the user
    /// route; whichever succeeds stores the key and returns it. If neither succeeds,
    /// InvalidPasswordException is thrown.
    /// </summary>
    private byte[] ComputeAesEncryptionKey(byte[] password, byte[] userValue, byte[] ownerValue, byte[] userEncryptedKey, byte[] ownerEncryptedKey, byte[] perms) {
        if (password == null) {
            password = System.Array.Empty<byte>();
        }
        if (password.Length > 127) {
            System.Array.Resize<byte>(ref password, 127);
        }
        byte[] key;
        if (TryDecryptOwnerKey(password, userValue, ownerValue, ownerEncryptedKey, perms, out key)) {
            SetEncryptionKey(key);
            return key;
        }
        if (TryDecryptUserKey(password, userValue, userEncryptedKey, perms, out key)) {
            SetEncryptionKey(key);
            return key;
        }
        throw new DraneZo.InvalidPasswordException(StringTable.GetString(1487450284));
    }

    /// <summary>
    /// Returns false only when the password hash does not match. Once it matches, the intermediate
    /// key is built from the key salt, the encrypted user key is decrypted, and a bad perms value
    /// throws rather than returning false.
    /// </summary>
    private bool TryDecryptUserKey(byte[] password, byte[] userValue, byte[] userEncryptedKey, byte[] perms, out byte[] key) {
        key = null;
        if (!ValidateUserPassword(password, userValue)) {
            return false;
        }
        GetHashAlgorithm().Initialize();
        byte[] intermediate;
        if (GetRevision() == 5) {
            intermediate = new byte[password.Length + 8];
            System.Array.Copy(password, 0, intermediate, 0, password.Length);
            System.Array.Copy(GetKeySalt(userValue), 0, intermediate, password.Length, 8);
            intermediate = GetHashAlgorithm().ComputeHash(intermediate);
        } else {
            byte[] salt = new byte[8];
            System.Array.Copy(GetKeySalt(userValue), salt, salt.Length);
            intermediate = ComputeHashRevision6(password, salt, new byte[0]);
        }
        key = AesCipher.Decrypt(userEncryptedKey, (byte[])null, intermediate, false);
        ValidatePerms(perms, key);
        return true;
    }

    /// <summary>
    /// Mirrors TryDecryptUserKey, but uses the owner value's salts and also hashes the 48-byte user
    /// value.
    /// </summary>
    private bool TryDecryptOwnerKey(byte[] password, byte[] userValue, byte[] ownerValue, byte[] ownerEncryptedKey, byte[] perms, out byte[] key) {
        key = null;
        if (!ValidateOwnerPassword(password, userValue, ownerValue)) {
            return false;
        }
        GetHashAlgorithm().Initialize();
        byte[] intermediate;
        if (GetRevision() == 5) {
            intermediate = new byte[password.Length + 8 + 48];
            System.Array.Copy(password, 0, intermediate, 0, password.Length);
            System.Array.Copy(GetKeySalt(ownerValue), 0, intermediate, password.Length, 8);
            System.Array.Copy(userValue, 0, intermediate, password.Length + 8, 48);
            intermediate = GetHashAlgorithm().ComputeHash(intermediate);
        } else {
            byte[] salt = new byte[8];
            System.Array.Copy(GetKeySalt(ownerValue), salt, salt.Length);
            intermediate = ComputeHashRevision6(password, salt, userValue);
        }
        key = AesCipher.Decrypt(ownerEncryptedKey, (byte[])null, intermediate, false);
        ValidatePerms(perms, key);
        return true;
    }

    /// <summary>
    /// Returns a zero-filled array of the requested length holding as many leading bytes of value
    /// as fit. A null value gives all zeros.
    /// </summary>
    private byte[] ResizeArray(byte[] value, int length) {
        byte[] result = new byte[length];
        if (value != null) {
            System.Array.Copy(value, result, System.Math.Min(value.Length, length));
        }
        return result;
    }

    /// <summary>
    /// Returns true only when the length had to change, and in that case normalized holds the
    /// resized copy.
    /// </summary>
    private bool TryNormalizeKeyLength(byte[] value, int revision, out byte[] normalized) {
        normalized = null;
        if (revision <= 4 && value.Length != 32) {
            normalized = ResizeArray(value, 32);
            return true;
        }
        if (revision >= 5 && value.Length != 48) {
            normalized = ResizeArray(value, 48);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reads the crypt filter dictionary and the standard filter inside it, throwing
    /// NotSupportedException if either is missing. It then sets the algorithm from the filter's
    /// method and copies the optional filter names. The encrypt-metadata flag is only updated when
    /// the entry exists and is a boolean; otherwise the earlier value stays.
    /// </summary>
    private void ReadCryptFilters(IAttributeMap3 encryptionDictionary, int revision) {
        IAttributeMap3 filters = encryptionDictionary.Get(StringTable.GetString(1487593619)).GetStreamData();
        if (filters == null) {
            throw new System.NotSupportedException(StringTable.GetString(1487451024));
        }
        IAttributeMap3 standardFilter = filters.Get(StringTable.GetString(1487450319)).GetStreamData();
        if (standardFilter == null) {
            throw new System.NotSupportedException(StringTable.GetString(1487451131));
        }
        GetOptions().SetCryptoAlgorithm(GetCryptFilterAlgorithm(standardFilter, revision));
        if (encryptionDictionary.Contains(StringTable.GetString(1487451707))) {
            GetOptions().SetStreamFilterName(encryptionDictionary.Get(StringTable.GetString(1487451707)).ToString());
        }
        if (encryptionDictionary.Contains(StringTable.GetString(1487451768))) {
            GetOptions().SetStringFilterName(encryptionDictionary.Get(StringTable.GetString(1487451768)).ToString());
        }
        if (encryptionDictionary.Contains(StringTable.GetString(1487451097))) {
            GetOptions().SetEmbeddedFileFilterName(encryptionDictionary.Get(StringTable.GetString(1487451097)).ToString());
        }
        IPdfObject encryptMetadata = encryptionDictionary.Get(StringTable.GetString(1487451357));
        if (encryptMetadata != null) {
            IToggleable flag = encryptMetadata.GetBoolean();
            if (flag != null) {
                SetEncryptMetadata(flag.IsEnabled());
            }
        }
    }

    /// <summary>
    /// Maps the filter's method name to RC4x128, AESx128 or AESx256 and throws on any other name.
    /// The algorithm must also fit the revision: revisions 5 and up require AESx256 and lower ones
    /// reject it, so revision 4 with the AESx256 method throws.
    /// </summary>
    private DraneZo.CryptoAlgorithm GetCryptFilterAlgorithm(IAttributeMap3 filter, int revision) {
        string method = filter.Get(StringTable.GetString(1487451372)).ToString();
        DraneZo.CryptoAlgorithm algorithm;
        if (method == StringTable.GetString(1487451283)) {
            algorithm = DraneZo.CryptoAlgorithm.RC4x128;
        } else if (method == StringTable.GetString(1487451366)) {
            algorithm = DraneZo.CryptoAlgorithm.AESx128;
        } else if (method == StringTable.GetString(1487450331)) {
            algorithm = DraneZo.CryptoAlgorithm.AESx256;
        } else {
            throw new System.NotSupportedException(StringTable.GetString(1487451378));
        }
        if (revision >= 5 && algorithm != DraneZo.CryptoAlgorithm.AESx256 || revision < 5 && algorithm == DraneZo.CryptoAlgorithm.AESx256) {
            throw new System.NotSupportedException(StringTable.GetString(1487451378));
        }
        return algorithm;
    }
}
