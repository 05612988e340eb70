/*
 * Holds several small, separate types. Jpeg2000Transcoder decodes a JPEG 2000 stream with the
 * OpenJpeg decoder and returns its component samples as interleaved little-endian bytes.
 * FilePathUtils checks a file extension and finds a free file name in a folder by raising a
 * numeric counter. The builder and provider classes work through an ActionContext: they pull typed
 * values from it and push results back, and always return true unless they throw. The rest are a
 * delegate-backed observer, a less-or-equal operator on an evaluation stack, a keyed list of image
 * blocks, and a service registration extension.
 */
using System.Collections.Generic;

internal sealed class Jpeg2000Transcoder : IStreamFilter
{
    /// <summary>
    /// This is a mutable static field shared by every instance, and IsReversible reports it.
    /// </summary>
    internal static bool IsEnabled = true;

    public DecodeMode GetFilterParams()
    {
        return DecodeMode.JpxDecode;
    }

    /// <summary>
    /// Both streams are rewound, so colorStream is written from its start. The index and attributes
    /// are passed on to Decode, whose stream is disposed after the copy.
    /// </summary>
    public void Filter(System.IO.Stream outputStream, System.IO.Stream colorStream, int index, params object[] attributes)
    {
        outputStream.Seek(0L, System.IO.SeekOrigin.Begin);
        colorStream.Seek(0L, System.IO.SeekOrigin.Begin);
        using (System.IO.Stream stream = Decode(outputStream, index, attributes))
        {
            // The copy uses a 4096-byte buffer and ends when Read returns 0.
            byte[] array = new byte[0x1000];
            byte[] array2 = array;
            for (int length = stream.Read(array2, 0, array2.Length); length > 0; length = stream.Read(array2, 0, array2.Length))
            {
                colorStream.Write(array2, 0, length);
            }
        }
    }

    /// <summary>
    /// The whole input is copied into memory and decoded with header, decode and end steps in that
    /// order. The result is a stream of raw samples, positioned at 0.
    /// </summary>
    public System.IO.Stream Decode(System.IO.Stream stream, int cacheType, params object[] attributes)
    {
        stream.Seek(0L, System.IO.SeekOrigin.Begin);
        SelneNo.FileFormats.Jpeg2000.OpenJpeg.Decoder.OpenJpegImageComponent[] components;
        System.IO.MemoryStream copyStream = new System.IO.MemoryStream();
        stream.CopyTo(copyStream);
        copyStream.Seek(0L, System.IO.SeekOrigin.Begin);
        SelneNo.FileFormats.Jpeg2000.OpenJpeg.Decoder.OpenJpegImageData image = null;
        // The private stream wrapper and the decoder are both built over the same in-memory copy.
        // The wrapper is disposed only after OnEndDecompress has run.
        using (SelneNo.FileFormats.Jpeg2000.OpenJpeg.Decoder.OpenJpegStreamPrivate outputStream = new SelneNo.FileFormats.Jpeg2000.OpenJpeg.Decoder.OpenJpegStreamPrivate(copyStream, 1048576L))
        {
            SelneNo.MemoryManagement.MemMgr memoryManager = SelneNo.MemoryManagement.MemMgr.Create(0);
            SelneNo.FileFormats.Jpeg2000.OpenJpegDecoder decoder = new SelneNo.FileFormats.Jpeg2000.OpenJpegDecoder(copyStream, memoryManager, null);
            // Only the JP2 container reader has this flag. Setting it makes the reader skip the
            // pclr, cmap and cdef boxes, so the stored components come out unmapped. A bare
            // codestream skips this step.
            if (decoder.Decoder.Codec is SelneNo.FileFormats.Jpeg2000.OpenJpeg.Decoder.OpenJpegJp2CodeStreamReader jp2CodeStreamReader)
            {
                jp2CodeStreamReader.IgnorePclrCmapCdef = true;
            }

            // ReadHeader and Decode fill image through ref. Either one returning false stops
            // decoding with an ArgumentException.
            if (!decoder.Decoder.ReadHeader(outputStream, decoder.Decoder.Codec, ref image))
            {
                throw new System.ArgumentException(StringTable2.GetString2(-1500182081));
            }

            if (!decoder.Decoder.Decode(decoder.Decoder.Codec, outputStream, ref image, memoryManager))
            {
                throw new System.ArgumentException(StringTable2.GetString2(-1500182197));
            }

            decoder.Decoder.OnEndDecompress(decoder.Decoder.Codec, outputStream);
        }

        components = image.Components;

        System.IO.MemoryStream decodedStream = new System.IO.MemoryStream();
        // With no components the returned stream is empty.
        if (components.Length != 0)
        {
            // The first component's precision is used as the byte width for every component. For
            // example, 8 gives 1 byte and 16 gives 2, while 12 fails the multiple-of-8 check and
            // throws.
            uint precision = components[0].Precision;
            int numBytes = (int)(precision / 8);
            if ((precision & 7u) != 0)
            {
                throw new System.NotImplementedException();
            }

            // The loop runs over sample positions taken from the first component's count and
            // writes one sample from each component in turn. With three 8-bit components the
            // output is c0[0], c1[0], c2[0], c0[1] and so on.
            for (int row = 0; row < components[0].Data.Count; row++)
            {
                for (int i = 0; i < components.Length; i++)
                {
                    int sample = components[i].Data[row];
                    for (int idx = 0; idx < numBytes; idx++)
                    {
                        // Bytes are written low byte first. A 16-bit sample 0x1234 becomes 0x34
                        // then 0x12, and the byte cast drops any bits above the precision.
                        byte part = (byte)(sample >> idx * 8);
                        decodedStream.WriteByte(part);
                    }
                }
            }
        }

        decodedStream.Seek(0L, System.IO.SeekOrigin.Begin);
        // The caller owns the returned stream. Filter disposes it through its using block.
        return new System.IO.BufferedStream(decodedStream, 4096);
    }

    public bool IsReversible()
    {
        return IsEnabled;
    }
}

internal static class FilePathUtils
{
    internal static bool HasFileExtension(string path)
    {
        // Path.GetExtension includes the leading dot, and the comparison ignores case.
        return string.Equals(System.IO.Path.GetExtension(path), StringTable2.GetString2(-1499830623), System.StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// The loop keeps building candidate names until no file exists at the combined path, then
    /// returns that path. A name that matches the pattern has its counter group raised by one; for
    /// example, a counter of 3 becomes 4.
    /// </summary>
    internal static string GetUniqueFilePath(string folder, string file)
    {
        string path = System.IO.Path.Combine(folder, file);
        // Names that lack a counter get this starting value in the else branch.
        int index = 1;
        string pattern = StringTable2.GetString2(-1500390907);
        for (; System.IO.File.Exists(path); path = System.IO.Path.Combine(folder, file))
        {
            System.Text.RegularExpressions.Match match = DraneZo.Text.RegexManager.Match(file, pattern);
            if (match.Success)
            {
                string nameBase = match.Groups[StringTable2.GetString2(-1499936253)].Value;
                index = int.Parse(match.Groups[StringTable2.GetString2(-1499688485)].Value) + 1;
                string extension = match.Groups[StringTable2.GetString2(-1500390975)].Value;
                file = string.Format(StringTable2.GetString2(-1500390927), nameBase, index, extension);
            }
            else
            {
                // A name without a match keeps its own stem and extension, and the counter goes
                // between them using the same format string.
                file = string.Format(StringTable2.GetString2(-1500390927), System.IO.Path.GetFileNameWithoutExtension(file), index, System.IO.Path.GetExtension(file));
            }
        }

        return path;
    }
}

internal sealed class CompositeNode : RequestContext2
{
    public override string __n9765f1ab514a1447fe7e7137()
    {
        return StringTable2.GetString2(-1499688645);
    }

    public override void __ncff9864620770a645be7e3a1()
    {
        fgsd(this);
    }

    public override void __nc4a988a7bd22dc8037967cd7(INodeVisitor visitor)
    {
        // The visitor is kept in a field rather than visited here.
        fgrz = visitor;
    }

    public override void __n784c067064a4485c6226d333(INodeVisitor visitor)
    {
        // Only the first entry is used. It must be a ChildNode, or the cast throws
        // InvalidCastException.
        ChildNode child = (ChildNode)etlm[0];
        child.__n784c067064a4485c6226d333(visitor);
    }
}

[System.Serializable]
internal sealed class MenuBuilder : ItemBuilderBase
{
    public override string __n2602aa96972267d49aa5d6d4()
    {
        return StringTable2.GetString2(-1499782932);
    }

    /// <summary>
    /// Six wrapped fields are pushed in a fixed order, and that order is what a consumer reading
    /// them back sees.
    /// </summary>
    public override bool __nbb4b5bc2c7c1cfb7582fa21c(ActionContext resources)
    {
        resources.__n9aedb640c33024f645be1af7(new ItemWrapper(aoav));
        resources.__n9aedb640c33024f645be1af7(new ItemWrapper(aoaw));
        resources.__n9aedb640c33024f645be1af7(new ItemWrapper(aoax));
        resources.__n9aedb640c33024f645be1af7(new ItemWrapper(aoay));
        resources.__n9aedb640c33024f645be1af7(new ItemWrapper(aoaz));
        resources.__n9aedb640c33024f645be1af7(new ItemWrapper(aoba));
        return true;
    }
}

[System.Serializable]
internal sealed class ValueReader : SerializationSurrogateBase
{
    private bool initialized = false;

    /// <summary>
    /// initialized is always false when a constructor starts, so every parameterless construction
    /// runs Initialize. The serialization constructor skips it and leaves alhp unset.
    /// </summary>
    public ValueReader()
    {
        if (!initialized)
        {
            Initialize();
            initialized = true;
        }
    }

    public ValueReader(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }

    public override string __n2602aa96972267d49aa5d6d4()
    {
        return StringTable2.GetString2(-1499776871);
    }

    private void Initialize()
    {
        alhp = new System.Type[1] { typeof(Dispatcher) };
    }

    /// <summary>
    /// An OffsetProvider is used directly. A TextValue is parsed into one, and text that cannot be
    /// parsed is logged to standard error and replaced with 0. Any other input goes to
    /// Dispatcher.dlrb with an EmptyValue.
    /// </summary>
    public override bool __nbb4b5bc2c7c1cfb7582fa21c(ActionContext resources)
    {
        if (resources.__n0ca80721f23dd904dbdd76db(typeof(OffsetProvider)))
        {
            OffsetProvider offsetProvider = resources.__n505196d6cf5a255a1654d50e();
            resources.__n9aedb640c33024f645be1af7(offsetProvider.__nfcf29881b77bb86300e48d46());
        }
        else if (resources.__n0ca80721f23dd904dbdd76db(typeof(TextValue)))
        {
            TextValue textValue = resources.__nf76e73e15871cf07e0a7dead();
            try
            {
                OffsetProvider parsed = ValueParser.fwfc(textValue.__n9cab0507b7cbfa02de89d429());
                resources.__n9aedb640c33024f645be1af7(parsed.__nfcf29881b77bb86300e48d46());
            }
            catch (System.FormatException)
            {
                System.Console.Error.WriteLine(StringTable2.GetString2(-1499776877) + textValue);
                resources.__n9aedb640c33024f645be1af7(0);
            }
        }
        else
        {
            Dispatcher.dlrb(resources, new EmptyValue());
        }

        return true;
    }
}

[System.Serializable]
internal class DefaultItemProvider : ComponentBase
{
    /// <summary>
    /// The ten instances come from a factory handed to LazyValue and are returned through dstu.
    /// </summary>
    private static LazyValue<ComponentBase[]> components = new LazyValue<ComponentBase[]>(new LazyValue<ComponentBase[]>.LazyFactory(() =>
    {
        ComponentBase[] array = new ComponentBase[10] { new hes(), new jiw(), new akd(), new kml(), new lqy(), new ies(), new rqu(), new hua(), new fbg(), new qjb() };
        return array;
    }));

    public override ComponentBase[] __n15005b482f149b4d77e04b7b()
    {
        ComponentBase[] result = components.dstu();
        return result;
    }

    public override bool __nbb4b5bc2c7c1cfb7582fa21c(ActionContext resources)
    {
        // This always throws. The message carries the runtime type, so a subclass that does not
        // override this method fails here.
        throw new System.Exception(StringTable2.GetString2(-1499782637) + GetType());
    }
}

[System.Serializable]
internal sealed class CompositeSerializer : ItemBuilderBase
{
    private bool initialized = false;

    /// <summary>
    /// Initialize runs on each parameterless construction, as it does in ValueReader.
    /// </summary>
    public CompositeSerializer()
    {
        if (!initialized)
        {
            Initialize();
            initialized = true;
        }
    }

    public CompositeSerializer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }

    public override string __n2602aa96972267d49aa5d6d4()
    {
        return StringTable2.GetString2(-1499789708);
    }

    private void Initialize()
    {
        alhp = new System.Type[2]
        {
            typeof(ObjectGraph),
            typeof(DocumentNode)
        };
    }

    public override bool __nbb4b5bc2c7c1cfb7582fa21c(ActionContext resources)
    {
        // The DocumentNode is taken before the ObjectGraph, and the result must be a Dispatcher or
        // the cast throws.
        DocumentNode documentNode = resources.__n0b87d0256db91cdb9e62b631();
        ObjectGraph objectGraph = resources.__nc86e54562622bfbf0f7acdd0();
        resources.__n9aedb640c33024f645be1af7((Dispatcher)__n13879283a2cc18ba6466b626(objectGraph, documentNode.__n619bd6f4b4ed1526ae15fa27(), resources));
        return true;
    }
}

[System.Serializable]
internal sealed class ChildContainer : NodeBase, IItemCollection2
{
    private System.Collections.Generic.List<NodeBase> children;

    private System.Collections.Generic.List<NodeBase> items;

    public ChildContainer()
    {
        // Both lists start empty and are separate. The setters store the reference they are given,
        // and the getters hand out that same live list.
        SetChildren(new System.Collections.Generic.List<NodeBase>());
        SetItems(new System.Collections.Generic.List<NodeBase>());
    }

    public System.Collections.Generic.List<NodeBase> GetChildren()
    {
        return children;
    }

    public void SetChildren(System.Collections.Generic.List<NodeBase> value)
    {
        children = value;
    }

    public System.Collections.Generic.List<NodeBase> __nfd9d84ecdea47ef08e3aa0e1()
    {
        return items;
    }

    public void SetItems(System.Collections.Generic.List<NodeBase> value)
    {
        items = value;
    }

    /// <summary>
    /// Accepts the specified visitor.
    /// </summary>
    /// <param name="visitor">The visitor.</param>
    [System.Diagnostics.DebuggerStepThrough]
    public override void __n46e582c202ad5d9bf52033e9(INodeVisitor3 visitor)
    {
        // Double dispatch: the visitor picks its overload for ChildContainer.
        visitor.Visit(this);
    }
}

internal sealed class ActionObserver<T> : IObserver<T>
{
    private System.Action<T> onNext;

    private System.Action<System.Exception> onError;

    private System.Action onCompleted;

    /// <summary>
    /// The constructor is private, so instances come only from the Create overloads. They fill a
    /// missing onError with RethrowOnError and a missing onCompleted with NoOpAction.
    /// </summary>
    private ActionObserver(System.Action<T> onNext, System.Action<System.Exception> onError, System.Action onCompleted)
    {
        this.onNext = onNext;
        this.onError = onError;
        this.onCompleted = onCompleted;
    }

    public static readonly System.Action NoOpAction = () => { };

    /// <summary>
    /// This rethrows whatever exception the observable reports, so errors surface at the OnError
    /// call site.
    /// </summary>
    public static readonly System.Action<System.Exception> RethrowOnError = exception => { throw exception; };

    public static IObserver<T> Create(System.Action<T> onNext)
    {
        return new ActionObserver<T>(onNext, RethrowOnError, NoOpAction);
    }

    public static IObserver<T> Create(System.Action<T> onNext, System.Action onCompleted)
    {
        return new ActionObserver<T>(onNext, RethrowOnError, onCompleted);
    }

    public static IObserver<T> Create(System.Action<T> onNext, System.Action<System.Exception> onError, System.Action onCompleted)
    {
        return new ActionObserver<T>(onNext, onError, onCompleted);
    }

    public void OnNext(T value)
    {
        onNext(value);
    }

    public void OnError(System.Exception error)
    {
        onError(error);
    }

    public void OnCompleted()
    {
        onCompleted();
    }
}

internal sealed class LessOrEqualOperator : BinaryOperator2
{
    public override void __neb0d45cdeb2067f5fd63b0eb(EvalStack stack)
    {
        // The right operand is popped first because it was pushed last. Pushing 2 then 5 gives
        // left 2 and right 5, and true is pushed.
        double right = (double)stack.Pop();
        double left = (double)stack.Pop();
        stack.Push((BoolValue)(left <= right));
    }
}

internal sealed class ShortKeyedEntries : KeyedListBase
{
    /// <summary>
    /// Starts empty and is public, so callers add blocks directly. The short key is kept by the
    /// base class.
    /// </summary>
    public System.Collections.Generic.List<ImageBlock> Blocks = new System.Collections.Generic.List<ImageBlock>();

    public ShortKeyedEntries(short key) : base(key)
    {
    }
}

internal static partial class ServiceRegistrationExtensions
{
    /// <summary>
    /// The options object holds the given array reference and the flag. Its byej method is
    /// registered as the ServiceInstance factory, and the same collection is returned so calls can
    /// be chained.
    /// </summary>
    public static ServiceCollection WithLocales(this ServiceCollection services, string[] locales, bool enabled)
    {
        ServiceOptions options = new ServiceOptions();
        options.Locales = locales;
        options.Enabled = enabled;
        ServiceRegistry.fwhh<ServiceInstance>(services, new System.Func<System.IServiceProvider, ServiceInstance>(options.byej));
        return services;
    }

    private sealed partial class ServiceOptions
    {
        public string[] Locales;

        public bool Enabled;
    }
}
