/*
 * Builds an image object from three validated numeric values, a layout list and raw bytes. Each of
 * these is stored as a named child, and the data goes Flate-encoded into the object's stream. The
 * longer constructor first runs the shorter one through this(...), then stores the parts under a
 * single child key: one part on its own, several as an array. The getters read values back lazily.
 * When a field is unset they convert the matching child and cache it, and they throw
 * InvalidOperationException if the conversion yields null.
 */
using System;

internal abstract class ImageDescriptor : ImageObjectBase
{
    private INumericValue secondaryType;
    private INumericValue primaryType;
    private INumericValue tertiaryType;
    private IMutableNodeList layout;
    private IDoubleSeries[] parts;

    internal
    ImageDescriptor (DocumentContext context, IImageProcessor processor, IDataSource2 dataSource,
                     INumericValue primary, INumericValue secondary, INumericValue tertiary,
                     IMutableNodeList layoutList, IDoubleSeries[] partList,
                     byte[] data,
                     int length) : this(context, processor, dataSource, primary, secondary, tertiary, layoutList, data, length)
    {
        // Runs after the chained constructor has already validated the rest and set the encoded
        // stream, so a null partList throws with that work done.
        if (partList == null)
        {
            throw new ArgumentNullException (StringDecoder2.GetString (1581180252));
        }

        parts = partList;
        // A single part needs only DimensionCount 1 and is stored directly, not wrapped in an
        // array.
        if (parts.Length == 1)
        {
            if (parts[0] == null || parts[0].DimensionCount() != 1)
            {
                throw new ArgumentException (StringDecoder2.GetString (1581160690));
            }

            SetChild (StringDecoder2.GetString (1580461394),
                      (IStreamObject)parts[0]);
            return;
        }

        // Several parts must each have DimensionCount 1 and UpperBoundCount 1. Three such parts
        // give a three-element array, and an empty partList gives an empty array.
        IMutableNodeList list = PdfObjectFactory.CreateArray (context);
        for (int i = 0; i < parts.Length; i++)
        {
            if (parts[i] == null || parts[i].DimensionCount() != 1 ||
                parts[i].UpperBoundCount() != 1)
            {
                throw new ArgumentException (StringDecoder2.GetString (1581160690));
            }

            list.Add ((IStreamObject)parts[i]);
        }

        SetChild (StringDecoder2.GetString (1580461394), (IStreamObject)list);
    }

    internal
    ImageDescriptor (DocumentContext context, IImageProcessor processor, IDataSource2 dataSource,
                     INumericValue primary, INumericValue secondary, INumericValue tertiary,
                     IMutableNodeList layoutList, byte[] data, int length)
        : base(context, processor, dataSource)
    {
        // Null checks run in the order primary, secondary, tertiary, layoutList, data, so the
        // first missing argument decides which exception is thrown.
        if (primary == null)
        {
            throw new ArgumentNullException (StringDecoder2.GetString (1581180241));
        }

        if (secondary == null)
        {
            throw new ArgumentNullException (StringDecoder2.GetString (1581180266));
        }

        if (tertiary == null)
        {
            throw new ArgumentNullException (StringDecoder2.GetString (1581180287));
        }

        if (layoutList == null)
        {
            throw new ArgumentNullException (StringDecoder2.GetString (1581180272));
        }

        if (data == null)
        {
            throw new ArgumentNullException (StringDecoder2.GetString (1581180165));
        }

        // Primary allows 1, 2, 4, 8, 12 and 16; secondary also allows 24 and 32, and tertiary
        // allows only 2, 4 and 8. For example, primary 8, secondary 24 and tertiary 4 pass, while
        // primary 24 throws.
        int primaryValue = primary.IntValue();
        switch (primaryValue)
        {
        case 1:
        case 2:
        case 4:
        case 8:
        case 12:
        case 16:
            break;
        default:
            throw new ArgumentException (StringDecoder2.GetString (1581161280));
        }

        int secondaryValue = secondary.IntValue();
        switch (secondaryValue)
        {
        case 1:
        case 2:
        case 4:
        case 8:
        case 12:
        case 16:
        case 24:
        case 32:
            break;
        default:
            throw new ArgumentException (StringDecoder2.GetString (1581161320));
        }

        int tertiaryValue = tertiary.IntValue();
        switch (tertiaryValue)
        {
        case 2:
        case 4:
        case 8:
            break;
        default:
            throw new ArgumentException (StringDecoder2.GetString (1581161329));
        }

        secondaryType = secondary;
        primaryType = primary;
        tertiaryType = tertiary;
        layout = layoutList;
        // The length child takes the length argument, not data.Length, and the bytes put in the
        // stream are the compressed form rather than the raw input.
        SetChild (StringDecoder2.GetString (1580231911),
                  (IStreamObject)PdfObjectFactory.CreateNumber (length));
        SetChild (StringDecoder2.GetString (1581161219), (IStreamObject)primary);
        SetChild (StringDecoder2.GetString (1580231550), (IStreamObject)secondary);
        SetChild (StringDecoder2.GetString (1581161259), (IStreamObject)tertiary);
        SetChild (StringDecoder2.GetString (1580232604), (IStreamObject)layoutList);
        IStreamFilter2 filter = ResultFactory3.CreateByKind (ObjectKind3.Flate);
        ByteCodec2 codec = ObjectFactory8.Create (ObjectKind3.Flate);
        // The Flate codec output, produced with no extra options, is wrapped in a MemoryStream and
        // handed to Source() together with the Flate filter and this object.
        Source().SetData (
            filter, this,
            new System.IO.MemoryStream (
                codec.Encode (data, Array.Empty<object>())));
    }

    public INumericValue
    GetPrimaryType()
    {
        // The value is either set by the constructor, or taken from the child on the first call
        // and reused afterwards.
        if (primaryType == null)
        {
            primaryType = GetChild (StringDecoder2.GetString (1581161219))
                              .GetSm();
            if (primaryType == null)
            {
                throw new InvalidOperationException (StringDecoder2.GetString (1581161269));
            }
        }

        return primaryType;
    }

    public INumericValue
    GetSecondaryType()
    {
        if (secondaryType == null)
        {
            secondaryType = GetChild (StringDecoder2.GetString (1580231550))
                                .GetSm();
            if (secondaryType == null)
            {
                throw new InvalidOperationException (StringDecoder2.GetString (1581161424));
            }
        }

        return secondaryType;
    }

    public INumericValue
    GetTertiaryType()
    {
        if (tertiaryType == null)
        {
            tertiaryType = GetChild (StringDecoder2.GetString (1581161259))
                               .GetSm();
            if (tertiaryType == null)
            {
                throw new InvalidOperationException (StringDecoder2.GetString (1581161356));
            }
        }

        return tertiaryType;
    }

    public IMutableNodeList
    GetLayout2()
    {
        if (layout == null)
        {
            layout = GetChild (StringDecoder2.GetString (1580232604))
                         .GetSdl();
            if (layout == null)
            {
                throw new InvalidOperationException (StringDecoder2.GetString (1581161389));
            }
        }

        return layout;
    }

    public IDoubleSeries[]
    GetParts()
    {
        // Handles three cases. If parts are unset and the key is present, they are built from the
        // child. If the key is absent, the result is an empty array that replaces any cached
        // parts. If parts are set and the key is present, the cache is returned.
        if (parts == null && ContainsKey (StringDecoder2.GetString (1580461394)))
        {
            IStreamObject entry = GetChild (StringDecoder2.GetString (1580461394));
            if (entry == null)
            {
                throw new InvalidOperationException (StringDecoder2.GetString (1581161399));
            }

            // An array child becomes one function per element, and each needs DimensionCount 1 and
            // UpperBoundCount 1, the same rule the constructor applies to several parts.
            if (entry.HasSdl())
            {
                IMutableNodeList list = entry.GetSdl();
                parts = new IDoubleSeries[list.GetCount()];
                for (int i = 0; i < list.GetCount(); i++)
                {
                    parts[i] = PdfObjectFactory.CreateFunction (list[i].GetWav());
                    if (parts[i].DimensionCount() != 1 ||
                        parts[i].UpperBoundCount() != 1)
                    {
                        throw new InvalidOperationException (
                            StringDecoder2.GetString (1581161051));
                    }
                }
            }
            else if (entry.HasWav())
            {
                // A single child is checked for DimensionCount 1 only, matching the single-part
                // rule in the constructor.
                parts = new IDoubleSeries[1];
                parts[0] = PdfObjectFactory.CreateFunction (entry.GetWav());
                if (parts[0].DimensionCount() != 1)
                {
                    throw new InvalidOperationException (
                        StringDecoder2.GetString (1581161051));
                }
            }
            else
            {
                // Any child that is neither an array nor accepted by HasWav is rejected.
                throw new NotSupportedException (StringDecoder2.GetString (1581161059));
            }
        }
        else if (!ContainsKey (StringDecoder2.GetString (1580461394)))
        {
            parts = new IDoubleSeries[0];
        }

        return parts;
    }
}
