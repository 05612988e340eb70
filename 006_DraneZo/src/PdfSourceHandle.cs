using System;
using System.IO;

/// <summary>
/// An equatable wrapper for version information.
/// </summary>
internal sealed class PdfSourceHandle
{
    private readonly VersionInfo info;

    /// <summary>
    /// Initializes a new instance of the <see cref="PdfSourceHandle" /> class.
    /// </summary>
    /// <param name="info">The version information.</param>
    public PdfSourceHandle(VersionInfo info)
    {
        this.info = info;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PdfSourceHandle" /> class from a stream.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <exception cref="ArgumentMissingException">If the stream cannot be read.</exception>
    private PdfSourceHandle(Stream stream)
    {
        try
        {
            info = new VersionInfo(new AsnElement(stream));
        }
        catch (Exception ex)
        {
            // Any read or parse failure is rethrown as ArgumentMissingException with the cause
            // kept as the inner exception.
            throw new ArgumentMissingException(StringDecoder2.GetString(1581077753), ex);
        }
    }

    /// <summary>
    /// Gets the version number.
    /// </summary>
    /// <returns>The version number.</returns>
    public int GetPageCount()
    {
        // Despite the name, this returns the version number of the wrapped data.
        return info.GetVersionNumber().ToInt32();
    }

    /// <summary>
    /// Reads the wrapped object.
    /// </summary>
    /// <returns>System.Object.</returns>
    public object ReadObject()
    {
        // Empty payloads give null rather than throwing.
        NodePair3 pair = info.GetPayload();
        if (pair == null)
        {
            return null;
        }
        // Only payloads with this object identifier are decoded as certificate data; any other
        // payload is returned as it is.
        if (pair.GetFirst().DecodeObjectIdentifier() == StringDecoder2.GetString(1581106377))
        {
            try
            {
                AsnElement element = new AsnElement(Asn1Tag.Sequence);
                // The content is loaded into a fresh SEQUENCE element before it is wrapped.
                element.Load(pair.GetSecond().EncodeContent());
                return new CertificateWrapper(new ParameterBundle(element));
            }
            catch (Exception ex)
            {
                throw new ArgumentMissingException(StringDecoder2.GetString(1581077632), ex);
            }
        }
        return pair.GetSecond();
    }

    /// <summary>
    /// Checks equality of the given object with this instance.
    /// </summary>
    /// <param name="obj">the object</param>
    /// <returns>the <see cref="bool"/> value</returns>
    public override bool Equals(object obj)
    {
        if (obj == (object)this)
        {
            return true;
        }
        PdfSourceHandle other = obj as PdfSourceHandle;
        if (other == null)
        {
            return false;
        }
        return info.Equals(other.info);
    }

    /// <summary>
    /// Gets the hash code.
    /// </summary>
    /// <returns>The hash code.</returns>
    public override int GetHashCode()
    {
        return info.GetHashCode();
    }
}
