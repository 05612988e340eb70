/*
 * Builds and validates a dictionary-backed object from three numeric entries, a header list, an
 * optional set of recipient vectors and a block of raw data. The eight-argument constructor checks
 * each value, writes the entries, and stores the data as a Flate-compressed stream on the owning
 * document. The nine-argument constructor runs that one first and then adds the recipients entry.
 * When an instance is read back instead, the getters fill their cached fields from the stored
 * entries on first use. They throw when an entry cannot be converted.
 */
using System;
using System.IO;

internal sealed class CipherParameters : FunctionBase2
{
    private INumericValue _outputKey;

    private INumericValue _inputKey;

    private IItemList3 _header;

    private IVector[] _recipients;

    private INumericValue _auxiliaryKey;

    internal CipherParameters(INodeContainer document, IBufferOperations buffer, IAnnotationCollection2 annotations,
        INumericValue inputKey, INumericValue outputKey, INumericValue auxiliaryKey, IItemList3 header,
        IVector[] recipients, byte[] data) : this(document, buffer, annotations, inputKey, outputKey, auxiliaryKey, header, data)
    {
        // The chained constructor has already appended its entries and written the stream, so a
        // null recipients array is rejected only after that work is done.
        if (recipients == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844161570));
        }

        _recipients = recipients;
        // A single recipient is stored directly and needs only a dimension of 1; its count is not
        // checked here.
        if (_recipients.Length == 1)
        {
            if (_recipients[0] == null || _recipients[0].GetDimension() != 1)
            {
                throw new ArgumentException(StringTable5.Lookup(-844164206));
            }

            Append(StringTable5.Lookup(-845003022), (PdfObject)_recipients[0]);
            return;
        }

        // Any other length, zero included, is packed into an array; an empty recipients array
        // yields an empty array entry.
        IItemList3 array = PdfObjectFactory.CreateArray(document);
        for (int i = 0; i < _recipients.Length; i++)
        {
            // Each item in the array form must be non-null with dimension 1 and count 1, and the
            // first item that fails throws before the entry is appended.
            if (_recipients[i] == null || _recipients[i].GetDimension() != 1 || _recipients[i].GetCount() != 1)
            {
                throw new ArgumentException(StringTable5.Lookup(-844164206));
            }

            array.Append((PdfObject)_recipients[i]);
        }

        Append(StringTable5.Lookup(-845003022), (PdfObject)array);
    }

    internal CipherParameters(INodeContainer document, IBufferOperations buffer, IAnnotationCollection2 annotations,
        INumericValue inputKey, INumericValue outputKey, INumericValue auxiliaryKey, IItemList3 header,
        byte[] data) : base(document, buffer, annotations)
    {
        // Every argument is checked for null before any entry is written, so a failed check leaves
        // the dictionary untouched.
        if (inputKey == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844161565));
        }

        if (outputKey == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844161560));
        }

        if (auxiliaryKey == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844161539));
        }

        if (header == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844161662));
        }

        if (data == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844161641));
        }

        // inputKey must be one of 1, 2, 4, 8, 12 or 16; for example 3 reaches the default branch
        // and throws.
        int num = inputKey.GetInt();
        switch (num)
        {
            case 1:
            case 2:
            case 4:
            case 8:
            case 12:
            case 16:
                break;
            default:
                throw new ArgumentException(StringTable5.Lookup(-844161948));
        }

        // outputKey is checked against the same set of values as inputKey.
        int num2 = outputKey.GetInt();
        switch (num2)
        {
            case 1:
            case 2:
            case 4:
            case 8:
            case 12:
            case 16:
                break;
            default:
                if (num != 24 && num != 32)
                {
                    throw new ArgumentException(StringTable5.Lookup(-844161924));
                }

                break;
        }

        // auxiliaryKey must be at least 2, so 0, 1 and negative values throw.
        if (auxiliaryKey.GetInt() < 2)
        {
            throw new ArgumentException(StringTable5.Lookup(-844161636));
        }

        // The fields are cached here so the getters return these instances without looking up the
        // entries again.
        _outputKey = outputKey;
        _inputKey = inputKey;
        _auxiliaryKey = auxiliaryKey;
        _header = header;
        Append(StringTable5.Lookup(-845037460), (PdfObject)PdfObjectFactory.CreateNumber(5));
        Append(StringTable5.Lookup(-844162013), (PdfObject)inputKey);
        Append(StringTable5.Lookup(-845034253), (PdfObject)outputKey);
        Append(StringTable5.Lookup(-844161609), (PdfObject)auxiliaryKey);
        Append(StringTable5.Lookup(-845037291), (PdfObject)header);
        // The data is first compressed by the FlateDecode transform, then written through a codec
        // of the same kind, which ties the stream's content to its declared filter.
        ICodec2 codec = ArrayFactory.Create(FilterKind.FlateDecode);
        IBlockTransform transform = CipherFactory.Create(FilterKind.FlateDecode);
        GetDocument().WriteStream(codec, this, new MemoryStream(transform.Transform(data, new object[0])));
    }

    public INumericValue GetInputKey()
    {
        // Lazy read: on first call the entry is looked up and converted to a number; a missing or
        // non-numeric entry throws instead of returning null.
        if (_inputKey == null)
        {
            _inputKey = GetEntry(StringTable5.Lookup(-844162013)).ToNumeric();
            if (_inputKey == null)
            {
                throw new InvalidOperationException(StringTable5.Lookup(-844161847));
            }
        }

        return _inputKey;
    }

    /// <summary>
    /// Same lazy pattern as GetInputKey, for the output entry.
    /// </summary>
    public INumericValue GetOutputKey()
    {
        if (_outputKey == null)
        {
            _outputKey = GetEntry(StringTable5.Lookup(-845034253)).ToNumeric();
            if (_outputKey == null)
            {
                throw new InvalidOperationException(StringTable5.Lookup(-844161804));
            }
        }

        return _outputKey;
    }

    /// <summary>
    /// Same lazy pattern as GetInputKey, for the auxiliary entry.
    /// </summary>
    public INumericValue GetAuxiliaryKey()
    {
        if (_auxiliaryKey == null)
        {
            _auxiliaryKey = GetEntry(StringTable5.Lookup(-844161609)).ToNumeric();
            if (_auxiliaryKey == null)
            {
                throw new InvalidOperationException(StringTable5.Lookup(-844161470));
            }
        }

        return _auxiliaryKey;
    }

    /// <summary>
    /// Same lazy pattern, but the entry is converted to a list rather than a number.
    /// </summary>
    public IItemList3 GetHeader()
    {
        if (_header == null)
        {
            _header = GetEntry(StringTable5.Lookup(-845037291)).ToList();
            if (_header == null)
            {
                throw new InvalidOperationException(StringTable5.Lookup(-844161871));
            }
        }

        return _header;
    }

    public IVector[] GetRecipients()
    {
        // The entry is parsed only while the cache is empty; once filled, later calls return the
        // cached array.
        if (_recipients == null && HasEntry(StringTable5.Lookup(-845003022)))
        {
            PdfObject entry = GetEntry(StringTable5.Lookup(-845003022));
            if (entry == null)
            {
                throw new InvalidOperationException(StringTable5.Lookup(-844161705));
            }

            // In the array form each element is resolved and wrapped as a vector, and each must
            // have dimension 1 and count 1, as in the constructor.
            if (entry.IsArray())
            {
                IItemList3 list = entry.ToList();
                _recipients = new IVector[list.Count()];
                for (int i = 0; i < list.Count(); i++)
                {
                    _recipients[i] = PdfObjectFactory.CreateVector(list[i].Resolve());
                    if (_recipients[i].GetDimension() != 1 || _recipients[i].GetCount() != 1)
                    {
                        throw new InvalidOperationException(StringTable5.Lookup(-844161685));
                    }
                }
            }
            else if (entry.IsName())
            {
                _recipients = new IVector[1];
                _recipients[0] = PdfObjectFactory.CreateVector(entry.Resolve());
                if (_recipients[0].GetDimension() != 1)
                {
                    throw new InvalidOperationException(StringTable5.Lookup(-844161685));
                }
            }
            else
            {
                throw new NotSupportedException(StringTable5.Lookup(-844161789));
            }
        }
        else if (!HasEntry(StringTable5.Lookup(-845003022)))
        {
            _recipients = new IVector[0];
        }

        return _recipients;
    }
}
