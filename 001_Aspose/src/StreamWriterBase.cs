/*
 * Abstract base that validates and keeps a CryptoFactory2 and a FlagOperand for subclasses. Both
 * must be non-null, and the operand's flag must be false, or the constructor throws. Unless a
 * subclass overrides them, Open returns null and Check throws NotSupportedException.
 */
using System;

internal abstract class StreamWriterBase : IOpener
{
    protected readonly CryptoFactory2 KeyInfo;

    protected readonly FlagOperand DocumentInfo;

    protected StreamWriterBase(CryptoFactory2 keyInfo, FlagOperand documentInfo)
    {
        if (keyInfo == null)
        {
            throw new ArgumentNullException(StringTable.GetString(-301651798));
        }
        if (documentInfo == null)
        {
            throw new ArgumentNullException(StringTable.GetString(-301651801));
        }
        if (documentInfo.GetFlag())
        {
            throw new ArgumentException(StringTable.GetString(-301651812), StringTable.GetString(-301651833));
        }
        this.KeyInfo = keyInfo;
        this.DocumentInfo = documentInfo;
    }

    public virtual IStreamHolder Open(CompressedImage image)
    {
        return null;
    }

    public virtual bool Check(CompressedImage image, byte[] data)
    {
        throw new NotSupportedException();
    }
}
