/*
 * Builds the objects of a PDF object model through static factory methods: primitive values,
 * dictionaries, arrays, streams, numbered indirect objects, colour spaces and colours, shadings,
 * patterns, functions, fonts, document readers and writers, and conversion handlers. Many
 * composite builders register a new value through CreateDictionaryWithParent, taking the object
 * number from the context's xref GetStart() and generation 0. Colour spaces, patterns and shadings
 * then store the returned reference in a resource sub-dictionary under a name produced by
 * CreateUniqueName. Function builders write their dictionary entries, register the object and
 * resolve it back through CreateFunctionFromType, which chooses the implementation from the type
 * number just written. The static state declared here is fontMetricsCache, guarded by syncRoot,
 * and colorSpaceCache, guarded by colorCacheLock; font lookups also cache results in registries
 * reached through a context or a holder.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.IO.Compression;
using System.Text;
using System.Security.Cryptography;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Text.Json.Serialization;
using System.Text.Json;

internal sealed partial class PdfObjectFactory
{
    /// <summary>
    /// Lock object for fontMetricsCache. GetFontMetricsCached holds it for both the lookup and the
    /// insertion, so two threads asking for the same font get one TextMetrics2 instance.
    /// </summary>
    private static object syncRoot = new object();
    /// <summary>
    /// Holds one TextMetrics2 per FontDescriptor4, created on first request in
    /// GetFontMetricsCached. No method shown here removes entries, so each one lasts for the life
    /// of the process. CreateFontMetrics reads every metric it emits from this cache.
    /// </summary>
    private static DefaultValueDictionary<FontDescriptor4, TextMetrics2> fontMetricsCache = new DefaultValueDictionary<FontDescriptor4, TextMetrics2>();
    /// <summary>
    /// Maps a key built from ComputeColorKey and the colour-space kind to a colour object. It is
    /// filled only when CreateWithCache is called
    /// with useCache set.
    /// </summary>
    public static DefaultValueDictionary<long, IDataSource2> colorSpaceCache = new DefaultValueDictionary<long, IDataSource2>();
    /// <summary>
    /// Guards colorSpaceCache in CreateColorWithCache. It is a separate object from syncRoot, so
    /// colour lookups and font-metric lookups never wait on each other.
    /// </summary>
    private static readonly object colorCacheLock = new object();

    /// <summary>
    /// Builds an empty object of the requested kind. Every branch passes null or default values, so
    /// the private overloads take their no-argument constructor path. Whatever is thrown inside the
    /// switch is caught and rethrown as a single ArgumentException: the ArgumentException for None,
    /// the ArgumentOutOfRangeException for unlisted kinds, and the null-context checks of the
    /// helpers. The new message is the original message, a fixed separator and the kind's name, so
    /// callers only ever see ArgumentException.
    /// </summary>
    public static IStreamObject CreateFromToken(PdfObjectKind kind, DocumentContext context)
    {
        IStreamObject result = default(IStreamObject);
        try
        {
            switch (kind)
            {
                case PdfObjectKind.None:
                    // None is rejected explicitly; its message is formatted with the kind and then
                    // rewrapped by the catch below.
                    throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1581139515), (object)kind), StringDecoder2.GetString(1581139675));
                case PdfObjectKind.Null:
                    result = CreateNull();
                    break;
                case PdfObjectKind.String:
                    // With null text, CreateStringObject ignores the flag and encoding and builds
                    // EncodedText2 from the context alone; a null context throws there.
                    result = CreateStringObject(context, (string)null, default(bool?), default(ImageFormat2?));
                    break;
                case PdfObjectKind.Name:
                    result = CreateName(null);
                    break;
                case PdfObjectKind.Comment:
                    result = CreateComment(null);
                    break;
                case PdfObjectKind.Boolean:
                    result = CreateBoolean(default(bool?));
                    break;
                case PdfObjectKind.Array:
                    result = CreateArray(context, default(int?), (IStreamObject[])null);
                    break;
                case PdfObjectKind.Dictionary:
                    // The Dictionary kind gives a DictionaryNode built by CreateStreamDictionary
                    // with no flag.
                    result = CreateStreamDictionary(context, default(bool?));
                    break;
                case PdfObjectKind.Object:
                    // The Object kind gives an unnumbered LazyPdfObject, because both number
                    // arguments are null.
                    result = CreateDictionary(context, default(int?), default(int?), (IStreamObject)null);
                    break;
                case PdfObjectKind.Stream:
                    result = CreateStream(context, (IStreamSession)null);
                    break;
                case PdfObjectKind.Number:
                    result = CreateNumber(default(double?));
                    break;
                case PdfObjectKind.Trailer:
                    // Trailer gets a PdfDocumentStore with no document cursor; only the context is
                    // checked for null.
                    result = CreateTrailer(context, (IDocumentCursor)null);
                    break;
                case PdfObjectKind.Header:
                    result = CreateHeader();
                    break;
                default:
                    // Reached for any enum value not listed above; the catch turns this into an
                    // ArgumentException as well.
                    throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1581139692));
            }
        }
        catch (System.Exception exception)
        {
            // The new exception keeps only the text of the caught one. For example, None yields
            // the formatted None message, then the separator, then "None", since enum ToString()
            // gives the member name.
            throw new System.ArgumentException(exception.Message + StringDecoder2.GetString(1580445852) + kind.ToString());
        }
        return result;
    }

    /// <summary>
    /// Returns a KeywordLine holding a fixed decoded string; each call creates a new instance.
    /// </summary>
    public static IStreamObject CreateHeader()
    {
        return new KeywordLine(StringDecoder2.GetString(1581150210));
    }

    /// <summary>
    /// Uses the same KeywordLine type as CreateHeader, but with caller-supplied text, and exposes
    /// it through IWeighted instead of IStreamObject.
    /// </summary>
    public static IWeighted CreateHeaderValue(string value)
    {
        KeywordLine line = new KeywordLine(value);
        return line;
    }

    /// <summary>
    /// Private nullable form used by CreateFromToken. No value gives the parameterless PdfBoolean;
    /// a value goes to the one-argument constructor, which the public CreateBoolean(bool) also
    /// uses.
    /// </summary>
    private static IStreamObject CreateBoolean(bool? value)
    {
        if (!value.HasValue)
        {
            return new PdfBoolean();
        }
        return new PdfBoolean(value.Value);
    }

    /// <summary>
    /// A null text gives the parameterless TextToken3 rather than one holding null, so
    /// CreateFromToken can pass null for an empty comment.
    /// </summary>
    public static ITextNode CreateComment(string text)
    {
        if (text == null)
        {
            return new TextToken3();
        }
        return new TextToken3(text);
    }

    /// <summary>
    /// Used throughout the file for both dictionary values and type names; null selects the
    /// parameterless PathReference.
    /// </summary>
    public static INamedValue CreateName(string name)
    {
        if (name == null)
        {
            return new PathReference();
        }
        return new PathReference(name);
    }

    /// <summary>
    /// Null objects are ValueProvider2 instances; a new one is made per call.
    /// </summary>
    public static IStreamObject CreateNull()
    {
        return new ValueProvider2();
    }

    public static IFlagValue CreateBoolean(bool value)
    {
        PdfBoolean result = new PdfBoolean(value);
        return result;
    }

    /// <summary>
    /// Requires a context. Both numbers must be present for the numbered constructor; if either is
    /// missing, both are ignored. So objectNumber 5 with a null generation still yields an
    /// unnumbered LazyPdfObject, and the value argument is dropped.
    /// </summary>
    private static IChannelState CreateDictionary(DocumentContext context, int? objectNumber, int? generation, IStreamObject value)
    {
        if (context == null)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581139681));
        }
        if (!objectNumber.HasValue || !generation.HasValue)
        {
            return new LazyPdfObject(context);
        }
        return new LazyPdfObject(context, objectNumber.Value, generation.Value, value);
    }

    public static IChannelState CreateDictionary(DocumentContext context)
    {
        return CreateDictionary(context, default(int?), default(int?), (IStreamObject)null);
    }

    /// <summary>
    /// Builds a numbered LazyPdfObject with no value attached, directly and without the HasWav
    /// check done in CreateDictionaryWithParent.
    /// </summary>
    public static IChannelState CreateDictionaryWithSize(DocumentContext context, int objectNumber, int generation)
    {
        return new LazyPdfObject(context, objectNumber, generation);
    }

    /// <summary>
    /// Central registration step used by many builders below: wraps value in a numbered
    /// LazyPdfObject. Callers here pass context.GetXref().GetStart() as the object number and 0 as
    /// the generation. A value for which HasWav() reports true is rejected before anything is
    /// created.
    /// </summary>
    public static IChannelState CreateDictionaryWithParent(DocumentContext context, int objectNumber, int generation, IStreamObject value)
    {
        if (value.HasWav())
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581139613));
        }
        IChannelState reference = new LazyPdfObject(context, objectNumber, generation, value);
        // When GetAbma() returns an object, it is cast with as to LayeredContent and handed the
        // new reference through SetCachedStream, so that stream holds the reference of the object
        // wrapping it.
        if (value.GetAbma() != null)
        {
            ((object)value.GetAbma() as LayeredContent).SetCachedStream(reference);
        }
        return reference;
    }

    /// <summary>
    /// Wraps an existing object reference in a RecordIndex without registering anything new.
    /// </summary>
    public static IIndexedCollection2 CreateReference(IChannelState state)
    {
        RecordIndex index = new RecordIndex(state);
        return index;
    }

    /// <summary>
    /// Creates a new stream and fills three entries of its dictionary, obtained with GetOsu(), with
    /// a name and two zeros. It then registers the stream, passing the stream itself, cast to
    /// DocumentContext, as the context.
    /// </summary>
    public static IIndexedCollection2 CreatePageReference(DocumentContext context, out int objectNumber)
    {
        PdfStream stream = CreateStream(context);
        INamedValueMap dictionary = stream.GetOsu();
        dictionary.SetChild(StringDecoder2.GetString(1580725613), (IStreamObject)CreateName(StringDecoder2.GetString(1581158882)));
        dictionary.SetChild(StringDecoder2.GetString(1580565994), (IStreamObject)CreateNumber(0));
        dictionary.SetChild(StringDecoder2.GetString(1580231978), (IStreamObject)CreateNumber(0));
        // The object number is read before registration and passed both to the out parameter and
        // to CreateDictionaryWithParent, so the caller receives the number the new object was
        // given.
        objectNumber = context.GetXref().GetStart();
        return new RecordIndex(CreateDictionaryWithParent((DocumentContext)stream, objectNumber, 0, (IStreamObject)stream));
    }

    /// <summary>
    /// Registers a new dictionary under the next xref number first, and only then adds its three
    /// entries, the last being the target reference itself. The target is cast to DocumentContext
    /// both to build the dictionary and to register it, so it must be usable as one.
    /// </summary>
    public static IChannelState CreateAnnotationReference(IChannelState target)
    {
        DictionaryNode dictionary = new DictionaryNode((DocumentContext)target);
        IChannelState reference = CreateDictionaryWithParent((DocumentContext)target, target.GetXref().GetStart(), 0, (IStreamObject)dictionary);
        dictionary.SetChild(StringDecoder2.GetString(1580566002), (IStreamObject)new PathReference(StringDecoder2.GetString(1581165207)));
        dictionary.SetChild(StringDecoder2.GetString(1580725613), (IStreamObject)new PathReference(StringDecoder2.GetString(1580228765)));
        dictionary.SetChild(StringDecoder2.GetString(1580565818), (IStreamObject)target);
        return reference;
    }

    /// <summary>
    /// A null context throws, and null text ignores the other arguments. Otherwise the constructor
    /// is chosen by which optional values are set: neither gives (context, text); only flag gives
    /// (context, text, flag); only encoding gives (context, text, encoding); both give the
    /// four-argument form. For example, flag true with no encoding selects EncodedText2(context,
    /// text, true).
    /// </summary>
    private static ITextCursor CreateStringObject(DocumentContext context, string text, bool? flag, ImageFormat2? encoding)
    {
        if (context == null)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581139645));
        }
        if (text == null)
        {
            return new EncodedText2(context);
        }
        if (!flag.HasValue && !encoding.HasValue)
        {
            return new EncodedText2(context, text);
        }
        if (!encoding.HasValue)
        {
            return new EncodedText2(context, text, flag.Value);
        }
        if (!flag.HasValue)
        {
            return new EncodedText2(context, text, encoding.Value);
        }
        return new EncodedText2(context, text, flag.Value, encoding.Value);
    }

    /// <summary>
    /// Public entry with text and no options; a null context still throws through
    /// CreateStringObject.
    /// </summary>
    public static ITextCursor CreateStringObjectFromText(string text, DocumentContext context)
    {
        return CreateStringObject(context, text, default(bool?), default(ImageFormat2?));
    }

    /// <summary>
    /// Gives the same result as CreateFromToken with String: an EncodedText2 built only from the
    /// context.
    /// </summary>
    public static ITextCursor CreateEmptyStringObject(DocumentContext context)
    {
        return CreateStringObject(context, (string)null, default(bool?), default(ImageFormat2?));
    }

    /// <summary>
    /// Constructs directly, so the null-context check of CreateStringObject is not applied here.
    /// CreateUniqueIdentifier uses this form with flag true.
    /// </summary>
    public static ITextCursor CreateStringObjectWithFlag(string text, DocumentContext context, bool flag)
    {
        EncodedText2 result = new EncodedText2(context, text, flag);
        return result;
    }

    public static ITextCursor CreateStringObjectWithEncoding(string text, DocumentContext context, bool flag, ImageFormat2 encoding)
    {
        EncodedText2 result = new EncodedText2(context, text, flag, encoding);
        return result;
    }

    public static ITextCursor CreateStringObjectFull(string text, DocumentContext context, bool flag, ImageFormat2 encoding, bool unused)
    {
        EncodedText2 result = new EncodedText2(context, text, flag, encoding);
        return result;
    }

    /// <summary>
    /// Builds an unflagged DictionaryNode and stores typeName as a name under the same decoded key
    /// that CreatePageReference and CreatePatternContent use for their type entry.
    /// AddFormFieldEntry builds both of its dictionaries this way.
    /// </summary>
    public static INamedValueMap CreateNamedDictionary(DocumentContext context, string typeName)
    {
        INamedValueMap dictionary = CreateStreamDictionary(context, default(bool?));
        dictionary.SetChild(StringDecoder2.GetString(1580725613), (IStreamObject)CreateName(typeName));
        return dictionary;
    }

    /// <summary>
    /// Requires a context. The optional flag only chooses between the two DictionaryNode
    /// constructors, and most builders here pass no flag.
    /// </summary>
    public static INamedValueMap CreateStreamDictionary(DocumentContext context, bool? flag)
    {
        if (context == null)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581138265));
        }
        if (!flag.HasValue)
        {
            return new DictionaryNode(context);
        }
        return new DictionaryNode(context, flag.Value);
    }

    /// <summary>
    /// Private nullable form for CreateFromToken; no value gives the parameterless NumericValue4.
    /// </summary>
    private static IStreamObject CreateNumber(double? value)
    {
        if (!value.HasValue)
        {
            return new NumericValue4();
        }
        return new NumericValue4(value.Value);
    }

    /// <summary>
    /// Every numeric factory stores a double. An int always converts exactly, so CreateNumber(650)
    /// holds exactly 650.0.
    /// </summary>
    public static INumericValue CreateNumber(int value)
    {
        NumericValue4 result = new NumericValue4((double)value);
        return result;
    }

    public static INumericValue CreateRealNumber(double value)
    {
        NumericValue4 result = new NumericValue4(value);
        return result;
    }

    /// <summary>
    /// A long is converted to double, which keeps integers exact only up to 2^53; for example,
    /// 9007199254740993 is stored as 9007199254740992.
    /// </summary>
    public static INumericValue CreateLongNumber(long value)
    {
        NumericValue4 result = new NumericValue4((double)value);
        return result;
    }

    /// <summary>
    /// Widening float to double keeps the float's value exactly, including its rounding, so 0.1f is
    /// stored as about 0.100000001490116.
    /// </summary>
    public static INumericValue CreateFloatNumber(float value)
    {
        NumericValue4 result = new NumericValue4((double)value);
        return result;
    }

    /// <summary>
    /// Requires a context. A null session gives an empty LayeredContent; otherwise the stream wraps
    /// the given session.
    /// </summary>
    public static PdfStream CreateStream(DocumentContext context, IStreamSession session)
    {
        if (context == null)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581138288));
        }
        if (session == null)
        {
            return new LayeredContent(context);
        }
        return new LayeredContent(context, session);
    }

    /// <summary>
    /// Same as CreateStreamFromBytesWithSave with register false, so the stream gets no object
    /// number. CreateSampledFunction and CreateInterpolationFunction register it themselves
    /// afterwards.
    /// </summary>
    public static PdfStream CreateStreamFromBytes(DocumentContext context, ObjectKind3 kind, byte[] data)
    {
        return CreateStreamFromBytesWithSave(context, kind, data, false);
    }

    /// <summary>
    /// Encodes data with the codec that ObjectFactory8 makes for kind and pairs the result with the
    /// filter object ResultFactory3 makes for the same kind and a fresh dictionary. That content is
    /// wrapped in a stream. With register set, the stream is also registered under the next xref
    /// number; the stream is returned either way.
    /// </summary>
    public static PdfStream CreateStreamFromBytesWithSave(DocumentContext context, ObjectKind3 kind, byte[] data, bool register)
    {
        ByteCodec2 codec = ObjectFactory8.Create(kind);
        // The bytes stored are the encoded ones, not data itself. Filter and codec both come from
        // the same kind argument, so they match.
        IStreamSession session = CreateStreamContent(ResultFactory3.CreateByKind(kind), CreateStreamDictionary(context, default(bool?)), codec.Encode(data, System.Array.Empty<object>()));
        PdfStream stream = CreateStream(context, session);
        if (register)
        {
            CreateDictionaryWithParent(context, context.GetXref().GetStart(), 0, (IStreamObject)stream);
        }
        return stream;
    }

    /// <summary>
    /// MemoryStream(byte[]) uses the array as its buffer without copying it, so changes to data
    /// after this call show through the stream; the stream starts at position 0.
    /// </summary>
    public static IStreamSession CreateStreamContent(IStreamFilter2 filter, INamedValueMap dictionary, byte[] data)
    {
        CachedResourceStream result = new CachedResourceStream(filter, dictionary, new System.IO.MemoryStream(data));
        return result;
    }

    /// <summary>
    /// Takes the stream as given, at its current position, with no rewind.
    /// </summary>
    public static IStreamSession CreateStreamContentFromStream(IStreamFilter2 filter, INamedValueMap dictionary, System.IO.Stream data)
    {
        CachedResourceStream result = new CachedResourceStream(filter, dictionary, data);
        return result;
    }

    public static IMutableNodeList CreateArray(DocumentContext context)
    {
        return CreateArray(context, default(int?), (IStreamObject[])null);
    }

    /// <summary>
    /// Requires a context. capacity takes precedence: when it has a value, items are ignored, so
    /// capacity 4 with three items still gives an empty array built with capacity 4. With neither
    /// argument, the array is empty.
    /// </summary>
    private static IMutableNodeList CreateArray(DocumentContext context, int? capacity, IStreamObject[] items)
    {
        if (context == null)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581138223));
        }
        if (capacity.HasValue)
        {
            return new JsonArrayNode(context, capacity.Value);
        }
        if (items == null)
        {
            return new JsonArrayNode(context);
        }
        return new JsonArrayNode(context, items);
    }

    /// <summary>
    /// Adds one real number per value, in order. An empty array gives an empty node list, and a
    /// null array throws NullReferenceException at values.Length. The domain, range, size, encode
    /// and decode arrays below are all built here.
    /// </summary>
    public static IMutableNodeList CreateNumberArray(DocumentContext context, double[] values)
    {
        IMutableNodeList array = CreateArray(context);
        for (int index = 0; index < values.Length; index++)
        {
            array.Add((IStreamObject)CreateRealNumber(values[index]));
        }
        return array;
    }

    /// <summary>
    /// Null items are skipped rather than stored, so the result can be shorter than the sequence; a
    /// null sequence throws when enumerated.
    /// </summary>
    public static IMutableNodeList CreateArrayFromEnumerable(DocumentContext context, System.Collections.Generic.IEnumerable<IStreamObject> items)
    {
        IMutableNodeList array = CreateArray(context);
        foreach (IStreamObject item in items)
        {
            if (item == null)
            {
                continue;
            }
            array.Add(item);
        }
        return array;
    }

    /// <summary>
    /// Skips null entries, so three entries with one null give an array of two. Each value is cast
    /// to IStreamObject when added, so it must also implement that interface.
    /// </summary>
    internal static IMutableNodeList CreateArrayFromValues(DocumentContext context, IDoubleSeries[] values)
    {
        IMutableNodeList array = CreateArray(context);
        for (int count = values.Length, index = 0; index < count; index++)
        {
            if (values[index] != null)
            {
                array.Add((IStreamObject)values[index]);
            }
        }
        return array;
    }

    /// <summary>
    /// Returns an empty array with a preset capacity, through the capacity branch of CreateArray.
    /// </summary>
    internal static IMutableNodeList CreateArrayWithCapacity(DocumentContext context, int capacity)
    {
        return CreateArray(context, new int?(capacity), (IStreamObject[])null);
    }

    /// <summary>
    /// Requires a context; the cursor may be null, as CreateFromToken passes for Trailer.
    /// </summary>
    public static IStreamSurface CreateTrailer(DocumentContext context, IDocumentCursor cursor)
    {
        if (context == null)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581138379));
        }
        PdfDocumentStore store = new PdfDocumentStore(cursor, context);
        return store;
    }

    /// <summary>
    /// Builds a dictionary describing the host, which must also be an IDataStreamSource and a
    /// DocumentContext, since it is cast to both. AcroForm() is stored without a null check;
    /// SecurityKey and Contents are stored only when not null.
    /// </summary>
    public static INamedValueMap CreateAnnotationDictionary(IAnnotationHost host)
    {
        IDataStreamSource source = (IDataStreamSource)(object)host;
        INamedValueMap dictionary = CreateStreamDictionary((DocumentContext)host, default(bool?));
        dictionary.SetChild(StringDecoder2.GetString(1580247978), (IStreamObject)host.AcroForm());
        if (host.SecurityKey() != null)
        {
            dictionary.SetChild(StringDecoder2.GetString(1580230507), (IStreamObject)host.SecurityKey());
        }
        // An extra text entry is added only when the owner dictionary has the type key and that
        // entry's ToString() equals one specific decoded value; the new entry's key is that same
        // value.
        if (source.GetOwner().ContainsKey(StringDecoder2.GetString(1580725613)) && source.GetOwner()[StringDecoder2.GetString(1580725613)].ToString() == StringDecoder2.GetString(1581150574))
        {
            dictionary.SetChild(StringDecoder2.GetString(1581150574), (IStreamObject)new EncodedText2((DocumentContext)source.GetOwner(), StringDecoder2.GetString(1580706915)));
        }
        if (host.DocumentInfo() != null)
        {
            IChannelState infoReference = null;
            if (host.DocumentInfo().GetPdfValue() != null)
            {
                // Slice receives the object and generation numbers of the DocumentInfo's own PDF
                // value; a null result sends control to the else branch below.
                infoReference = host.GetXref().Slice(host.DocumentInfo().GetPdfValue().ObjectNumber(), host.DocumentInfo().GetPdfValue().Generation());
            }
            if (infoReference != null)
            {
                dictionary.SetChild(StringDecoder2.GetString(1581150246), (IStreamObject)infoReference);
            }
            else
            {
                // Fallback when the info object has no PDF value or Slice found nothing: the
                // object itself is stored instead of a reference.
                dictionary.SetChild(StringDecoder2.GetString(1581150246), (IStreamObject)host.DocumentInfo());
            }
        }
        if (host.Contents() != null)
        {
            dictionary.SetChild(StringDecoder2.GetString(1580231791), (IStreamObject)host.Contents());
        }
        return dictionary;
    }

    /// <summary>
    /// Builds the xref-backed document cursor of the kind that CreateTrailer accepts.
    /// </summary>
    public static IDocumentCursor CreateDocumentSource(DocumentContext context, IStreamReader2 reader)
    {
        XrefTable table = new XrefTable(context, reader);
        return table;
    }

    /// <summary>
    /// Reads a date from an existing string object; the overload further down also takes a
    /// DateTime.
    /// </summary>
    public static ITimestamped CreateStringTimestamp(ITextCursor text)
    {
        PdfDateValue date = new PdfDateValue(text);
        return date;
    }

    public static IAxisRange CreateRectangle(IMutableNodeList values)
    {
        Padding3 rectangle = new Padding3(values);
        return rectangle;
    }

    /// <summary>
    /// Arguments are in the order left, bottom, right, top, which is the order Padding3's
    /// constructor receives them.
    /// </summary>
    public static IAxisRange CreateRectangleFromCoordinates(DocumentContext context, double left, double bottom, double right, double top)
    {
        Padding3 rectangle = new Padding3(context, left, bottom, right, top);
        return rectangle;
    }

    public static ITimestamped CreateStringTimestamp(System.DateTime value, ITextCursor text)
    {
        PdfDateValue date = new PdfDateValue(value, text);
        return date;
    }

    /// <summary>
    /// Builds a PageTreeNode from an existing reference. The next overload builds one from a
    /// dictionary, and AddFormFieldEntry builds one from a context.
    /// </summary>
    public static IElementNode CreateFormField(IChannelState state)
    {
        PageTreeNode node = new PageTreeNode(state);
        return node;
    }

    public static IElementNode CreateFormFieldFromDictionary(INamedValueMap dictionary)
    {
        PageTreeNode node = new PageTreeNode(dictionary);
        return node;
    }

    /// <summary>
    /// Builds an OrderedMemberBuilder over a reference; the next overload builds a fresh one from a
    /// context, and the two LinkedAssociation factories below follow the same pair.
    /// </summary>
    public static ITreeNode2 CreateOutline(IChannelState state)
    {
        OrderedMemberBuilder outline = new OrderedMemberBuilder(state);
        return outline;
    }

    public static ITreeNode2 CreateOutlineRoot(DocumentContext context)
    {
        OrderedMemberBuilder outline = new OrderedMemberBuilder(context);
        return outline;
    }

    public static ITreeNode2 CreateAction(DocumentContext context)
    {
        LinkedAssociation action = new LinkedAssociation(context);
        return action;
    }

    public static ITreeNode2 CreateActionFromReference(IChannelState state)
    {
        LinkedAssociation action = new LinkedAssociation(state);
        return action;
    }

    /// <summary>
    /// Builds PageBoxes from a page tree node and returns it as the PageBoxBase type.
    /// </summary>
    public static PageBoxBase CreateDestination(IElementNode node)
    {
        PageBoxes boxes = new PageBoxes(node);
        return boxes;
    }

    /// <summary>
    /// Builds a ResourceCache3, which is one IDocumentNodeMap; the builders below write into such
    /// maps through GetBaseTarget, GetPrevious, GetNext and GetStyle.
    /// </summary>
    public static IDocumentNodeMap CreateGraphicsState(INamedValueMap dictionary)
    {
        ResourceCache3 cache = new ResourceCache3(dictionary);
        return cache;
    }

    public static IDocumentNodeMap CreateGraphicsState(DocumentContext context)
    {
        ResourceCache3 cache = new ResourceCache3(context);
        return cache;
    }

    public static IPropertyBag CreatePattern(INamedValueMap dictionary)
    {
        RecordCache cache = new RecordCache(dictionary);
        return cache;
    }

    public static IKeyedCollection CreateShading(INamedValueMap dictionary)
    {
        ColorSpaceDescriptor descriptor = new ColorSpaceDescriptor(dictionary);
        return descriptor;
    }

    /// <summary>
    /// Two ways to build a PageRenderer2: from explicit resources and a matrix, or from a page
    /// context.
    /// </summary>
    public static PageRenderer2 CreateDocumentWithPages(IPdfDocument document, IDocumentNodeMap resources, IAttributeStore attributes, IMatrix matrix)
    {
        PageRenderer2 renderer = new PageRenderer2(document, resources, attributes, matrix);
        return renderer;
    }

    public static PageRenderer2 CreateDocumentWithPages(IPdfDocument document, IPageContext page, IAttributeStore attributes)
    {
        PageRenderer2 renderer = new PageRenderer2(document, page, attributes);
        return renderer;
    }

    /// <summary>
    /// ContentStreamBuilder overloads: one from a page, the others from a stream and resources,
    /// with an optional flag passed through unchanged.
    /// </summary>
    public static INode2 CreateXObject(IPageContext page)
    {
        ContentStreamBuilder builder = new ContentStreamBuilder(page);
        return builder;
    }

    public static INode2 CreateXObject(PdfStream stream, IDocumentNodeMap resources)
    {
        ContentStreamBuilder builder = new ContentStreamBuilder(stream, resources);
        return builder;
    }

    public static INode2 CreateXObject(PdfStream stream, IDocumentNodeMap resources, bool flag)
    {
        ContentStreamBuilder builder = new ContentStreamBuilder(stream, resources, flag);
        return builder;
    }

    /// <summary>
    /// Chooses the pixel-source class for an image. A Separation colour space whose descriptor is a
    /// CmykToRgbConverter goes to MaskedPixelSource before mode is considered. Optional arguments
    /// are passed selectively: background only to BitonalImage and IndexedImage, opacity only to
    /// IndexedImage and MaskedPixelSource, and flag only to IndexedImageRenderer.
    /// </summary>
    internal static IBitmapSource CreateColorPrimitive(ImageResourceBase image, ImageCompressionMode mode, int width, int height, int bitsPerComponent, IElementVisitor2 visitor, IVectorSource vectorSource, IIndexSource indexSource, bool flag, double scaleX, double scaleY, System.Drawing.Color? background, float? opacity)
    {
        SeparationColorSpace2 separation = (object)image.ColorSpace() as SeparationColorSpace2;
        if (separation != null && (object)separation.GetDescriptor() is CmykToRgbConverter)
        {
            return new MaskedPixelSource(image, width, height, bitsPerComponent, visitor, vectorSource, indexSource, scaleX, scaleY, opacity);
        }
        // Identity and any unlisted mode both give MaskedPixelSource. For example,
        // GetColorSpaceKind returns JBIG2 for an 8-bit GrayscaleColorSpace, which selects
        // IndexedImageRenderer here.
        switch (mode)
        {
            case ImageCompressionMode.DCT:
                return new BitonalImage(image, width, height, bitsPerComponent, visitor, vectorSource, indexSource, scaleX, scaleY, background);
            case ImageCompressionMode.Flate:
                return new IndexedImage(image, width, height, bitsPerComponent, visitor, vectorSource, indexSource, scaleX, scaleY, background, opacity);
            case ImageCompressionMode.JBIG2:
                return new IndexedImageRenderer(image, width, height, bitsPerComponent, visitor, vectorSource, indexSource, flag, scaleX, scaleY);
            case ImageCompressionMode.LZW:
                return new RgbPixelFormatter(image, width, height, bitsPerComponent, visitor, vectorSource, indexSource, scaleX, scaleY);
            case ImageCompressionMode.Identity:
                return new MaskedPixelSource(image, width, height, bitsPerComponent, visitor, vectorSource, indexSource, scaleX, scaleY, opacity);
            default:
                return new MaskedPixelSource(image, width, height, bitsPerComponent, visitor, vectorSource, indexSource, scaleX, scaleY, opacity);
        }
    }

    /// <summary>
    /// Maps a colour space and a bit depth to a mode for CreateColorPrimitive. At 1 bit, LZW is
    /// chosen only for a SampledFunction whose base colour space exists and whose GetFilter() text
    /// equals one decoded value; every other 1-bit case gives DCT. At other depths,
    /// GrayscaleColorSpace and CalGrayConverter give JBIG2 and everything else gives LZW. So a
    /// 1-bit GrayscaleColorSpace gives DCT, not JBIG2, because the bit test runs first.
    /// </summary>
    internal static ImageCompressionMode GetColorSpaceKind(IImageProcessor colorSpace, int bitsPerComponent)
    {
        if (bitsPerComponent == 1)
        {
            SampledFunction indexed = (object)colorSpace as SampledFunction;
            if (indexed == null || indexed.GetBaseColorSpace() == null || !(indexed.GetBaseColorSpace().GetFilter().ToString() == StringDecoder2.GetString(1580633129)))
            {
                return ImageCompressionMode.DCT;
            }
            return ImageCompressionMode.LZW;
        }
        if (!((object)colorSpace is GrayscaleColorSpace || (object)colorSpace is CalGrayConverter))
        {
            return ImageCompressionMode.LZW;
        }
        return ImageCompressionMode.JBIG2;
    }

    /// <summary>
    /// Only the bit depth matters: exactly 1 gives Flate, and so IndexedImage in
    /// CreateColorPrimitive. Any other depth, including 0, gives Identity and so MaskedPixelSource.
    /// </summary>
    internal static ImageCompressionMode ResolveColorKind(IImageProcessor colorSpace, int bitsPerComponent)
    {
        if (bitsPerComponent != 1)
        {
            return ImageCompressionMode.Identity;
        }
        return ImageCompressionMode.Flate;
    }

    /// <summary>
    /// This helper and the next two share the signature of GetColorSpaceKind but ignore both
    /// arguments and return Identity, which CreateColorPrimitive turns into a MaskedPixelSource.
    /// </summary>
    internal static ImageCompressionMode GetDefaultColorKind(IImageProcessor colorSpace, int bitsPerComponent)
    {
        return ImageCompressionMode.Identity;
    }

    internal static ImageCompressionMode GetFallbackColorKind(IImageProcessor colorSpace, int bitsPerComponent)
    {
        return ImageCompressionMode.Identity;
    }

    internal static ImageCompressionMode GetPassThroughColorKind(IImageProcessor colorSpace, int bitsPerComponent)
    {
        return ImageCompressionMode.Identity;
    }

    /// <summary>
    /// The object is produced by the delegate from ResourceLoader7.GetLoader(), called with
    /// ResourceLoader7.GetContext(), a fixed string and the host. Its return is cast to ISaver, so
    /// any other result throws InvalidCastException.
    /// </summary>
    public static ISaver CreateAnnotationSource(IAnnotationHost host)
    {
        return (ISaver)ResourceLoader7.GetLoader().Invoke(ResourceLoader7.GetContext(), "okJ5WCi+'8", new object[] { host });
    }

    /// <summary>
    /// Groups the conformance formats. PDF/A parts 1, 2 and 3 each get their own handler class,
    /// built with a new DocumentInfoWriter and the optional auto-tagger, and ZUGFeRD joins part 3.
    /// The PDF/X formats get a writer but never an auto-tagger, PDF/UA gets only the auto-tagger,
    /// and the plain version numbers get a ConversionReportWriter. Any format not listed throws a
    /// plain System.Exception naming it.
    /// </summary>
    public static IFormatConverter CreateComplianceHandler(DraneZo.PdfFormat format, DraneZo.AutoTaggingSettings settings)
    {
        switch (format)
        {
            case DraneZo.PdfFormat.PDF_A_1A:
            case DraneZo.PdfFormat.PDF_A_1B:
                return new PdfComplianceFixer(new DocumentInfoWriter(), CreateAutoTagger(settings));
            case DraneZo.PdfFormat.PDF_A_2A:
            case DraneZo.PdfFormat.PDF_A_2B:
            case DraneZo.PdfFormat.PDF_A_2U:
                return new PdfaEmbeddedFileRule(new DocumentInfoWriter(), CreateAutoTagger(settings));
            case DraneZo.PdfFormat.PDF_A_3A:
            case DraneZo.PdfFormat.PDF_A_3B:
            case DraneZo.PdfFormat.PDF_A_3U:
            case DraneZo.PdfFormat.ZUGFeRD:
                return new ZugferdCompliance(new DocumentInfoWriter(), CreateAutoTagger(settings));
            case DraneZo.PdfFormat.PDF_A_4:
            case DraneZo.PdfFormat.PDF_A_4E:
            case DraneZo.PdfFormat.PDF_A_4F:
                // The writer argument is null for all PDF/A-4 variants; only the auto-tagger is
                // supplied.
                return new PdfaConversionProcessor(null, CreateAutoTagger(settings));
            case DraneZo.PdfFormat.PDF_X_1A_2001:
                return new PdfxConverter(new PdfInfoWriter(), null);
            case DraneZo.PdfFormat.PDF_X_1A:
                return new PdfxConverter(new MetadataWriter(), null);
            case DraneZo.PdfFormat.PDF_X_3:
                return new PdfxConverter(new DocumentInfoSetter(), null);
            case DraneZo.PdfFormat.PDF_X_4:
                {
                    // One DocumentInfoWriter4 instance fills both constructor slots, so both roles
                    // share its state; the other PDF/X cases pass null for the second slot.
                    DocumentInfoWriter4 writer = new DocumentInfoWriter4();
                    return new PdfxConverter(writer, writer);
                }
            case DraneZo.PdfFormat.PDF_UA_1:
                return new PdfUaConverter(CreateAutoTagger(settings));
            case DraneZo.PdfFormat.PDF_E_1:
                {
                    // As with PDF/X-4, a single XmpMetadataWriter serves both constructor
                    // arguments.
                    XmpMetadataWriter writer = new XmpMetadataWriter();
                    return new PdfConformanceValidator(writer, writer);
                }
            case DraneZo.PdfFormat.v_1_0:
            case DraneZo.PdfFormat.v_1_1:
            case DraneZo.PdfFormat.v_1_2:
            case DraneZo.PdfFormat.v_1_3:
            case DraneZo.PdfFormat.v_1_4:
            case DraneZo.PdfFormat.v_1_5:
            case DraneZo.PdfFormat.v_1_6:
            case DraneZo.PdfFormat.v_1_7:
            case DraneZo.PdfFormat.v_2_0:
                // Plain version targets ignore settings entirely, so no auto-tagger is created.
                return new ConversionReportWriter();
            default:
                throw new System.Exception(string.Format(StringDecoder2.GetString(1581138414), (object)format));
        }
    }

    /// <summary>
    /// Returns null unless settings exist and EnableAutoTagging is true. Each call builds a new
    /// AutoTaggingProcessor with its own PageContentCleaner.
    /// </summary>
    private static IAutoTagger CreateAutoTagger(DraneZo.AutoTaggingSettings settings)
    {
        if (settings == null)
        {
            return null;
        }
        if (!settings.EnableAutoTagging)
        {
            return null;
        }
        return new AutoTaggingProcessor(new PageContentCleaner());
    }

    /// <summary>
    /// Picks the handler for the fixup, then configures it in a fixed order: document, writer,
    /// arguments. An unsupported fixup throws before any setter runs, so no handler is left partly
    /// configured.
    /// </summary>
    public static IDocumentHolder CreateFixupHandler(DraneZo.Fixup fixup, DraneZo.Document document, System.Xml.XmlTextWriter writer, object[] arguments)
    {
        IDocumentHolder handler;
        switch (fixup)
        {
            case DraneZo.Fixup.RotatePagesToLandscape:
                handler = new PageRotator();
                break;
            case DraneZo.Fixup.RotatePagesToPortrait:
                handler = new PageRotationJob();
                break;
            default:
                throw new System.Exception(StringDecoder2.GetString(1581138317));
        }
        handler.SetDocument(document);
        handler.SetWriter(writer);
        handler.SetArguments(arguments);
        return handler;
    }

    /// <summary>
    /// Wraps PdfObjectSerializer.Instance, so every ObjectSerializer2 made here shares that one
    /// serializer.
    /// </summary>
    public static IAsyncWriter CreateDefaultFontSet()
    {
        return new ObjectSerializer2(PdfObjectSerializer.Instance);
    }

    public static IOptions CreateEmptyTable()
    {
        return new DefaultOptions();
    }

    /// <summary>
    /// Builds a FontFileInfo for a token kind; kind is passed through unchanged.
    /// </summary>
    public static IMetadataNode CreateTokenObject(PdfObjectKind kind)
    {
        FontFileInfo info = new FontFileInfo(kind);
        return info;
    }

    /// <summary>
    /// All CreateEncryptedDocument overloads construct PdfDocument2 and differ only in which
    /// constructor they reach; the stream and path forms pass their inputs straight on.
    /// </summary>
    public static IDataStreamSource CreateEncryptedDocument(System.IO.Stream stream)
    {
        PdfDocument2 document = new PdfDocument2(stream);
        return document;
    }

    public static IDataStreamSource CreateEncryptedDocument(System.IO.Stream stream, DraneZo.Security.CertificateEncryptionOptions options)
    {
        PdfDocument2 document = new PdfDocument2(stream, options);
        return document;
    }

    internal static IDataStreamSource CreateEncryptedDocument(System.IO.Stream stream, bool flag, DraneZo.Security.CertificateEncryptionOptions options)
    {
        PdfDocument2 document = new PdfDocument2(stream, flag, options);
        return document;
    }

    internal static IDataStreamSource CreateEncryptedDocument(System.IO.Stream stream, bool flag)
    {
        PdfDocument2 document = new PdfDocument2(stream, flag);
        return document;
    }

    /// <summary>
    /// Goes to the five-argument constructor with no certificate options; the overload below does
    /// the same with the flag fixed at false.
    /// </summary>
    public static IDataStreamSource CreateEncryptedDocument(System.IO.Stream stream, string password, bool flag, DraneZo.Security.ICustomSecurityHandler handler)
    {
        PdfDocument2 document = new PdfDocument2(stream, password, flag, handler, (DraneZo.Security.CertificateEncryptionOptions)null);
        return document;
    }

    public static IDataStreamSource CreateEncryptedDocument(System.IO.Stream stream, string password, DraneZo.Security.ICustomSecurityHandler handler)
    {
        PdfDocument2 document = new PdfDocument2(stream, password, false, handler, (DraneZo.Security.CertificateEncryptionOptions)null);
        return document;
    }

    public static IDataStreamSource CreateEncryptedDocument(System.IO.Stream stream, DraneZo.PdfVersion version)
    {
        PdfDocument2 document = new PdfDocument2(stream, version);
        return document;
    }

    public static IDataStreamSource CreateEncryptedDocument(string path)
    {
        PdfDocument2 document = new PdfDocument2(path);
        return document;
    }

    public static IDataStreamSource CreateEncryptedDocument(string path, DraneZo.Security.CertificateEncryptionOptions options)
    {
        PdfDocument2 document = new PdfDocument2(path, options);
        return document;
    }

    public static IDataStreamSource CreateEncryptedDocument(string path, string password, DraneZo.Security.ICustomSecurityHandler handler)
    {
        PdfDocument2 document = new PdfDocument2(path, password, handler);
        return document;
    }

    /// <summary>
    /// In streaming mode, the reader opens the path itself. Otherwise the whole file is copied into
    /// memory in 1024-byte chunks until the running total equals the file length, for example 1024,
    /// 1024 and 452 bytes for a 2500-byte file. The file is closed by the using block before the
    /// reader is built over the copy.
    /// </summary>
    public static IStreamReader2 OpenDocumentFile(string path)
    {
        if (ConfigDefaults.DefaultKind == ConfigDefaults.LoadMode.Streaming)
        {
            return new PdfTokenReader(path);
        }
        byte[] buffer = new byte[1024];
        System.IO.Stream memory = new System.IO.MemoryStream();
        using (System.IO.Stream file = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read))
        {
            for (int total = 0; total != file.Length;)
            {
                int read = file.Read(buffer, 0, 1024);
                memory.Write(buffer, 0, read);
                total += read;
            }
        }
        // Writing leaves the memory stream positioned at its end; rewinding lets the reader start
        // at byte 0.
        memory.Seek(0, System.IO.SeekOrigin.Begin);
        return new PdfTokenReader(memory);
    }

    /// <summary>
    /// Default form: keeps the stream open and reads fully. The Lazy and closeStream variants below
    /// change one of these two choices.
    /// </summary>
    public static IStreamReader2 OpenDocumentStream(System.IO.Stream stream)
    {
        return OpenDocumentStream(stream, false, false);
    }

    public static IStreamReader2 OpenDocumentStreamLazy(System.IO.Stream stream)
    {
        return OpenDocumentStream(stream, false, true);
    }

    public static IStreamReader2 OpenDocumentStream(System.IO.Stream stream, bool closeStream)
    {
        return OpenDocumentStream(stream, closeStream, false);
    }

    /// <summary>
    /// Copies a FileStream into memory only when streaming mode is off and
    /// MemoryLimit.IsOverThreshold returns true for its length; every other stream goes to the
    /// reader as is. An OutOfMemoryException in the copy block is swallowed. The method then falls
    /// back to reading the original stream directly, which still honours closeStream.
    /// </summary>
    public static IStreamReader2 OpenDocumentStream(System.IO.Stream stream, bool closeStream, bool lazy)
    {
        if (stream is System.IO.FileStream && ConfigDefaults.DefaultKind != ConfigDefaults.LoadMode.Streaming && MemoryLimit.GetInstance().IsOverThreshold(stream.Length))
        {
            try
            {
                int length = (int)stream.Length;
                byte[] data = new byte[length];
                stream.Read(data, 0, length);
                System.IO.Stream memory = new System.IO.MemoryStream(data);
                // The original is disposed only after its bytes are in memory. The reader then
                // gets true as its third argument, whereas the fallback passes closeStream.
                if (closeStream)
                {
                    stream.Dispose();
                }
                return new PdfTokenReader(memory, (lazy ? PdfTokenReader.ReadMode.Lazy : PdfTokenReader.ReadMode.Full), true);
            }
            catch (System.OutOfMemoryException) { }
        }
        // Fallback path, also reached after an OutOfMemoryException above; in both paths the read
        // mode follows lazy.
        return new PdfTokenReader(stream, (lazy ? PdfTokenReader.ReadMode.Lazy : PdfTokenReader.ReadMode.Full), closeStream);
    }

    /// <summary>
    /// Builds a StreamDocumentWriter from a stream, or below from a path; the host is passed
    /// through.
    /// </summary>
    public static ISaveable CreateWriterFromStream(System.IO.Stream stream, IAnnotationHost host)
    {
        StreamDocumentWriter writer = new StreamDocumentWriter(stream, host);
        return writer;
    }

    public static ISaveable CreateWriterFromFile(string path, IAnnotationHost host)
    {
        StreamDocumentWriter writer = new StreamDocumentWriter(path, host);
        return writer;
    }

    /// <summary>
    /// The path and stream overloads all build BinaryStreamWriter; the MemoryStream overload is
    /// cast to Stream and ends in the same constructor.
    /// </summary>
    public static IByteWriter CreateTextReader(string path)
    {
        BinaryStreamWriter writer = new BinaryStreamWriter(path);
        return writer;
    }

    public static IByteWriter CreateStreamReader(System.IO.MemoryStream stream)
    {
        BinaryStreamWriter writer = new BinaryStreamWriter((System.IO.Stream)stream);
        return writer;
    }

    public static IByteWriter CreateStreamReader(System.IO.Stream stream)
    {
        BinaryStreamWriter writer = new BinaryStreamWriter(stream);
        return writer;
    }

    public static IFilterCheck CreateBitmapEntry(int flags)
    {
        FlagSet flagSet = new FlagSet(flags);
        return flagSet;
    }

    /// <summary>
    /// Builds a two-entry array holding one identifier string object. The input text joins the
    /// current UTC time, the seed and a new GUID, so the seed alone does not make the result
    /// repeatable. It is encoded with Encoding.Default and hashed with the algorithm
    /// DigestAlgorithms creates for Sha512. Each digest byte becomes one char with the same code (0
    /// to 255), so a SHA-512 digest gives 64 characters.
    /// </summary>
    public static IMutableNodeList CreateUniqueIdentifier(DocumentContext context, long seed)
    {
        System.DateTime now = System.DateTime.UtcNow;
        System.Guid guid = System.Guid.NewGuid();
        System.Security.Cryptography.HashAlgorithm hash = DigestAlgorithms.CreateHashAlgorithm(DraneZo.DigestHashAlgorithm.Sha512);
        string source = now.ToString() + seed.ToString() + guid.ToString();
        byte[] digest = hash.ComputeHash(System.Text.Encoding.Default.GetBytes(source));
        string identifier = string.Empty;
        foreach (byte value in digest)
        {
            identifier += (char)value;
        }
        IMutableNodeList array = CreateArray(context);
        // The string object is created with flag true, and the same instance is added twice, so
        // both array entries refer to one object.
        ITextCursor text = CreateStringObjectWithFlag(identifier, context, true);
        array.Add((IStreamObject)text);
        array.Add((IStreamObject)text);
        return array;
    }

    /// <summary>
    /// Passes the context, encryption dictionary, password, custom handler and certificate options
    /// unchanged to EncryptionHandler2.
    /// </summary>
    public static ISecurityHandler CreateSecurityHandler(DocumentContext context, INamedValueMap dictionary, string password, DraneZo.Security.ICustomSecurityHandler handler, DraneZo.Security.CertificateEncryptionOptions options)
    {
        EncryptionHandler2 result = new EncryptionHandler2(context, dictionary, password, handler, options);
        return result;
    }

    public static IDocumentNode CreateDocumentNode(IChannelState state)
    {
        DocumentNode node = new DocumentNode(state);
        return node;
    }

    public static IObjectDictionary CreatePropertyObject(DocumentContext context)
    {
        LazyPropertyObject result = new LazyPropertyObject(context);
        return result;
    }

    public static IObjectDictionary CreatePropertyObject(INamedValueMap dictionary)
    {
        LazyPropertyObject result = new LazyPropertyObject(dictionary);
        return result;
    }

    public static IPropertyHolder CreateExtendedGraphicsState(IChannelState state)
    {
        ExtendedGraphicsState result = new ExtendedGraphicsState(state);
        return result;
    }

    /// <summary>
    /// The PdfDocument4 overloads mirror the CreateEncryptedDocument set: version, path or stream,
    /// optionally with certificate options, a password with a custom handler, or, in the internal
    /// forms, an extra flag.
    /// </summary>
    public static IDocumentSaver CreateDocumentSaver(DraneZo.PdfVersion version)
    {
        PdfDocument4 document = new PdfDocument4(version);
        return document;
    }

    /// <summary>
    /// Unlike CreateDocumentSaver(version), this builds a PdfDocument3.
    /// </summary>
    public static IInputSource CreateInputSource(DraneZo.PdfVersion version)
    {
        PdfDocument3 document = new PdfDocument3(version);
        return document;
    }

    public static IDocumentSaver CreateDocumentSaver(string path)
    {
        PdfDocument4 document = new PdfDocument4(path);
        return document;
    }

    public static IDocumentSaver CreateDocumentSaver(string path, DraneZo.Security.CertificateEncryptionOptions options)
    {
        PdfDocument4 document = new PdfDocument4(path, options);
        return document;
    }

    public static IDocumentSaver CreateDocumentSaver(string path, string password, DraneZo.Security.ICustomSecurityHandler handler)
    {
        PdfDocument4 document = new PdfDocument4(path, password, handler);
        return document;
    }

    public static IDocumentSaver CreateDocumentSaver(System.IO.Stream stream)
    {
        PdfDocument4 document = new PdfDocument4(stream);
        return document;
    }

    public static IDocumentSaver CreateDocumentSaver(System.IO.Stream stream, DraneZo.Security.CertificateEncryptionOptions options)
    {
        PdfDocument4 document = new PdfDocument4(stream, options);
        return document;
    }

    internal static IDocumentSaver CreateDocumentSaver(System.IO.Stream stream, bool flag)
    {
        PdfDocument4 document = new PdfDocument4(stream, flag);
        return document;
    }

    internal static IDocumentSaver CreateDocumentSaver(System.IO.Stream stream, bool flag, DraneZo.Security.CertificateEncryptionOptions options)
    {
        PdfDocument4 document = new PdfDocument4(stream, flag, options);
        return document;
    }

    public static IDocumentSaver CreateDocumentSaver(System.IO.Stream stream, string password, bool flag, DraneZo.Security.ICustomSecurityHandler handler)
    {
        PdfDocument4 document = new PdfDocument4(stream, password, flag, handler);
        return document;
    }

    public static IDocumentSaver CreateDocumentSaver(System.IO.Stream stream, string password, DraneZo.Security.ICustomSecurityHandler handler)
    {
        PdfDocument4 document = new PdfDocument4(stream, password, handler);
        return document;
    }

    /// <summary>
    /// Builds a SecuredPdfDocument from a stream, a path, or a version with three strings passed in
    /// order.
    /// </summary>
    public static IPdfDocument CreateSecuredDocument(System.IO.Stream stream)
    {
        SecuredPdfDocument document = new SecuredPdfDocument(stream);
        return document;
    }

    public static IPdfDocument CreateSecuredDocument(DraneZo.PdfVersion version, string first, string second, string third)
    {
        SecuredPdfDocument document = new SecuredPdfDocument(version, first, second, third);
        return document;
    }

    public static IPdfDocument CreateSecuredDocument(string path)
    {
        SecuredPdfDocument document = new SecuredPdfDocument(path);
        return document;
    }

    /// <summary>
    /// Adds a field structure to the document. It registers a typed dictionary holding name, then
    /// registers a second typed dictionary. A new PageTreeNode and the second dictionary's
    /// reference are put into the first. Finally, the owner's entry under the key that
    /// CreateAnnotationDictionary writes AcroForm into is set to the first reference. The source is
    /// cast to DocumentContext, so it must be one.
    /// </summary>
    public static void AddFormFieldEntry(IDataStreamSource source, string name)
    {
        INamedValueMap field = CreateNamedDictionary((DocumentContext)source, StringDecoder2.GetString(1580205827));
        field.SetChild(StringDecoder2.GetString(1581236023), (IStreamObject)CreateName(name));
        // Each registration reads GetStart() again rather than reusing one value.
        IChannelState fieldReference = CreateDictionaryWithParent((DocumentContext)source, source.GetXref().GetStart(), 0, (IStreamObject)field);
        INamedValueMap child = CreateNamedDictionary((DocumentContext)source, StringDecoder2.GetString(1580205862));
        IChannelState childReference = CreateDictionaryWithParent((DocumentContext)source, source.GetXref().GetStart(), 0, (IStreamObject)child);
        IElementNode node = new PageTreeNode((DocumentContext)source);
        field.SetChild(StringDecoder2.GetString(1580717382), (IStreamObject)node);
        // The key for the child reference is the same decoded string used as the child
        // dictionary's type name.
        field.SetChild(StringDecoder2.GetString(1580205862), (IStreamObject)childReference);
        source.GetOwner().SetChild(StringDecoder2.GetString(1580247978), (IStreamObject)fieldReference);
    }

    /// <summary>
    /// Reads the second entry as a name, parses it into a FilterKind and builds the matching decode
    /// source over the whole list. An unlisted kind, a list with fewer than two entries, or any
    /// exception while reading or parsing the entry all end in the same ArgumentException, since
    /// the catch replaces every exception.
    /// </summary>
    public static ICollectionSource CreateOperator(IMutableNodeList values)
    {
        try
        {
            switch (PdfUtility.ParseFilterKind(values[1].GetYuv().GetValue()))
            {
                case FilterKind.Flate:
                    return new FlateDecodeSource(values);
                case FilterKind.LZW:
                    return new LzwDecodeSource(values);
                case FilterKind.ASCIIHex:
                    return new AsciiHexDecodeSource(values);
                case FilterKind.ASCII85:
                    return new Ascii85DecodeSource(values);
                case FilterKind.RunLength:
                    return new RunLengthDecodeSource(values);
                case FilterKind.CCITTFax:
                    return new CcittFaxDecodeSource(values);
                case FilterKind.DCT:
                    return new DctDecodeSource(values);
                case FilterKind.JBIG2:
                    return new Jbig2DecodeSource(values);
            }
            throw new System.ArgumentOutOfRangeException();
        }
        catch
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581138329));
        }
    }

    /// <summary>
    /// Uses every record the host's xref returns from GetRange. The overloads below take the
    /// records from the caller and, in one case, an extra flag.
    /// </summary>
    public static IStreamSurface CreateTrailerForHost(IAnnotationHost host, INamedValueMap dictionary)
    {
        QirHashSet records = host.GetXref().GetRange();
        PdfDocumentStore store = new PdfDocumentStore((System.Collections.Generic.IEnumerable<RecordHeader6>)records, dictionary, host);
        return store;
    }

    public static IStreamSurface CreateTrailerForHost(IAnnotationHost host, INamedValueMap dictionary, System.Collections.Generic.IEnumerable<RecordHeader6> records)
    {
        PdfDocumentStore store = new PdfDocumentStore(records, dictionary, host);
        return store;
    }

    /// <summary>
    /// Null passes through. Otherwise every occurrence of one fixed decoded string is removed, not
    /// only leading or trailing ones. CreateFontGlyphs applies this to the font's Author() text
    /// before making a name.
    /// </summary>
    public static string StripSeparators(string value)
    {
        if (value == null)
        {
            return value;
        }
        return value.Replace(StringDecoder2.GetString(1580706615), string.Empty);
    }

    /// <summary>
    /// Builds an AnnotationWrapper2 over an existing reference; CreateFontGlyphs and
    /// CreateFontMetrics build the same class from computed values.
    /// </summary>
    public static IDocumentElement CreateFontElement(IFontHost host, IChannelState state)
    {
        AnnotationWrapper2 element = new AnnotationWrapper2(host, state);
        return element;
    }

    /// <summary>
    /// Builds a TextMeasurer7 from a reference, or below from a context and a FontDescriptor4;
    /// ResolveFontDescriptor uses the first form for one subtype.
    /// </summary>
    public static IFontHost CreateTextMeasurer(IChannelState state)
    {
        TextMeasurer7 measurer = new TextMeasurer7(state);
        return measurer;
    }

    public static IFontHost CreateTextMeasurer(DocumentContext context, FontDescriptor4 font)
    {
        TextMeasurer7 measurer = new TextMeasurer7(context, font);
        return measurer;
    }

    /// <summary>
    /// Finds the part with the given family name via FindFont, which throws when none matches, then
    /// builds descriptor values with CreateFontGlyphs.
    /// </summary>
    public static IDocumentElement LoadFontElement(IFontHost host, string path, string familyName)
    {
        OpenTypeFont font = (OpenTypeFont)(object)FindFont(path, familyName);
        return CreateFontGlyphs(font, host);
    }

    /// <summary>
    /// parts[index] throws IndexOutOfRangeException when index is outside the archive's parts.
    /// </summary>
    public static IDocumentElement LoadFontElement(IFontHost host, string path, int index)
    {
        FontFile2[] parts = ((IPartsProvider)new FontArchive((StreamSource2)new FileStreamSource(path))).GetParts();
        OpenTypeFont font = (OpenTypeFont)(object)PdfElement.FromSource(parts[index]);
        return CreateFontGlyphs(font, host);
    }

    /// <summary>
    /// Treats the whole file as one TrueType font through LoadFontFromFile before building
    /// descriptor values.
    /// </summary>
    public static IDocumentElement CreateFontGlyphs(IFontHost host, string path)
    {
        OpenTypeFont font = (OpenTypeFont)(object)LoadFontFromFile(path);
        return CreateFontGlyphs(font, host);
    }

    /// <summary>
    /// Produces descriptor values in units of 1/1000 em. Each bounding-box coordinate, the ascender
    /// and the descender is divided by GetUnitsPerEm(), multiplied by 1000 and cast to int. For
    /// example, an ascender of 1854 and a descender of -434 at 2048 units per em become 905 and
    /// -211, since the cast truncates toward zero. Flags are always Nonsymbolic, and the last two
    /// values are the fixed numbers 650 and 0.
    /// </summary>
    public static IDocumentElement CreateFontGlyphs(OpenTypeFont font, IFontHost host)
    {
        IMutableNodeList boundingBox = CreateArray((DocumentContext)host);
        // The order is xMin, yMin, xMax, yMax.
        boundingBox.AddRange(new IStreamObject[]
        {
            CreateNumber((int)(font.FontSet().GetBoundingBox().GetXMin() / font.FontSet().GetUnitsPerEm() * 1000d)),
            CreateNumber((int)(font.FontSet().GetBoundingBox().GetYMin() / font.FontSet().GetUnitsPerEm() * 1000d)),
            CreateNumber((int)(font.FontSet().GetBoundingBox().GetXMax() / font.FontSet().GetUnitsPerEm() * 1000d)),
            CreateNumber((int)(font.FontSet().GetBoundingBox().GetYMax() / font.FontSet().GetUnitsPerEm() * 1000d))
        });
        INumericValue italicAngle = null;
        if (font.GetTables().GetPostTable() != null)
        {
            // The int cast drops any fractional part of the angle; without a post table the angle
            // is 0.
            italicAngle = CreateNumber((int)font.GetTables().GetPostTable().GetItalicAngle());
        }
        else
        {
            italicAngle = CreateNumber(0);
        }
        INumericValue ascent = CreateNumber((int)((double)font.GetTables().GetHheaTable().GetAscender() / (double)font.FontSet().GetUnitsPerEm() * 1000d));
        INumericValue descent = CreateNumber((int)((double)font.GetTables().GetHheaTable().GetDescender() / (double)font.FontSet().GetUnitsPerEm() * 1000d));
        INamedValue fontName = CreateName(StripSeparators(font.Author()));
        return new AnnotationWrapper2(host, fontName, FontFlags.Nonsymbolic, boundingBox, italicAngle, ascent, descent, CreateNumber(650), CreateNumber(0));
    }

    /// <summary>
    /// Same computation as the previous overload, except that the flags follow symbolic and the
    /// italic angle is read straight from the post table with no fallback to 0.
    /// </summary>
    public static IDocumentElement CreateFontGlyphs(OpenTypeFont font, IFontHost host, bool symbolic)
    {
        IMutableNodeList boundingBox = CreateArray((DocumentContext)host);
        boundingBox.AddRange(new IStreamObject[]
        {
            CreateNumber((int)(font.FontSet().GetBoundingBox().GetXMin() / font.FontSet().GetUnitsPerEm() * 1000d)),
            CreateNumber((int)(font.FontSet().GetBoundingBox().GetYMin() / font.FontSet().GetUnitsPerEm() * 1000d)),
            CreateNumber((int)(font.FontSet().GetBoundingBox().GetXMax() / font.FontSet().GetUnitsPerEm() * 1000d)),
            CreateNumber((int)(font.FontSet().GetBoundingBox().GetYMax() / font.FontSet().GetUnitsPerEm() * 1000d))
        });
        INumericValue italicAngle = CreateNumber((int)font.GetTables().GetPostTable().GetItalicAngle());
        INumericValue ascent = CreateNumber((int)((double)font.GetTables().GetHheaTable().GetAscender() / (double)font.FontSet().GetUnitsPerEm() * 1000d));
        INumericValue descent = CreateNumber((int)((double)font.GetTables().GetHheaTable().GetDescender() / (double)font.FontSet().GetUnitsPerEm() * 1000d));
        INamedValue fontName = CreateName(StripSeparators(font.Author()));
        return new AnnotationWrapper2(host, fontName, (symbolic ? FontFlags.Symbolic : FontFlags.Nonsymbolic), boundingBox, italicAngle, ascent, descent, CreateNumber(650), CreateNumber(0));
    }

    /// <summary>
    /// Scans every part and keeps the last one whose family name equals familyName under ordinal,
    /// case-sensitive string ==. The loop does not stop at the first match, and each match is
    /// converted with PdfElement.FromSource, so for two parts with the same name the second is
    /// returned. No match throws ArgumentException.
    /// </summary>
    public static IDocumentNode3 FindFont(string path, string familyName)
    {
        FontArchive archive = new FontArchive((StreamSource2)new FileStreamSource(path));
        OpenTypeFont found = null;
        FontFile2[] parts = ((IPartsProvider)archive).GetParts();
        foreach (FontFile2 part in parts)
        {
            if (part.GetFamilyName() == familyName)
            {
                found = (OpenTypeFont)(object)PdfElement.FromSource(part);
            }
        }
        if (found == null)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581138360));
        }
        return found;
    }

    /// <summary>
    /// Same index rule as LoadFontElement(host, path, index): an index outside the parts throws.
    /// </summary>
    public static IDocumentNode3 FindFont(string path, int index)
    {
        FontFile2[] parts = ((IPartsProvider)new FontArchive((StreamSource2)new FileStreamSource(path))).GetParts();
        OpenTypeFont font = (OpenTypeFont)(object)PdfElement.FromSource(parts[index]);
        return font;
    }

    /// <summary>
    /// Skips the archive step and wraps the whole file as one TrueType FontFile2.
    /// </summary>
    public static IDocumentNode3 LoadFontFromFile(string path)
    {
        ResourceKey5 key = new ResourceKey5((StreamSource2)new FileStreamSource(path));
        return (OpenTypeFont)(object)PdfElement.FromSource(new FontFile2(FontFormat.TrueType, key));
    }

    /// <summary>
    /// Memoises conversions in the shared registry, keyed by FontFile2. The first call for a file
    /// converts and stores it, and later calls return the stored font.
    /// </summary>
    public static IDocumentNode3 LoadFontFromCache(FontFile2 file)
    {
        IDocumentNode3 font = null;
        if (!ResourceRegistry.GetShared().GetIfonts().TryGetValue(file, out font))
        {
            font = PdfElement.FromSource(file);
            ResourceRegistry.GetShared().GetIfonts().Add(file, font);
        }
        return font;
    }

    /// <summary>
    /// Same memoisation as the previous overload, but in the registry of the given holder, so
    /// different holders keep separate font sets.
    /// </summary>
    public static IDocumentNode3 LoadFontFromCache(IOptionHolder holder, FontFile2 file)
    {
        IDocumentNode3 font = null;
        if (!holder.GetRegistry().GetIfonts().TryGetValue(file, out font))
        {
            font = PdfElement.FromSource(file);
            holder.GetRegistry().GetIfonts().Add(file, font);
        }
        return font;
    }

    /// <summary>
    /// Asks the default FontCatalog for name, with true as the second argument of its FindFont.
    /// </summary>
    public static FontFile2 FindSystemFont(string name)
    {
        FontCatalog catalog = FontCatalog.GetDefault();
        FontFile2 file = catalog.FindFont(name, true);
        return file;
    }

    /// <summary>
    /// Returns the cached font for this reference when the context registry has one. Otherwise, if
    /// the value has a dictionary, its subtype entry selects the implementation. Each of five known
    /// subtypes has its own builder, and any other subtype is tried as a SpectrumChannel. A
    /// non-null result is cached; null, returned when there is no dictionary or no subtype entry,
    /// is not.
    /// </summary>
    public static IFontHost ResolveFontDescriptor(IChannelState state)
    {
        IFontHost font = null;
        if (!state.Context().GetRegistry().GetIpdfFonts().TryGetValue(state, out font))
        {
            if (state.Value().HasOsu())
            {
                INamedValueMap dictionary = state.Value().GetOsu();
                if (dictionary.ContainsKey(StringDecoder2.GetString(1580230355)))
                {
                    string subtype = dictionary[StringDecoder2.GetString(1580230355)].ToString();
                    // The entry's ToString() can be empty; only then is the base-font entry
                    // consulted.
                    if (subtype == null || subtype == string.Empty)
                    {
                        if (dictionary.ContainsKey(StringDecoder2.GetString(1580230312)) && KeywordTable2.IsKeyword(dictionary[StringDecoder2.GetString(1580230312)].ToString()))
                        {
                            // Assigning this value sends the object to the CreateTextMeasurer
                            // branch below, so an empty subtype with a keyword base font is
                            // measured as a TextMeasurer7.
                            subtype = StringDecoder2.GetString(1580665695);
                        }
                    }
                    if (subtype == StringDecoder2.GetString(1580228608))
                    {
                        font = CreateFontWrapper(state);
                    }
                    else if (subtype == StringDecoder2.GetString(1580665631))
                    {
                        font = CreateSpectrumChannel(state);
                    }
                    else if (subtype == StringDecoder2.GetString(1580665695))
                    {
                        font = CreateTextMeasurer(state);
                    }
                    else if (subtype == StringDecoder2.GetString(1581149819))
                    {
                        font = CreateAnnotationEntryWriter(state);
                    }
                    else if (subtype == StringDecoder2.GetString(1580665675))
                    {
                        font = CreateResourceElement(state);
                    }
                    else
                    {
                        try
                        {
                            // Unknown subtypes fall back to SpectrumChannel; any exception it
                            // throws becomes the inner exception of the NotSupportedException.
                            font = CreateSpectrumChannel(state);
                        }
                        catch (System.Exception exception)
                        {
                            throw new System.NotSupportedException(StringDecoder2.GetString(1581138039), exception);
                        }
                    }
                }
                // Runs whether or not a subtype entry exists. A base-font entry whose GetYuv() is
                // null is replaced, through AddChild, by a PathReference built from its text when
                // HasEpg() is true; otherwise ArgumentException is thrown.
                if (dictionary.ContainsKey(StringDecoder2.GetString(1580230312)))
                {
                    IStreamObject baseFont = dictionary[StringDecoder2.GetString(1580230312)];
                    if (baseFont.GetYuv() == null)
                    {
                        if (baseFont.HasEpg())
                        {
                            dictionary.AddChild(StringDecoder2.GetString(1580230312), (IStreamObject)new PathReference(baseFont.ToString()));
                        }
                        else
                        {
                            throw new System.ArgumentException(StringDecoder2.GetString(1581137942));
                        }
                    }
                }
            }
            // Caching happens only after the base-font step passes, so a failed call leaves no
            // registry entry and a retry runs every step again.
            if (font != null)
            {
                state.Context().GetRegistry().GetIpdfFonts().Add(state, font);
            }
        }
        return font;
    }

    private static IFontHost CreateResourceElement(IChannelState state)
    {
        ResourceElement element = new ResourceElement(state);
        return element;
    }

    private static IFontHost CreateAnnotationEntryWriter(IChannelState state)
    {
        AnnotationEntryWriter writer = new AnnotationEntryWriter(state);
        return writer;
    }

    /// <summary>
    /// Symbol and ZapfDingbats are flagged Symbolic, every other font Nonsymbolic. Metrics come
    /// from the shared cache. Each GetSteps() value is added as an integer to the bounding-box
    /// array, and the name comes from KeywordTable2.UnitToString. GetScale, GetDuration,
    /// GetGeneration, GetLength and GetWidthValue are then passed as real numbers in that order.
    /// </summary>
    public static IDocumentElement CreateFontMetrics(IFontHost host, FontDescriptor4 font)
    {
        TextMetrics2 metrics;
        FontFlags flags;
        if (font == FontDescriptor4.Symbol || font == FontDescriptor4.ZapfDingbats)
        {
            flags = FontFlags.Symbolic;
        }
        else
        {
            flags = FontFlags.Nonsymbolic;
        }
        metrics = GetFontMetricsCached(font);
        IMutableNodeList boundingBox = CreateArray((DocumentContext)host);
        foreach (int step in metrics.GetSteps())
        {
            boundingBox.Add((IStreamObject)CreateNumber(step));
        }
        return new AnnotationWrapper2(host, CreateName(KeywordTable2.UnitToString(font)), flags, boundingBox, CreateRealNumber(metrics.GetScale()), CreateRealNumber(metrics.GetDuration()), CreateRealNumber(metrics.GetGeneration()), CreateRealNumber(metrics.GetLength()), CreateRealNumber(metrics.GetWidthValue()));
    }

    /// <summary>
    /// The check, the construction of a new TextMetrics2 and the Add all run under syncRoot, so
    /// each font's metrics are built at most once. While one font is being built, requests for any
    /// other font wait.
    /// </summary>
    public static TextMetrics2 GetFontMetricsCached(FontDescriptor4 font)
    {
        lock (syncRoot)
        {
            TextMetrics2 metrics;
            if (fontMetricsCache.ContainsKey(font))
            {
                metrics = fontMetricsCache[font];
            }
            else
            {
                metrics = new TextMetrics2(font);
                fontMetricsCache.Add(font, metrics);
            }
            return metrics;
        }
    }

    /// <summary>
    /// Builds a FontFile from a reference, or below from a context and a loaded font.
    /// </summary>
    public static IContentNode CreateFontFileNode(IChannelState state)
    {
        FontFile file = new FontFile(state);
        return file;
    }

    /// <summary>
    /// Builds a PdfFontWrapper from a reference, as ResolveFontDescriptor does, or from a font-file
    /// node.
    /// </summary>
    public static IFontHost CreateFontWrapper(IChannelState state)
    {
        PdfFontWrapper wrapper = new PdfFontWrapper(state);
        return wrapper;
    }

    public static IFontHost CreateFontWrapper(IContentNode node)
    {
        PdfFontWrapper wrapper = new PdfFontWrapper(node);
        return wrapper;
    }

    /// <summary>
    /// Builds a SpectrumChannel from a reference, as the ResolveFontDescriptor fallback does, or
    /// from a context and a name.
    /// </summary>
    public static IFontHost CreateSpectrumChannel(IChannelState state)
    {
        SpectrumChannel channel = new SpectrumChannel(state);
        return channel;
    }

    public static IFontHost CreateSpectrumChannel(DocumentContext context, string name)
    {
        SpectrumChannel channel = new SpectrumChannel(context, name);
        return channel;
    }

    /// <summary>
    /// Reuses the reference GetWav() returns when there is one; only a value without it is
    /// registered under the next xref number. Either way the result is a BoundValue over that
    /// reference.
    /// </summary>
    public static FontDescriptorData CreateFontDescriptorData(DocumentContext context, IStreamObject value)
    {
        IChannelState reference = value.GetWav();
        if (reference == null)
        {
            reference = CreateDictionaryWithParent(context, context.GetXref().GetStart(), 0, value);
        }
        return new BoundValue(context, reference);
    }

    /// <summary>
    /// Builds a BoundValue from two strings and an index, passed in order.
    /// </summary>
    public static FontDescriptorData CreateFontDescriptorData(DocumentContext context, string first, string second, int index)
    {
        BoundValue value = new BoundValue(context, first, second, index);
        return value;
    }

    public static FontDescriptorData CreateFontDescriptorData(DocumentContext context)
    {
        BoundValue value = new BoundValue(context);
        return value;
    }

    public static IContentNode CreateFontFileNode(DocumentContext context, IDocumentNode3 font)
    {
        FontFile file = new FontFile(context, font);
        return file;
    }

    public static DefaultValueSource CreateDefaultValueSource()
    {
        return new DefaultValueSource();
    }

    /// <summary>
    /// For a Pattern colour space, the last component is the pattern name. It is looked up in the
    /// pattern dictionary (GetPrevious) and the shading dictionary (GetNext), each used only if it
    /// contains the name. A pattern whose type entry is 1 becomes a ShadingPattern, a pattern
    /// holding a shading entry becomes a shading colour, and otherwise the shading dictionary is
    /// tried. When nothing matches, InvalidOperationException is thrown; any other colour space
    /// goes to CreateColorFromComponents.
    /// </summary>
    public static IDataSource2 CreateColorFromPattern(IDocumentNodeMap resources, IMutableNodeList components, IImageProcessor colorSpace)
    {
        if (colorSpace.GetFilter() == ColorSpaceKind.Pattern)
        {
            INamedValue patternName = components[components.GetCount() - 1].GetYuv();
            INamedValueMap patterns = resources.GetPrevious() != null && resources.GetPrevious().ContainsKey(patternName) ? resources.GetPrevious() : null;
            INamedValueMap shadings = resources.GetNext() != null && resources.GetNext().ContainsKey(patternName) ? resources.GetNext() : null;
            if (patterns != null && patterns.ContainsKey(patternName))
            {
                INamedValueMap pattern = patterns[patternName].GetOsu();
                if (pattern.ContainsKey(StringDecoder2.GetString(1580231879)) && pattern.GetChild(StringDecoder2.GetString(1580231879)).GetSm().IntValue() == 1)
                {
                    ShadingPattern tiling = new ShadingPattern(colorSpace, patternName, resources);
                    // Components before the name form the underlying colour. With [0.2, 0.4, 0.6,
                    // name] the count is 4, so they are turned into a colour in the pattern
                    // source's space; a lone name leaves the transform unset.
                    if (components.GetCount() > 1 && tiling.GetPatternSource() != null)
                    {
                        tiling.SetTransform(CreateColorFromComponents(components, tiling.GetPatternSource()));
                    }
                    return tiling;
                }
                if (pattern.ContainsKey(StringDecoder2.GetString(1580231889)))
                {
                    // A pattern entry with a shading sub-dictionary is resolved through that
                    // sub-dictionary before the shading resource dictionary is consulted.
                    return CreateShadingColor(resources, components, pattern[StringDecoder2.GetString(1580231889)].GetOsu());
                }
            }
            if (shadings != null && shadings.ContainsKey(patternName))
            {
                INamedValueMap shading = shadings[patternName].GetOsu();
                return CreateShadingColor(resources, components, shading);
            }
            throw new System.InvalidOperationException();
        }
        return CreateColorFromComponents(components, colorSpace);
    }

    /// <summary>
    /// The shading type entry, read as an int and cast to ShadingType2, picks one of five classes.
    /// Each class gets the resources and the first component as a name. Any other type throws
    /// NotSupportedException.
    /// </summary>
    private static IDataSource2 CreateShadingColor(IDocumentNodeMap resources, IMutableNodeList components, INamedValueMap shading)
    {
        switch ((ShadingType2)shading.GetChild(StringDecoder2.GetString(1580231911)).GetSm().IntValue())
        {
            case ShadingType2.FunctionBased:
                return new SampledFunction3(resources, components[0].GetYuv());
            case ShadingType2.Axial:
                return new ArrayProcessor(resources, components[0].GetYuv());
            case ShadingType2.Radial:
                return new PatternFunction(resources, components[0].GetYuv());
            case ShadingType2.FreeFormMesh:
                return new ElementWrapper2(resources, components[0].GetYuv());
            case ShadingType2.TensorPatchMesh:
                return new KindProvider(resources, components[0].GetYuv());
            default:
                throw new System.NotSupportedException();
        }
    }

    /// <summary>
    /// The colour space's GetBitsPerComponent() is the number of components read here: fewer
    /// available throws, and extra ones are ignored. A null entry, an entry whose GetSm() is null,
    /// or an entry that throws while being read leaves 0.0. So with 3 expected, [1, null, 0.5]
    /// gives [1.0, 0.0, 0.5].
    /// </summary>
    public static IDataSource2 CreateColorFromComponents(IMutableNodeList components, IImageProcessor colorSpace)
    {
        if (components.GetCount() < colorSpace.GetBitsPerComponent())
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581137971));
        }
        double[] values = new double[colorSpace.GetBitsPerComponent()];
        for (int index = 0; index < colorSpace.GetBitsPerComponent(); index++)
        {
            try
            {
                if (components[index] == null || components[index].GetSm() == null)
                {
                    values[index] = 0.0;
                }
                else
                {
                    values[index] = components[index].GetSm().DoubleValue();
                }
            }
            catch (System.Exception) { }
        }
        // Passes useCache false, so colours made here never touch colorSpaceCache and each call
        // returns a new object.
        return CreateColorWithCache(values, colorSpace, false);
    }

    /// <summary>
    /// Packs each component into its own byte: the value is scaled by 255, cast to byte (which
    /// truncates) and shifted left by 8 bits per index. For [1.0, 0.5], 255 and 127 give 255 + (127
    /// &lt;&lt; 8) = 32767. C# uses only the low six bits of a shift count on a long, so a ninth
    /// component shifts by 0 and overlaps the first.
    /// </summary>
    public static long ComputeColorKey(double[] components)
    {
        long key = 0;
        int index = 0;
        while (index < components.Length)
        {
            key += (long)(byte)(components[index] * 255.0) << index * 8;
            index++;
        }
        return key;
    }

    /// <summary>
    /// With useCache set, the key is ComputeColorKey shifted left 13 bits plus the colour-space
    /// kind, so [1.0, 0.5] gives 32767 &lt;&lt; 13 = 268427264 plus the kind value. A cached colour
    /// is returned early; otherwise a new colour is built outside the lock and then stored. Without
    /// useCache, every call builds a new colour. The array must be long enough for the kind:
    /// DeviceRGB reads three entries and DeviceCMYK four, and a shorter array throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static IDataSource2 CreateColorWithCache(double[] components, IImageProcessor colorSpace, bool useCache)
    {
        long key = 0;
        if (useCache)
        {
            key = (ComputeColorKey(components) << 13) + (long)colorSpace.GetFilter();
            lock (colorCacheLock)
            {
                if (colorSpaceCache.ContainsKey(key))
                {
                    return colorSpaceCache[key];
                }
            }
        }
        IDataSource2 color = null;
        ColorSpaceKind kind = colorSpace.GetFilter();
        switch (kind)
        {
            case ColorSpaceKind.DeviceGray:
                color = new GrayColor(components[0]);
                break;
            case ColorSpaceKind.DeviceRGB:
                color = new RgbColor3(components[0], components[1], components[2]);
                break;
            case ColorSpaceKind.DeviceCMYK:
                color = new CmykColorSpace(components[0], components[1], components[2], components[3]);
                break;
            case ColorSpaceKind.CalGray:
                color = new CalGrayColorSpace(components[0]);
                break;
            case ColorSpaceKind.CalRGB:
                color = new RgbColorSpace(components[0], components[1], components[2]);
                break;
            case ColorSpaceKind.Lab:
                color = new LabPosition(components[0], components[1], components[2], colorSpace);
                break;
            case ColorSpaceKind.ICCBased:
                color = new ColorArrayValue(components, colorSpace);
                break;
            case ColorSpaceKind.Indexed:
                // The index is truncated to int, so 2.9 selects entry 2.
                color = new IndexedColorSpace((int)components[0], colorSpace);
                break;
            case ColorSpaceKind.Separation:
                color = new SeparationColorSpace(components[0]);
                break;
            case ColorSpaceKind.DeviceN:
                color = new DeviceNColorSpace(components, colorSpace);
                break;
            default:
                // Pattern and any other unlisted kind have no direct colour here;
                // CreateColorFromPattern handles Pattern without calling this method.
                throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1581138135));
        }
        if (useCache)
        {
            // Another caller may have added the same key since the check above; its instance is
            // then returned.
            lock (colorCacheLock)
            {
                if (colorSpaceCache.ContainsKey(key))
                {
                    return colorSpaceCache[key];
                }
                colorSpaceCache.Add(key, color);
            }
        }
        return color;
    }

    /// <summary>
    /// Builds the four colour spaces that need no parameters; DeviceRGB maps to
    /// GrayscaleConverter(null, null), as it does in CreateColorSpaceFromArray. Other kinds throw
    /// ArgumentException; TryCreateColorSpaceByKind gives the same mapping without throwing.
    /// </summary>
    public static IImageProcessor CreateColorSpaceByKind(ColorSpaceKind kind)
    {
        switch (kind)
        {
            case ColorSpaceKind.DeviceGray:
                return new GrayscaleColorSpace();
            case ColorSpaceKind.DeviceRGB:
                return new GrayscaleConverter(null, null);
            case ColorSpaceKind.DeviceCMYK:
                return new CmykToRgbConverter(null, null);
            case ColorSpaceKind.Pattern:
                return new PatternCombiner();
            default:
                throw new System.ArgumentException(StringDecoder2.GetString(1581138167));
        }
    }

    /// <summary>
    /// For any kind outside the four handled ones, colorSpace stays null and the result is false.
    /// </summary>
    public static bool TryCreateColorSpaceByKind(ColorSpaceKind kind, out IImageProcessor colorSpace)
    {
        colorSpace = null;
        switch (kind)
        {
            case ColorSpaceKind.DeviceGray:
                colorSpace = new GrayscaleColorSpace();
                break;
            case ColorSpaceKind.DeviceRGB:
                colorSpace = new GrayscaleConverter(null, null);
                break;
            case ColorSpaceKind.DeviceCMYK:
                colorSpace = new CmykToRgbConverter(null, null);
                break;
            case ColorSpaceKind.Pattern:
                colorSpace = new PatternCombiner();
                break;
        }
        return colorSpace != null;
    }

    /// <summary>
    /// Builds a colour space. For every kind except the device ones and argument-less Pattern, it
    /// also registers a new object and adds it to the colour-space resources. arguments must hold a
    /// Stream for ICCBased; base space, high value and lookup for Indexed; name, alternate and tint
    /// function for Separation; and a names array, alternate and tint function for DeviceN. The
    /// casts throw when the types do not match.
    /// </summary>
    public static IImageProcessor CreateColorSpace(ColorSpaceKind kind, IDocumentNodeMap resources, object[] arguments)
    {
        switch (kind)
        {
            case ColorSpaceKind.DeviceGray:
            case ColorSpaceKind.DeviceRGB:
            case ColorSpaceKind.DeviceCMYK:
                return CreateColorSpaceByKind(kind);
            case ColorSpaceKind.CalGray:
                return CreateCalGrayColorSpace(resources);
            case ColorSpaceKind.CalRGB:
                return CreateCalRgbColorSpace(resources);
            case ColorSpaceKind.Lab:
                return CreateLabColorSpace(resources);
            case ColorSpaceKind.ICCBased:
                return CreateIccColorSpace(resources, (System.IO.Stream)arguments[0]);
            case ColorSpaceKind.Pattern:
                // Pattern with exactly one argument registers a pattern colour space over that
                // underlying space; null or any other count gives an unregistered PatternCombiner.
                if (arguments != null && arguments.Length == 1)
                {
                    return CreatePatternColorSpace(resources, (IImageProcessor)arguments[0]);
                }
                return CreateColorSpaceByKind(kind);
            case ColorSpaceKind.Indexed:
                {
                    IImageProcessor baseSpace = (IImageProcessor)arguments[0];
                    INumericValue highValue = (INumericValue)arguments[1];
                    IStreamObject lookup = (IStreamObject)arguments[2];
                    return CreateIndexedColorSpace(resources, baseSpace, highValue, lookup);
                }
            case ColorSpaceKind.Separation:
                {
                    INamedValue name = (INamedValue)arguments[0];
                    IImageProcessor alternate = (IImageProcessor)arguments[1];
                    IDoubleSeries tint = (IDoubleSeries)arguments[2];
                    return CreateSeparationColorSpace(resources, name, alternate, tint);
                }
            case ColorSpaceKind.DeviceN:
                {
                    IMutableNodeList names = (IMutableNodeList)arguments[0];
                    IImageProcessor alternate = (IImageProcessor)arguments[1];
                    IDoubleSeries tint = (IDoubleSeries)arguments[2];
                    return CreateDeviceNColorSpace(resources, names, alternate, tint);
                }
            default:
                throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1581138794));
        }
    }

    /// <summary>
    /// Creates a stream, registers it, then fills its dictionary: a type name, the value 1 under
    /// the same key that CreateColorFromPattern compares with 1, paint type and tiling type as
    /// ints, the bounding box, both steps and an empty resources dictionary. A fresh name is chosen
    /// from the pattern dictionary, and the reference is stored under that name, which is also
    /// returned through name.
    /// </summary>
    public static PageContent2 CreatePatternContent(IDocumentNodeMap resources, PaintType paintType, PatternType tilingType, IMutableNodeList boundingBox, INumericValue xStep, INumericValue yStep, out INamedValue name)
    {
        PdfStream stream = CreateStream((DocumentContext)resources);
        IChannelState reference = CreateDictionaryWithParent((DocumentContext)resources, resources.GetXref().GetStart(), 0, (IStreamObject)stream);
        ((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580725613), (IStreamObject)CreateName(StringDecoder2.GetString(1580292658)));
        ((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580231879), (IStreamObject)CreateNumber(1));
        ((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580572613), (IStreamObject)CreateNumber((int)paintType));
        ((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580232575), (IStreamObject)CreateNumber((int)tilingType));
        ((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580232462), (IStreamObject)boundingBox);
        ((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580232451), (IStreamObject)xStep);
        ((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580232471), (IStreamObject)yStep);
        INamedValueMap patternResources = CreateStreamDictionary((DocumentContext)resources, default(bool?));
        ((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580206073), (IStreamObject)patternResources);
        PageContent2 content = new PageContent2(reference);
        // The name is chosen before a missing pattern dictionary is created; in that case
        // CreateUniqueName returns the index-0 candidate.
        name = NextPatternName(resources);
        if (resources.GetPrevious() == null)
        {
            ((INamedValueMap)resources).SetChild(StringDecoder2.GetString(1580292658), (IStreamObject)CreateStreamDictionary((DocumentContext)resources, default(bool?)));
        }
        // Re-reads GetPrevious() after SetChild; the entry is added only if the resources now
        // return a dictionary.
        if (resources.GetPrevious() != null)
        {
            resources.GetPrevious().SetChild(name, (IStreamObject)reference);
        }
        return content;
    }

    /// <summary>
    /// Wraps an existing tiling-pattern reference; ResolveAnnotationAppearance uses this.
    /// </summary>
    private static PageContent2 CreatePatternContent(IChannelState state)
    {
        PageContent2 content = new PageContent2(state);
        return content;
    }

    /// <summary>
    /// Interprets an existing colour-space array without registering anything. A null array gives
    /// GrayscaleConverter(null, null), and a first element that is not a name throws. name defaults
    /// to the family name, and unrecognised families fall back to GrayscaleColorSpace rather than
    /// throwing. For ICCBased, only the second element's GetAbma() result is passed on.
    /// </summary>
    public static IImageProcessor CreateColorSpaceFromArray(IMutableNodeList array, INamedValue name)
    {
        if (array == null)
        {
            return new GrayscaleConverter(null, null);
        }
        INamedValue family = array[0].GetYuv();
        if (family == null)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581138815));
        }
        ColorSpaceKind kind = PdfUtility.ResolveColorSpace(family);
        if (name == null)
        {
            name = family;
        }
        switch (kind)
        {
            case ColorSpaceKind.DeviceGray:
                return new GrayscaleColorSpace();
            case ColorSpaceKind.DeviceRGB:
                return new GrayscaleConverter(null, null);
            case ColorSpaceKind.DeviceCMYK:
                return new CmykToRgbConverter(null, null);
            case ColorSpaceKind.CalGray:
                return new CalGrayConverter(array, name);
            case ColorSpaceKind.CalRGB:
                return new CalRgbColorSpace(array, name);
            case ColorSpaceKind.Lab:
                return new LabColorConverter(array, name);
            case ColorSpaceKind.ICCBased:
                return new IccProfileColorSpace(array[1].GetAbma(), name);
            case ColorSpaceKind.Indexed:
                return new SampledFunction(array, name);
            case ColorSpaceKind.Pattern:
                return new PatternCombiner(array, name);
            case ColorSpaceKind.Separation:
                return new SeparationColorSpace2(array, name);
            case ColorSpaceKind.DeviceN:
                return new DeviceNColorSpace2(array, name);
            default:
                return new GrayscaleColorSpace();
        }
    }

    /// <summary>
    /// Resolves the name with PdfUtility.ResolveColorSpace, then applies the same four-kind
    /// mapping, throwing for others.
    /// </summary>
    public static IImageProcessor CreateColorSpaceByKind(INamedValue name)
    {
        return CreateColorSpaceByKind(PdfUtility.ResolveColorSpace(name));
    }

    public static bool TryCreateColorSpaceByKind(INamedValue name, out IImageProcessor colorSpace)
    {
        ColorSpaceKind kind = PdfUtility.ResolveColorSpace(name);
        return TryCreateColorSpaceByKind(kind, out colorSpace);
    }

    /// <summary>
    /// Builds [Separation, name, alternate's resource object, tint] and registers the array. It
    /// then picks a fresh colour-space name and stores the reference under it, creating the
    /// colour-space dictionary first if needed. The returned SeparationColorSpace2 holds the array
    /// itself and the resource name.
    /// </summary>
    private static IImageProcessor CreateSeparationColorSpace(IDocumentNodeMap resources, INamedValue name, IImageProcessor alternate, IDoubleSeries tint)
    {
        IMutableNodeList array = CreateArray((DocumentContext)resources);
        array.Add((IStreamObject)CreateName(PdfUtility.ColorSpaceName(ColorSpaceKind.Separation)));
        array.Add((IStreamObject)name);
        array.Add(alternate.GetResources());
        array.Add((IStreamObject)tint);
        IChannelState reference = CreateDictionaryWithParent((DocumentContext)resources, resources.GetXref().GetStart(), 0, (IStreamObject)array);
        INamedValue resourceName = NextColorSpaceName(resources);
        if (resources.GetBaseTarget() == null)
        {
            ((INamedValueMap)resources).SetChild(StringDecoder2.GetString(1580231921), (IStreamObject)CreateStreamDictionary((DocumentContext)resources, default(bool?)));
        }
        if (resources.GetBaseTarget() != null)
        {
            resources.GetBaseTarget().SetChild(resourceName, (IStreamObject)reference);
        }
        return new SeparationColorSpace2(array, resourceName);
    }

    private static IImageProcessor CreateDeviceNColorSpace(IDocumentNodeMap resources, IMutableNodeList names, IImageProcessor alternate, IDoubleSeries tint)
    {
        // Checked before anything is created: the alternate's GetBitsPerComponent() must equal
        // tint.UpperBoundCount(), and the number of names must equal tint.DimensionCount(). For
        // example, two colorant names need a tint function with DimensionCount 2.
        if (alternate.GetBitsPerComponent() != tint.UpperBoundCount() || names.GetCount() != tint.DimensionCount())
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581138730));
        }
        IMutableNodeList array = CreateArray((DocumentContext)resources);
        array.Add((IStreamObject)CreateName(PdfUtility.ColorSpaceName(ColorSpaceKind.DeviceN)));
        array.Add((IStreamObject)names);
        array.Add(alternate.GetResources());
        array.Add((IStreamObject)tint);
        IChannelState reference = CreateDictionaryWithParent((DocumentContext)resources, resources.GetXref().GetStart(), 0, (IStreamObject)array);
        INamedValue resourceName = NextColorSpaceName(resources);
        if (resources.GetBaseTarget() == null)
        {
            ((INamedValueMap)resources).SetChild(StringDecoder2.GetString(1580231921), (IStreamObject)CreateStreamDictionary((DocumentContext)resources, default(bool?)));
        }
        if (resources.GetBaseTarget() != null)
        {
            resources.GetBaseTarget().SetChild(resourceName, (IStreamObject)reference);
        }
        return new DeviceNColorSpace2(array, resourceName);
    }

    /// <summary>
    /// Same registration steps as Separation, with [Indexed, base space's resource object, high
    /// value, lookup]; the values are stored as given.
    /// </summary>
    private static IImageProcessor CreateIndexedColorSpace(IDocumentNodeMap resources, IImageProcessor baseSpace, INumericValue highValue, IStreamObject lookup)
    {
        IMutableNodeList array = CreateArray((DocumentContext)resources);
        array.Add((IStreamObject)CreateName(PdfUtility.ColorSpaceName(ColorSpaceKind.Indexed)));
        array.Add(baseSpace.GetResources());
        array.Add((IStreamObject)highValue);
        array.Add(lookup);
        IChannelState reference = CreateDictionaryWithParent((DocumentContext)resources, resources.GetXref().GetStart(), 0, (IStreamObject)array);
        INamedValue resourceName = NextColorSpaceName(resources);
        if (resources.GetBaseTarget() == null)
        {
            ((INamedValueMap)resources).SetChild(StringDecoder2.GetString(1580231921), (IStreamObject)CreateStreamDictionary((DocumentContext)resources, default(bool?)));
        }
        if (resources.GetBaseTarget() != null)
        {
            resources.GetBaseTarget().SetChild(resourceName, (IStreamObject)reference);
        }
        return new SampledFunction(array, resourceName);
    }

    /// <summary>
    /// Here the name is chosen first and the colour-space dictionary is ensured before the array is
    /// built and registered. The array is [fixed pattern name, underlying space's resource object].
    /// </summary>
    private static IImageProcessor CreatePatternColorSpace(IDocumentNodeMap resources, IImageProcessor underlying)
    {
        INamedValue resourceName = NextColorSpaceName(resources);
        if (resources.GetBaseTarget() == null)
        {
            ((INamedValueMap)resources).SetChild(StringDecoder2.GetString(1580231921), (IStreamObject)CreateStreamDictionary((DocumentContext)resources, default(bool?)));
        }
        IMutableNodeList array = CreateArray((DocumentContext)resources);
        array.Add((IStreamObject)CreateName(StringDecoder2.GetString(1580292658)));
        array.Add(underlying.GetResources());
        IChannelState reference = CreateDictionaryWithParent((DocumentContext)resources, resources.GetXref().GetStart(), 0, (IStreamObject)array);
        if (resources.GetBaseTarget() != null)
        {
            resources.GetBaseTarget().SetChild(resourceName, (IStreamObject)reference);
        }
        return new PatternCombiner(array, resourceName);
    }

    /// <summary>
    /// Writes a parameter dictionary whose white-point entry is [1, 1, 1], builds [CalRGB,
    /// parameters] and registers it. The dictionary is ensured before the fresh name is chosen.
    /// CalGray and Lab below use the same layout with their own family names.
    /// </summary>
    private static IImageProcessor CreateCalRgbColorSpace(IDocumentNodeMap resources)
    {
        IMutableNodeList whitePoint = CreateArray((DocumentContext)resources);
        whitePoint.Add((IStreamObject)CreateNumber(1));
        whitePoint.Add((IStreamObject)CreateNumber(1));
        whitePoint.Add((IStreamObject)CreateNumber(1));
        INamedValueMap parameters = CreateStreamDictionary((DocumentContext)resources, default(bool?));
        parameters.SetChild(StringDecoder2.GetString(1581230510), (IStreamObject)whitePoint);
        IMutableNodeList array = CreateArray((DocumentContext)resources);
        array.Add((IStreamObject)CreateName(PdfUtility.ColorSpaceName(ColorSpaceKind.CalRGB)));
        array.Add((IStreamObject)parameters);
        if (resources.GetBaseTarget() == null)
        {
            ((INamedValueMap)resources).SetChild(StringDecoder2.GetString(1580231921), (IStreamObject)CreateStreamDictionary((DocumentContext)resources, default(bool?)));
        }
        IChannelState reference = CreateDictionaryWithParent((DocumentContext)resources, resources.GetXref().GetStart(), 0, (IStreamObject)array);
        INamedValue resourceName = NextColorSpaceName(resources);
        if (resources.GetBaseTarget() != null)
        {
            resources.GetBaseTarget().SetChild(resourceName, (IStreamObject)reference);
        }
        return new CalRgbColorSpace(array, resourceName);
    }

    /// <summary>
    /// Colour-space names come from CreateUniqueName over GetBaseTarget(), with one decoded format
    /// string.
    /// </summary>
    private static INamedValue NextColorSpaceName(IDocumentNodeMap resources)
    {
        return CreateUniqueName(resources.GetBaseTarget(), StringDecoder2.GetString(1581138880));
    }

    /// <summary>
    /// Tries format with index 0, 1, 2 and so on, returning the first result not found among
    /// dictionary.Keys() under ordinal string equality. With keys holding the results for 0 and 1,
    /// the candidate for 2 is returned. A null dictionary returns the index-0 candidate at once.
    /// Each candidate scans all keys, so n existing names cost about n²/2 comparisons.
    /// </summary>
    public static INamedValue CreateUniqueName(INamedValueMap dictionary, string format)
    {
        int index = 0;
        if (dictionary == null)
        {
            return CreateName(string.Format(format, (object)index));
        }
        while (true)
        {
            bool exists = false;
            string candidate = string.Format(format, (object)index);
            foreach (string key in dictionary.Keys())
            {
                if (key == candidate)
                {
                    exists = true;
                    break;
                }
            }
            if (!exists)
            {
                return CreateName(candidate);
            }
            index++;
        }
    }

    /// <summary>
    /// Same search with a different decoded format, over any caller-supplied dictionary.
    /// </summary>
    public static INamedValue CreateUniqueResourceName(INamedValueMap dictionary)
    {
        return CreateUniqueName(dictionary, StringDecoder2.GetString(1581138900));
    }

    /// <summary>
    /// Pattern names are searched in GetPrevious(), the same dictionary AddPatternResource writes
    /// to.
    /// </summary>
    private static INamedValue NextPatternName(IDocumentNodeMap resources)
    {
        return CreateUniqueName(resources.GetPrevious(), StringDecoder2.GetString(1581138920));
    }

    /// <summary>
    /// Same steps as CreateCalRgbColorSpace, producing [CalGray, parameters] and a
    /// CalGrayConverter.
    /// </summary>
    private static IImageProcessor CreateCalGrayColorSpace(IDocumentNodeMap resources)
    {
        IMutableNodeList whitePoint = CreateArray((DocumentContext)resources);
        whitePoint.Add((IStreamObject)CreateNumber(1));
        whitePoint.Add((IStreamObject)CreateNumber(1));
        whitePoint.Add((IStreamObject)CreateNumber(1));
        INamedValueMap parameters = CreateStreamDictionary((DocumentContext)resources, default(bool?));
        parameters.SetChild(StringDecoder2.GetString(1581230510), (IStreamObject)whitePoint);
        IMutableNodeList array = CreateArray((DocumentContext)resources);
        array.Add((IStreamObject)CreateName(PdfUtility.ColorSpaceName(ColorSpaceKind.CalGray)));
        array.Add((IStreamObject)parameters);
        if (resources.GetBaseTarget() == null)
        {
            ((INamedValueMap)resources).SetChild(StringDecoder2.GetString(1580231921), (IStreamObject)CreateStreamDictionary((DocumentContext)resources, default(bool?)));
        }
        IChannelState reference = CreateDictionaryWithParent((DocumentContext)resources, resources.GetXref().GetStart(), 0, (IStreamObject)array);
        INamedValue resourceName = NextColorSpaceName(resources);
        if (resources.GetBaseTarget() != null)
        {
            resources.GetBaseTarget().SetChild(resourceName, (IStreamObject)reference);
        }
        return new CalGrayConverter(array, resourceName);
    }

    /// <summary>
    /// Same steps as CreateCalRgbColorSpace with the Lab family name, returning a
    /// LabColorConverter.
    /// </summary>
    private static IImageProcessor CreateLabColorSpace(IDocumentNodeMap resources)
    {
        IMutableNodeList whitePoint = CreateArray((DocumentContext)resources);
        whitePoint.Add((IStreamObject)CreateNumber(1));
        whitePoint.Add((IStreamObject)CreateNumber(1));
        whitePoint.Add((IStreamObject)CreateNumber(1));
        INamedValueMap parameters = CreateStreamDictionary((DocumentContext)resources, default(bool?));
        parameters.SetChild(StringDecoder2.GetString(1581230510), (IStreamObject)whitePoint);
        IMutableNodeList array = CreateArray((DocumentContext)resources);
        array.Add((IStreamObject)CreateName(PdfUtility.ColorSpaceName(ColorSpaceKind.Lab)));
        array.Add((IStreamObject)parameters);
        if (resources.GetBaseTarget() == null)
        {
            ((INamedValueMap)resources).SetChild(StringDecoder2.GetString(1580231921), (IStreamObject)CreateStreamDictionary((DocumentContext)resources, default(bool?)));
        }
        IChannelState reference = CreateDictionaryWithParent((DocumentContext)resources, resources.GetXref().GetStart(), 0, (IStreamObject)array);
        INamedValue resourceName = NextColorSpaceName(resources);
        if (resources.GetBaseTarget() != null)
        {
            resources.GetBaseTarget().SetChild(resourceName, (IStreamObject)reference);
        }
        return new LabColorConverter(array, resourceName);
    }

    /// <summary>
    /// Reads the profile header from byte 0 and maps one 32-bit value in it to a component count
    /// and an alternate colour-space kind. It then stores the whole profile Flate-encoded in a new
    /// stream, with the count and the alternate space in its dictionary. The stream is registered,
    /// wrapped in [ICCBased, reference], and that array is added to the colour-space resources
    /// under a fresh name. The profile must be seekable, since it is rewound twice.
    /// </summary>
    private static IImageProcessor CreateIccColorSpace(IDocumentNodeMap resources, System.IO.Stream profile)
    {
        uint signature = 0;
        int componentCount = 0;
        ColorSpaceKind kind = ColorSpaceKind.Unknown;
        try
        {
            profile.Seek(0, System.IO.SeekOrigin.Begin);
            System.IO.BinaryReader reader = new System.IO.BinaryReader(profile);
            // The first four 32-bit words are read and discarded to reach byte offset 16.
            reader.ReadUInt32();
            reader.ReadUInt32();
            reader.ReadUInt32();
            reader.ReadUInt32();
            signature = reader.ReadUInt32();
            // BinaryReader reads little-endian; reversing the bytes gives the big-endian value.
            // For example, the bytes 00 00 00 01 read as 0x01000000 and become 1 before the
            // switch.
            byte[] bytes = System.BitConverter.GetBytes(signature);
            System.Array.Reverse(bytes);
            signature = System.BitConverter.ToUInt32(bytes, 0);
            switch (signature)
            {
                case 1129142560:
                    componentCount = 3;
                    kind = ColorSpaceKind.DeviceRGB;
                    break;
                case 860048466:
                    componentCount = 3;
                    kind = ColorSpaceKind.DeviceRGB;
                    break;
                case 876825682:
                    componentCount = 4;
                    kind = ColorSpaceKind.DeviceCMYK;
                    break;
                case 1196573017:
                    componentCount = 1;
                    kind = ColorSpaceKind.DeviceGray;
                    break;
                case 1212961568:
                    componentCount = 3;
                    break;
                case 1129142603:
                    kind = ColorSpaceKind.DeviceCMYK;
                    componentCount = 4;
                    break;
                case 1482250784:
                    componentCount = 3;
                    kind = ColorSpaceKind.CalRGB;
                    break;
                case 1281450528:
                    componentCount = 3;
                    kind = ColorSpaceKind.Lab;
                    break;
                case 1282766368:
                    componentCount = 3;
                    kind = ColorSpaceKind.DeviceRGB;
                    break;
                case 1497588338:
                    componentCount = 3;
                    kind = ColorSpaceKind.DeviceRGB;
                    break;
                case 1501067552:
                    componentCount = 3;
                    kind = ColorSpaceKind.DeviceRGB;
                    break;
                case 1380401696:
                    componentCount = 3;
                    kind = ColorSpaceKind.DeviceRGB;
                    break;
                case 1213421088:
                    componentCount = 3;
                    break;
                // An unrecognised value throws. The catch below turns this, and any read failure
                // such as a profile shorter than 20 bytes, into the same NotSupportedException.
                default:
                    throw new System.NotSupportedException(StringDecoder2.GetString(1581138941));
            }
        }
        catch
        {
            throw new System.NotSupportedException(StringDecoder2.GetString(1581138941));
        }
        // Rewound again because reading the header moved the position away from byte 0.
        profile.Seek(0, System.IO.SeekOrigin.Begin);
        INumericValue components = CreateNumber(componentCount);
        byte[] data = new byte[profile.Length];
        profile.Read(data, 0, data.Length);
        IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.FlateDecode);
        ByteCodec2 codec = ObjectFactory8.Create(ObjectKind3.FlateDecode);
        INamedValueMap dictionary = CreateStreamDictionary((DocumentContext)resources, default(bool?));
        IStreamSession session = CreateStreamContent(filter, dictionary, codec.Encode(data, System.Array.Empty<object>()));
        // The alternate is built with no arguments, so in the CalRGB and Lab cases it is itself
        // registered as a separate colour-space resource before this profile's entry.
        IImageProcessor alternate = CreateColorSpace(kind, resources, System.Array.Empty<object>());
        PdfStream stream = CreateStream((DocumentContext)resources, session);
        ((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580565994), (IStreamObject)components);
        ((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1581161669), (IStreamObject)alternate.GetColorSpace());
        IChannelState reference = CreateDictionaryWithParent((DocumentContext)resources, resources.GetXref().GetStart(), 0, (IStreamObject)stream);
        IMutableNodeList array = CreateArray((DocumentContext)resources);
        array.Add((IStreamObject)CreateName(PdfUtility.ColorSpaceName(ColorSpaceKind.ICCBased)));
        array.Add((IStreamObject)reference);
        INamedValue resourceName = NextColorSpaceName(resources);
        AddColorSpaceResource(resources, array, resourceName);
        return new IccProfileColorSpace(stream, resourceName);
    }

    /// <summary>
    /// Shared two-step pattern: create the colour-space dictionary under its key when
    /// GetBaseTarget() is null, then store value only if GetBaseTarget() now returns that
    /// dictionary.
    /// </summary>
    private static void AddColorSpaceResource(IDocumentNodeMap resources, IStreamObject value, INamedValue name)
    {
        if (resources.GetBaseTarget() == null)
        {
            ((INamedValueMap)resources).SetChild(StringDecoder2.GetString(1580231921), (IStreamObject)CreateStreamDictionary((DocumentContext)resources, default(bool?)));
        }
        if (resources.GetBaseTarget() != null)
        {
            resources.GetBaseTarget().SetChild(name, value);
        }
    }

    /// <summary>
    /// Same two steps for the pattern dictionary, read through GetPrevious().
    /// </summary>
    private static void AddPatternResource(IDocumentNodeMap resources, IStreamObject value, INamedValue name)
    {
        if (resources.GetPrevious() == null)
        {
            ((INamedValueMap)resources).SetChild(StringDecoder2.GetString(1580292658), (IStreamObject)CreateStreamDictionary((DocumentContext)resources, default(bool?)));
        }
        if (resources.GetPrevious() != null)
        {
            resources.GetPrevious().SetChild(name, value);
        }
    }

    /// <summary>
    /// Same two steps for the shading dictionary, read through GetNext(); its key is the one
    /// CreateColorFromPattern looks up inside a pattern.
    /// </summary>
    private static void AddShadingResource(IDocumentNodeMap resources, IStreamObject value, INamedValue name)
    {
        if (resources.GetNext() == null)
        {
            ((INamedValueMap)resources).SetChild(StringDecoder2.GetString(1580231889), (IStreamObject)CreateStreamDictionary((DocumentContext)resources, default(bool?)));
        }
        if (resources.GetNext() != null)
        {
            resources.GetNext().SetChild(name, value);
        }
    }

    /// <summary>
    /// Shading names are searched in GetNext(), with their own format string.
    /// </summary>
    private static INamedValue NextShadingName(IDocumentNodeMap resources)
    {
        return CreateUniqueName(resources.GetNext(), StringDecoder2.GetString(1581138845));
    }

    /// <summary>
    /// Returns null when the reference has no dictionary or the dictionary lacks the pattern-type
    /// entry. Tiling wraps the reference as PageContent2 and Shading as AnnotationWrapper; any
    /// other number throws InvalidOperationException with that number in the message.
    /// </summary>
    public static IImageSource ResolveAnnotationAppearance(IChannelState reference)
    {
        INamedValueMap dictionary = reference.Value().GetOsu();
        if (dictionary == null || !dictionary.ContainsKey(StringDecoder2.GetString(1580231879)))
        {
            return null;
        }
        FontFlags2 patternKind = (FontFlags2)dictionary[StringDecoder2.GetString(1580231879)].GetSm().IntValue();
        if (patternKind == FontFlags2.Tiling)
        {
            return CreatePatternContent(reference);
        }
        if (patternKind == FontFlags2.Shading)
        {
            return WrapShadingPattern(reference);
        }
        throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1581138833), (object)(int)patternKind));
    }

    /// <summary>
    /// Builds a RangeSelector shading and registers it as a pattern under a fresh pattern name,
    /// which is returned through name.
    /// </summary>
    public static AnnotationWrapper CreateShadingPattern(IDocumentNodeMap resources, IImageProcessor colorSpace, IDataSource2 background, IDoubleSeries function, out INamedValue name)
    {
        RangeSelector shading = new RangeSelector((DocumentContext)resources, function, colorSpace, background);
        return WrapShadingPattern(resources, (INamedValueMap)shading, out name);
    }

    public static AnnotationWrapper CreateShadingPattern(IDocumentNodeMap resources, IImageProcessor colorSpace, IDataSource2 background, IDoubleSeries function, double[] domain, out INamedValue name)
    {
        // This overload also passes function.LowerBounds() and the domain as a number array.
        RangeSelector shading = new RangeSelector((DocumentContext)resources, function, colorSpace, background, function.LowerBounds(), CreateNumberArray((DocumentContext)resources, domain));
        return WrapShadingPattern(resources, (INamedValueMap)shading, out name);
    }

    /// <summary>
    /// The name is chosen before AddPatternResource may create the pattern dictionary, so with no
    /// dictionary the index-0 name is used.
    /// </summary>
    private static AnnotationWrapper WrapShadingPattern(IDocumentNodeMap resources, INamedValueMap shading, out INamedValue name)
    {
        name = NextPatternName(resources);
        AnnotationWrapper pattern = new AnnotationWrapper((DocumentContext)resources, shading);
        AddPatternResource(resources, pattern, name);
        return pattern;
    }

    private static AnnotationWrapper WrapShadingPattern(IChannelState reference)
    {
        AnnotationWrapper pattern = new AnnotationWrapper(reference);
        return pattern;
    }

    /// <summary>
    /// Only Axial and Radial build a shading object here, each with the coordinates as a number
    /// array, function.LowerBounds() and both extend flags. With asPattern, the shading is wrapped,
    /// registered in the pattern dictionary, and the pattern's own dictionary from GetOsu() is
    /// returned. Otherwise the shading itself is stored in the shading dictionary and returned. In
    /// both cases name comes from the dictionary that was written to.
    /// </summary>
    public static INamedValueMap CreateShadingObject(ShadingType2 type, IDocumentNodeMap resources, IImageProcessor colorSpace, IDataSource2 background, IDoubleSeries function, double[] coordinates, out INamedValue name, bool extendStart, bool extendEnd, bool asPattern)
    {
        OperandList shading = null;
        if (type == ShadingType2.Axial)
        {
            shading = new DomainRangeSpec((DocumentContext)resources, CreateNumberArray((DocumentContext)resources, coordinates), function, colorSpace, background, function.LowerBounds(), extendStart, extendEnd);
        }
        else if (type == ShadingType2.Radial)
        {
            shading = new DomainRangeFunction((DocumentContext)resources, CreateNumberArray((DocumentContext)resources, coordinates), function, colorSpace, background, function.LowerBounds(), extendStart, extendEnd);
        }
        if (asPattern)
        {
            AnnotationWrapper pattern = new AnnotationWrapper((DocumentContext)resources, (INamedValueMap)shading);
            name = NextPatternName(resources);
            AddPatternResource(resources, pattern, name);
            return pattern.GetOsu();
        }
        name = NextShadingName(resources);
        AddShadingResource(resources, shading, name);
        return shading;
    }

    /// <summary>
    /// Builds an axial shading with both extend flags false, always registered as a pattern;
    /// CreateRadialShading does the same with DomainRangeFunction.
    /// </summary>
    public static AnnotationWrapper CreateAxialShading(IDocumentNodeMap resources, IImageProcessor colorSpace, IDataSource2 background, IDoubleSeries function, double[] coordinates, out INamedValue name)
    {
        DomainRangeSpec shading = new DomainRangeSpec((DocumentContext)resources, CreateNumberArray((DocumentContext)resources, coordinates), function, colorSpace, background, function.LowerBounds(), false, false);
        return WrapShadingPattern(resources, (INamedValueMap)shading, out name);
    }

    public static AnnotationWrapper CreateRadialShading(IDocumentNodeMap resources, IImageProcessor colorSpace, IDataSource2 background, IDoubleSeries function, double[] coordinates, out INamedValue name)
    {
        DomainRangeFunction shading = new DomainRangeFunction((DocumentContext)resources, CreateNumberArray((DocumentContext)resources, coordinates), function, colorSpace, background, function.LowerBounds(), false, false);
        return WrapShadingPattern(resources, (INamedValueMap)shading, out name);
    }

    /// <summary>
    /// CidFontDescriptor receives the three bit counts as numbers and decode as a number array.
    /// function is passed only when it is not null, which chooses between two constructors. The
    /// result is registered as a pattern.
    /// </summary>
    public static AnnotationWrapper CreateImageObject(IDocumentNodeMap resources, IImageProcessor colorSpace, IDataSource2 background, int bitsPerCoordinate, int bitsPerComponent, int bitsPerFlag, IDoubleSeries function, double[] decode, byte[] data, out INamedValue name)
    {
        CidFontDescriptor shading;
        if (function != null)
        {
            shading = new CidFontDescriptor((DocumentContext)resources, colorSpace, background, CreateNumber(bitsPerCoordinate), CreateNumber(bitsPerComponent), CreateNumber(bitsPerFlag), CreateNumberArray((DocumentContext)resources, decode), function, data);
        }
        else
        {
            shading = new CidFontDescriptor((DocumentContext)resources, colorSpace, background, CreateNumber(bitsPerCoordinate), CreateNumber(bitsPerComponent), CreateNumber(bitsPerFlag), CreateNumberArray((DocumentContext)resources, decode), data);
        }
        return WrapShadingPattern(resources, (INamedValueMap)shading, out name);
    }

    /// <summary>
    /// CoonsPatchMesh builds a LinkWidget and TensorPatchMesh a MeshPatternData, each with or
    /// without function. Any other type throws before anything is created or registered.
    /// </summary>
    public static AnnotationWrapper CreateMeshShading(IDocumentNodeMap resources, IImageProcessor colorSpace, IDataSource2 background, int bitsPerCoordinate, int bitsPerComponent, int bitsPerFlag, IDoubleSeries function, double[] decode, byte[] data, ShadingType2 type, out INamedValue name)
    {
        ImageDescriptor shading;
        if (type == ShadingType2.CoonsPatchMesh)
        {
            if (function != null)
            {
                shading = new LinkWidget((DocumentContext)resources, colorSpace, background, CreateNumber(bitsPerCoordinate), CreateNumber(bitsPerComponent), CreateNumber(bitsPerFlag), CreateNumberArray((DocumentContext)resources, decode), function, data);
            }
            else
            {
                shading = new LinkWidget((DocumentContext)resources, colorSpace, background, CreateNumber(bitsPerCoordinate), CreateNumber(bitsPerComponent), CreateNumber(bitsPerFlag), CreateNumberArray((DocumentContext)resources, decode), data);
            }
        }
        else if (type == ShadingType2.TensorPatchMesh)
        {
            if (function != null)
            {
                shading = new MeshPatternData((DocumentContext)resources, colorSpace, background, CreateNumber(bitsPerCoordinate), CreateNumber(bitsPerComponent), CreateNumber(bitsPerFlag), CreateNumberArray((DocumentContext)resources, decode), function, data);
            }
            else
            {
                shading = new MeshPatternData((DocumentContext)resources, colorSpace, background, CreateNumber(bitsPerCoordinate), CreateNumber(bitsPerComponent), CreateNumber(bitsPerFlag), CreateNumberArray((DocumentContext)resources, decode), data);
            }
        }
        else
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581138504));
        }
        return WrapShadingPattern(resources, (INamedValueMap)shading, out name);
    }

    /// <summary>
    /// Like CreateImageObject, but builds Operation2 and puts verticesPerRow in the third number
    /// slot.
    /// </summary>
    public static AnnotationWrapper CreateFunctionShading(IDocumentNodeMap resources, IImageProcessor colorSpace, IDataSource2 background, int bitsPerCoordinate, int bitsPerComponent, int verticesPerRow, IDoubleSeries function, double[] decode, byte[] data, out INamedValue name)
    {
        Operation2 shading;
        if (function != null)
        {
            shading = new Operation2((DocumentContext)resources, colorSpace, background, CreateNumber(bitsPerCoordinate), CreateNumber(bitsPerComponent), CreateNumber(verticesPerRow), CreateNumberArray((DocumentContext)resources, decode), function, data);
        }
        else
        {
            shading = new Operation2((DocumentContext)resources, colorSpace, background, CreateNumber(bitsPerCoordinate), CreateNumber(bitsPerComponent), CreateNumber(verticesPerRow), CreateNumberArray((DocumentContext)resources, decode), data);
        }
        return WrapShadingPattern(resources, (INamedValueMap)shading, out name);
    }

    /// <summary>
    /// Maps a function kind to its class. Sampled and PostScriptCalculator require the reference's
    /// GetAbma() to be non-null and throw ArgumentException otherwise; Exponential and Stitching
    /// are built without that check. Unknown kinds throw ArgumentOutOfRangeException.
    /// </summary>
    public static IDoubleSeries CreateFunctionFromType(FunctionSplitKind kind, IChannelState function)
    {
        switch (kind)
        {
            case FunctionSplitKind.Sampled:
                if (function.GetAbma() == null)
                {
                    throw new System.ArgumentException(StringDecoder2.GetString(1581138522));
                }
                return new MultilinearLookup(function);
            case FunctionSplitKind.Exponential:
                return new PowerScaleMapper(function);
            case FunctionSplitKind.Stitching:
                return new SplineFunction(function);
            case FunctionSplitKind.PostScriptCalculator:
                if (function.GetAbma() == null)
                {
                    throw new System.ArgumentException(StringDecoder2.GetString(1581138522));
                }
                return new CurveInterpolator(function);
            default:
                throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1581138555));
        }
    }

    /// <summary>
    /// Reads the function type number, registers the dictionary under the next xref number and
    /// builds from that reference. Each call registers again, so two calls for one dictionary reach
    /// CreateDictionaryWithParent twice.
    /// </summary>
    public static IDoubleSeries CreateFunctionFromType(INamedValueMap dictionary)
    {
        INumericValue functionType = dictionary.GetChild(StringDecoder2.GetString(1580231865)).GetSm();
        IChannelState reference = CreateDictionaryWithParent((DocumentContext)dictionary, dictionary.GetXref().GetStart(), 0, (IStreamObject)dictionary);
        return CreateFunctionFromType((FunctionSplitKind)functionType.IntValue(), reference);
    }

    /// <summary>
    /// For an already registered function: the type number is read from the reference's value, cast
    /// to a dictionary, and nothing new is registered.
    /// </summary>
    public static IDoubleSeries CreateFunctionFromType(IChannelState function)
    {
        int functionType = ((INamedValueMap)(object)function.Value()).GetChild(StringDecoder2.GetString(1580231865)).GetSm().IntValue();
        return CreateFunctionFromType((FunctionSplitKind)functionType, function);
    }

    /// <summary>
    /// Each char of program becomes one byte through an unchecked cast that keeps only the low 8
    /// bits, so U+00E9 becomes 0xE9 and U+0101 becomes 0x01. The bytes are Flate-encoded into a
    /// stream, which is registered, given type 4, domain and range, and built as a
    /// PostScriptCalculator function.
    /// </summary>
    public static IDoubleSeries CreateSampledFunction(DocumentContext context, string program, double[] domain, double[] range)
    {
        byte[] data = new byte[program.Length];
        for (int index = 0; index < program.Length; index++)
        {
            data[index] = (byte)program[index];
        }
        PdfStream stream = CreateStreamFromBytes(context, ObjectKind3.FlateDecode, data);
        IChannelState reference = CreateDictionaryWithParent(context, context.GetXref().GetStart(), 0, (IStreamObject)stream);
        IMutableNodeList domainArray = CreateNumberArray(context, domain);
        IMutableNodeList rangeArray = CreateNumberArray(context, range);
        ((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580231865), (IStreamObject)CreateNumber(4));
        ((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580231831), (IStreamObject)domainArray);
        ((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580232522), (IStreamObject)rangeArray);
        return CreateFunctionFromType(FunctionSplitKind.PostScriptCalculator, reference);
    }

    /// <summary>
    /// Stores data Flate-encoded and registers the stream. It then writes type 0, domain, range,
    /// size and bits per sample, and resolves the function from the registered reference using the
    /// type just written.
    /// </summary>
    public static IDoubleSeries CreateInterpolationFunction(DocumentContext context, double[] domain, double[] range, double[] size, int bitsPerSample, byte[] data)
    {
        PdfStream stream = CreateStreamFromBytes(context, ObjectKind3.FlateDecode, data);
        IChannelState reference = CreateDictionaryWithParent(context, context.GetXref().GetStart(), 0, (IStreamObject)stream);
        // Checked after the stream is registered, so a mismatch still leaves a numbered object
        // behind. The rule enforced is that domain has twice as many values as size; a size of 1
        // value needs a domain of 2.
        if (size.Length * 2 != domain.Length)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581138444));
        }
        IMutableNodeList domainArray = CreateNumberArray(context, domain);
        IMutableNodeList rangeArray = CreateNumberArray(context, range);
        IMutableNodeList sizeArray = CreateNumberArray(context, size);
        ((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580231865), (IStreamObject)CreateNumber(0));
        ((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580231831), (IStreamObject)domainArray);
        ((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580232522), (IStreamObject)rangeArray);
        ((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580722842), (IStreamObject)sizeArray);
        ((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580234114), (IStreamObject)CreateNumber(bitsPerSample));
        return CreateFunctionFromType(reference);
    }

    /// <summary>
    /// Builds the basic interpolation function first, so its stream is already registered when the
    /// checks below run. Order 3 writes an entry with value 3; any other order leaves it absent.
    /// encode must have twice DimensionCount() values, for example 4 values for 2 inputs, and
    /// decode exactly UpperBoundCount() values.
    /// </summary>
    public static IDoubleSeries CreateInterpolationFunction(DocumentContext context, double[] domain, double[] range, double[] size, int bitsPerSample, int order, double[] encode, double[] decode, byte[] data)
    {
        IDoubleSeries function = CreateInterpolationFunction(context, domain, range, size, bitsPerSample, data);
        INamedValueMap dictionary = (INamedValueMap)(object)function.Value();
        if (order == 3)
        {
            dictionary.SetChild(StringDecoder2.GetString(1580234158), (IStreamObject)CreateNumber(3));
        }
        if (encode != null)
        {
            if (encode.Length != function.DimensionCount() * 2)
            {
                throw new System.ArgumentException(StringDecoder2.GetString(1581138472));
            }
            IMutableNodeList encodeArray = CreateNumberArray(context, encode);
            dictionary.SetChild(StringDecoder2.GetString(1580234146), (IStreamObject)encodeArray);
        }
        if (decode != null)
        {
            if (decode.Length != function.UpperBoundCount())
            {
                throw new System.ArgumentException(StringDecoder2.GetString(1581138649));
            }
            IMutableNodeList decodeArray = CreateNumberArray(context, decode);
            dictionary.SetChild(StringDecoder2.GetString(1580232604), (IStreamObject)decodeArray);
        }
        return function;
    }

    /// <summary>
    /// The dictionary is created before the domain null check, so a null domain throws after that
    /// allocation. Type 2, the domain and the exponent as a real number are written; the dictionary
    /// is then registered and resolved through CreateFunctionFromType.
    /// </summary>
    public static IDoubleSeries CreateExponentialFunction(DocumentContext context, double[] domain, double exponent)
    {
        INamedValueMap dictionary = CreateStreamDictionary(context, default(bool?));
        if (domain == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1581138684));
        }
        IMutableNodeList domainArray = CreateNumberArray(context, domain);
        dictionary.SetChild(StringDecoder2.GetString(1580231865), (IStreamObject)CreateNumber(2));
        dictionary.SetChild(StringDecoder2.GetString(1580231831), (IStreamObject)domainArray);
        dictionary.SetChild(StringDecoder2.GetString(1580565994), (IStreamObject)CreateRealNumber(exponent));
        return CreateFunctionFromType(CreateDictionaryWithParent(context, context.GetXref().GetStart(), 0, (IStreamObject)dictionary));
    }

    /// <summary>
    /// range is written first. startValues and endValues are checked only when UpperBoundCount() is
    /// above 0: with 3, a start array of 2 values throws, while with 0 any length is accepted. Null
    /// arrays leave their entries unset.
    /// </summary>
    public static IDoubleSeries CreateExponentialFunction(DocumentContext context, double[] domain, double exponent, double[] startValues, double[] endValues, double[] range)
    {
        IDoubleSeries function = CreateExponentialFunction(context, domain, exponent);
        INamedValueMap dictionary = (INamedValueMap)(object)function.Value();
        if (range != null)
        {
            dictionary.SetChild(StringDecoder2.GetString(1580232522), (IStreamObject)CreateNumberArray(context, range));
        }
        if (startValues != null)
        {
            if (function.UpperBoundCount() > 0 && startValues.Length != function.UpperBoundCount())
            {
                throw new System.ArgumentException(StringDecoder2.GetString(1581138673));
            }
            dictionary.SetChild(StringDecoder2.GetString(1580232542), (IStreamObject)CreateNumberArray(context, startValues));
        }
        if (endValues != null)
        {
            if (function.UpperBoundCount() > 0 && endValues.Length != function.UpperBoundCount())
            {
                throw new System.ArgumentException(StringDecoder2.GetString(1581138584));
            }
            dictionary.SetChild(StringDecoder2.GetString(1580474102), (IStreamObject)CreateNumberArray(context, endValues));
        }
        return function;
    }

    /// <summary>
    /// domain needs exactly 2 values. With k non-null functions, bounds needs k - 1 values and
    /// encode needs 2k. For example, 3 functions need 2 bounds and 6 encode values.
    /// </summary>
    public static IDoubleSeries CreateStitchingFunction(DocumentContext context, double[] domain, IDoubleSeries[] functions, double[] bounds, double[] encode)
    {
        INamedValueMap dictionary = CreateStreamDictionary(context, default(bool?));
        if (domain == null || domain.Length != 2)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581138595));
        }
        IMutableNodeList domainArray = CreateNumberArray(context, domain);
        // Built before the bounds and encode checks, since those compare against the number of
        // functions actually stored.
        IMutableNodeList functionArray = CreateArrayFromValues(context, functions);
        if (bounds == null || bounds.Length != functionArray.GetCount() - 1)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581141337));
        }
        IMutableNodeList boundsArray = CreateNumberArray(context, bounds);
        if (encode == null || encode.Length != functionArray.GetCount() * 2)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581141356));
        }
        IMutableNodeList encodeArray = CreateNumberArray(context, encode);
        // Entries are written only after all three checks pass, so a failed call leaves the
        // dictionary unregistered.
        dictionary.SetChild(StringDecoder2.GetString(1580231865), (IStreamObject)CreateNumber(3));
        dictionary.SetChild(StringDecoder2.GetString(1580234161), (IStreamObject)functionArray);
        dictionary.SetChild(StringDecoder2.GetString(1580231831), (IStreamObject)domainArray);
        dictionary.SetChild(StringDecoder2.GetString(1580233793), (IStreamObject)boundsArray);
        dictionary.SetChild(StringDecoder2.GetString(1580234146), (IStreamObject)encodeArray);
        // Registered under the next xref number and resolved as a Stitching function through the
        // type just written.
        return CreateFunctionFromType(CreateDictionaryWithParent(context, context.GetXref().GetStart(), 0, (IStreamObject)dictionary));
    }

    /// <summary>
    /// Pattern colour spaces are rejected. After the EncodedStreamObject is built from the raw
    /// data, the procedure name for the colour space is added to the resources if not already
    /// present.
    /// </summary>
    public static IPdfPageRenderer CreateTilingPattern(IDocumentNodeMap resources, int width, int height, IImageProcessor colorSpace, int bitsPerComponent, byte[] data)
    {
        if (colorSpace.GetFilter() == ColorSpaceKind.Pattern)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581141347));
        }
        EncodedStreamObject image = new EncodedStreamObject(resources, width, height, colorSpace, bitsPerComponent, data);
        EnsureColorSpaceResource(resources, colorSpace);
        return image;
    }

    /// <summary>
    /// Same image construction, but from a context only; nothing is added to any resources.
    /// </summary>
    public static IPdfPageRenderer CreateTilingPattern(DocumentContext context, int width, int height, IImageProcessor colorSpace, int bitsPerComponent, byte[] data)
    {
        if (colorSpace.GetFilter() == ColorSpaceKind.Pattern)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581141347));
        }
        EncodedStreamObject image = new EncodedStreamObject(context, width, height, colorSpace, bitsPerComponent, data);
        return image;
    }

    /// <summary>
    /// Wraps an existing image stream.
    /// </summary>
    public static IPdfPageRenderer CreateTilingPattern(PdfStream stream)
    {
        EncodedStreamObject image = new EncodedStreamObject(stream);
        return image;
    }

    /// <summary>
    /// Maps the colour space to one of three procedure names: one for gray kinds, one for RGB,
    /// CMYK, CalRGB and Lab, and one for Indexed. ICCBased with GetBitsPerComponent() of 1 takes
    /// the gray name, otherwise the colour one. Separation and DeviceN recurse on their alternate
    /// descriptor, so a Separation over DeviceCMYK adds the colour name. Pattern and any other kind
    /// throw ArgumentOutOfRangeException.
    /// </summary>
    public static void EnsureColorSpaceResource(IDocumentNodeMap resources, IImageProcessor colorSpace)
    {
        ColorSpaceKind kind = colorSpace.GetFilter();
        switch (kind)
        {
            case ColorSpaceKind.DeviceGray:
            case ColorSpaceKind.CalGray:
                EnsureColorSpaceResource(resources, StringDecoder2.GetString(1581141289));
                break;
            case ColorSpaceKind.DeviceRGB:
            case ColorSpaceKind.DeviceCMYK:
            case ColorSpaceKind.CalRGB:
            case ColorSpaceKind.Lab:
                EnsureColorSpaceResource(resources, StringDecoder2.GetString(1580205979));
                break;
            case ColorSpaceKind.ICCBased:
                if (colorSpace.GetBitsPerComponent() == 1)
                {
                    EnsureColorSpaceResource(resources, StringDecoder2.GetString(1581141289));
                }
                else
                {
                    EnsureColorSpaceResource(resources, StringDecoder2.GetString(1580205979));
                }
                break;
            case ColorSpaceKind.Indexed:
                EnsureColorSpaceResource(resources, StringDecoder2.GetString(1581141308));
                break;
            case ColorSpaceKind.Separation:
            case ColorSpaceKind.DeviceN:
                {
                    SeparationColorSpace2 separation = (object)colorSpace as SeparationColorSpace2;
                    DeviceNColorSpace2 deviceN = (object)colorSpace as DeviceNColorSpace2;
                    IImageProcessor alternate = separation == null ? deviceN.GetDescriptor() : separation.GetDescriptor();
                    EnsureColorSpaceResource(resources, alternate);
                    break;
                }
            default:
                throw new System.ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// When the procedure array is missing, it is created empty and the scan is skipped; otherwise
    /// a name already present ends the method with no change. The name is appended only if
    /// GetStyle() returns the array afterwards, so each name appears at most once when every
    /// addition goes through here.
    /// </summary>
    public static void EnsureColorSpaceResource(IDocumentNodeMap resources, string procedureName)
    {
        if (resources.GetStyle() == null)
        {
            ((INamedValueMap)resources).SetChild(StringDecoder2.GetString(1580206002), (IStreamObject)CreateArray((DocumentContext)resources));
        }
        else
        {
            for (int index = 0; index < resources.GetStyle().GetCount(); index++)
            {
                if (resources.GetStyle()[index].GetYuv().GetValue() == procedureName)
                {
                    return;
                }
            }
        }
        if (resources.GetStyle() != null)
        {
            resources.GetStyle().Add((IStreamObject)CreateName(procedureName));
        }
    }

    /// <summary>
    /// Builds a StringValueObject from a context and a string, or below from a dictionary.
    /// </summary>
    public static IKeyedEnumerable CreateSignatureField(DocumentContext context, string value)
    {
        StringValueObject field = new StringValueObject(context, value);
        return field;
    }

    public static IKeyedEnumerable CreateSignatureField(INamedValueMap dictionary)
    {
        StringValueObject field = new StringValueObject(dictionary);
        return field;
    }

    /// <summary>
    /// A null widget throws ArgumentNullException, and a widget whose Resolve() result is not a
    /// dictionary throws ArgumentException. The result is always a NodeResolver5.
    /// </summary>
    public static IDataNode CreateFieldFromWidget(IChannelState widget)
    {
        if (widget == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1581141299));
        }
        INamedValueMap dictionary = (object)widget.Resolve() as INamedValueMap;
        if (dictionary == null)
        {
            throw new System.ArgumentException();
        }
        return new NodeResolver5(dictionary);
    }

    /// <summary>
    /// Same checks as CreateFieldFromWidget, but a dictionary without one specific key yields
    /// SymbolTable3 instead of NodeResolver5.
    /// </summary>
    public static IDocumentCollection CreateFieldFromTextWidget(IChannelState widget)
    {
        if (widget == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1581141444));
        }
        INamedValueMap dictionary = (object)widget.Resolve() as INamedValueMap;
        if (dictionary == null)
        {
            throw new System.ArgumentException();
        }
        if (dictionary.ContainsKey(StringDecoder2.GetString(1580725593)))
        {
            return new NodeResolver5(dictionary);
        }
        return new SymbolTable3(dictionary);
    }

    /// <summary>
    /// Dictionary form of the previous method, with the same key test.
    /// </summary>
    public static IDocumentCollection CreateFieldFromTextWidget(INamedValueMap dictionary)
    {
        if (dictionary == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1581141465));
        }
        if (dictionary.ContainsKey(StringDecoder2.GetString(1580725593)))
        {
            return new NodeResolver5(dictionary);
        }
        return new SymbolTable3(dictionary);
    }

    /// <summary>
    /// Same as the other CreateTrailerForHost overloads, with an extra flag forwarded to the
    /// PdfDocumentStore constructor.
    /// </summary>
    public static IStreamSurface CreateTrailerForHost(IAnnotationHost host, INamedValueMap dictionary, System.Collections.Generic.IEnumerable<RecordHeader6> records, bool flag)
    {
        PdfDocumentStore store = new PdfDocumentStore(records, dictionary, host, flag);
        return store;
    }

    public static IPropertyHolder CreateExtendedGraphicsState(DocumentContext context)
    {
        ExtendedGraphicsState result = new ExtendedGraphicsState(context);
        return result;
    }

    /// <summary>
    /// Returns null when the host has no SecurityKey. A reference without a dictionary gets a new
    /// empty DictionaryNode, made with host.AcroForm() as its context; that dictionary is not
    /// stored anywhere else.
    /// </summary>
    public static IMetadata CreateFileSpecification(IAnnotationHost host)
    {
        IChannelState metadata = host.SecurityKey();
        if (metadata != null)
        {
            INamedValueMap dictionary = metadata.GetOsu();
            if (dictionary == null)
            {
                dictionary = new DictionaryNode((DocumentContext)host.AcroForm());
            }
            return new CacheEntryAdapter(dictionary);
        }
        return null;
    }

    public static IAttributeMap CreateEmbeddedFile(INamedValueMap dictionary)
    {
        FontResource3 resource = new FontResource3(dictionary);
        return resource;
    }

    public static IMetadata CreateFileSpecification(INamedValueMap dictionary)
    {
        CacheEntryAdapter adapter = new CacheEntryAdapter(dictionary);
        return adapter;
    }

    public static INamedValueMapEx CreateFontFile(INamedValueMap dictionary)
    {
        ExtendedValueMap map = new ExtendedValueMap(dictionary);
        return map;
    }

    /// <summary>
    /// Requires a stream with a subtype entry, under the same key that ResolveFontDescriptor reads.
    /// Three subtypes are accepted: the first gives EmbeddedView when one more key is present and
    /// SvgViewportElement otherwise, the second gives EncodedStreamObject, and the third gives
    /// EmbeddedView. A missing entry and an unknown subtype throw the same ArgumentException.
    /// </summary>
    public static IBoundsProvider CreateFieldByType(PdfStream stream, IDocumentNodeMap resources)
    {
        if (stream == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1581141458));
        }
        if (!((INamedValueMap)stream).ContainsKey(StringDecoder2.GetString(1580230355)))
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581141479));
        }
        string subtype = ((INamedValueMap)stream).GetChild(StringDecoder2.GetString(1580230355)).GetYuv().GetValue();
        if (subtype == StringDecoder2.GetString(1581228805))
        {
            if (((INamedValueMap)stream).ContainsKey(StringDecoder2.GetString(1581141386)))
            {
                return new EmbeddedView(stream);
            }
            return new SvgViewportElement(stream, resources);
        }
        if (subtype == StringDecoder2.GetString(1580461630))
        {
            return new EncodedStreamObject(stream);
        }
        if (subtype == StringDecoder2.GetString(1581206222))
        {
            return new EmbeddedView(stream);
        }
        throw new System.ArgumentException(StringDecoder2.GetString(1581141479));
    }

    public static IOptionHolder CreateEmptyBuffer()
    {
        return new PropertyBag3();
    }

    /// <summary>
    /// Reads the shading type through the indexer. FunctionBased and Radial both give
    /// DomainRangeFunction, and Axial gives DomainRangeSpec; other types throw ArgumentException.
    /// </summary>
    public static OperandList CreateTransformFunction(INamedValueMap dictionary)
    {
        switch ((ShadingType2)dictionary[StringDecoder2.GetString(1580231911)].GetSm().IntValue())
        {
            case ShadingType2.FunctionBased:
                return new DomainRangeFunction(dictionary);
            case ShadingType2.Axial:
                return new DomainRangeSpec(dictionary);
            case ShadingType2.Radial:
                return new DomainRangeFunction(dictionary);
        }
        throw new System.ArgumentException(StringDecoder2.GetString(1581141403));
    }

    /// <summary>
    /// Builds a ContentReader2 over a reader and a context, with the flag passed through.
    /// </summary>
    internal static ISignatureData CreateDocumentFromSource(IStreamReader2 reader, DocumentContext context, bool flag)
    {
        ContentReader2 result = new ContentReader2(reader, context, flag);
        return result;
    }

    /// <summary>
    /// Picks a reader by bits per component: 1 gives BitStreamReader2, 4 NibbleReader, 8
    /// StreamAdapter2, and any other value, such as 2, 16 or 0, gives a StreamRecordReader that is
    /// told the bit count.
    /// </summary>
    internal static IByteSink CreateFilterByCode(int bitsPerComponent, System.IO.Stream stream)
    {
        if (bitsPerComponent == 1)
        {
            return new BitStreamReader2(stream);
        }
        else if (bitsPerComponent == 4)
        {
            return new NibbleReader(stream);
        }
        else if (bitsPerComponent == 8)
        {
            return new StreamAdapter2(stream);
        }
        else
        {
            return new StreamRecordReader(bitsPerComponent, stream);
        }
    }

    /// <summary>
    /// Versions 1.1 to 1.7 each map to their own class. Version 1.0, version 2.0 and every
    /// conformance format throw a System.Exception naming the format.
    /// </summary>
    internal static DocumentEncryptor CreateVersionHandler(DraneZo.PdfFormat format)
    {
        switch (format)
        {
            case DraneZo.PdfFormat.v_1_1:
                return new XmlPdfSaver();
            case DraneZo.PdfFormat.v_1_2:
                return new PdfXmlExporter();
            case DraneZo.PdfFormat.v_1_3:
                return new XmlConverter();
            case DraneZo.PdfFormat.v_1_4:
                return new DocumentCleaner();
            case DraneZo.PdfFormat.v_1_5:
                return new DocumentEncryptor2();
            case DraneZo.PdfFormat.v_1_6:
                return new AesPdfExporter();
            case DraneZo.PdfFormat.v_1_7:
                return new PdfExportHandler();
            default:
                throw new System.Exception(string.Format(StringDecoder2.GetString(1581141432), (object)format));
        }
    }
}
