/*
 * Holds one of two alternatives: a recipient key value as an Asn1Tag, or an EncryptedKey. It
 * converts between that choice and a tagged object whose tag number selects the alternative. Each
 * constructor sets exactly one of the two fields. Parse maps column 0 to the key value and column
 * 1 to the encrypted key. Open writes tag 0 for the key value and tag 1 for the encrypted key.
 */
using System;

internal sealed class KeyEncryptionChoice : WritableContent, IAsn1Choice
{
    /// <summary>
    /// Field recipientKeyEncryptionKeys.
    /// </summary>
    private readonly Asn1Tag recipientKeyEncryptionKeys;

    /// <summary>Represents the encrypted key.</summary>
    private readonly EncryptedKey encryptedKey;

    /// <summary>
    /// Sets only the key-value alternative and leaves encryptedKey null, so HasEncryptedKey returns
    /// false and Open emits tag 0.
    /// </summary>
    public KeyEncryptionChoice(Asn1Tag recipientKeyEncryptionKeys)
    {
        if (recipientKeyEncryptionKeys == null)
        {
            throw new System.ArgumentNullException("recipientKeyEncryptionKeys");
        }
        this.recipientKeyEncryptionKeys = recipientKeyEncryptionKeys;
    }

    [Obsolete("Use constructor with EncryptedKey instead")]
    public KeyEncryptionChoice(EncodedBundle encryptedKey)
    {
        if (encryptedKey == null)
        {
            throw new System.ArgumentNullException("encryptedKey");
        }
        // Wraps the bundle in a new EncryptedKey, so this path ends in the same state as the
        // EncryptedKey constructor.
        this.encryptedKey = new EncryptedKey(encryptedKey);
    }

    public KeyEncryptionChoice(EncryptedKey encryptedKey)
    {
        if (encryptedKey == null)
        {
            throw new System.ArgumentNullException("encryptedKey");
        }
        this.encryptedKey = encryptedKey;
    }

    /// <summary>Returns the choice read from the given content if possible.</summary>
    /// <param name="obj">A WritableContent.</param>
    /// <returns>The parsed choice, or null.</returns>
    public static KeyEncryptionChoice Parse(WritableContent obj)
    {
        if (obj == null)
        {
            throw new System.ArgumentNullException("o");
        }

        if (obj is KeyEncryptionChoice)
        {
            return (KeyEncryptionChoice)obj;
        }

        // Input that is neither a KeyEncryptionChoice nor accepted by FromSourceStrict yields null
        // rather than an exception. A tagged value matching neither column 0 nor column 1 also
        // returns null.
        CellRangeExpression tagged = CellRangeExpression.FromSourceStrict(obj);
        if (tagged != null)
        {
            if (tagged.MatchesColumn(0))
            {
                return new KeyEncryptionChoice(Asn1Tag.amio(tagged.GetSourceChecked()));
            }
            else if (tagged.MatchesColumn(1))
            {
                return new KeyEncryptionChoice(EncryptedKey.bosu(tagged.GetSourceChecked()));
            }
        }
        return null;
    }

    public Asn1Tag GetKeyValue()
    {
        return this.recipientKeyEncryptionKeys;
    }

    /// <summary>Gets the encrypted key.</summary>
    public EncryptedKey GetEncryptedKey()
    {
        return encryptedKey;
    }

    /// <summary>Determines whether this is using an encrypted key.</summary>
    /// <returns>True if this uses an encrypted key.</returns>
    public bool HasEncryptedKey()
    {
        return encryptedKey != null;
    }

    public override BinaryObject Open()
    {
        // The key value is checked first, but because each constructor sets only one field, at
        // most one branch can apply.
        if (recipientKeyEncryptionKeys != null)
        {
            return new TaggedObject(true, 0, this.recipientKeyEncryptionKeys);
        }
        else if (encryptedKey != null)
        {
            return new TaggedObject(true, 1, this.encryptedKey);
        }
        else
        {
            // Reached only when both fields are null, which none of the constructors here allows.
            throw new System.InvalidOperationException();
        }
    }
}
