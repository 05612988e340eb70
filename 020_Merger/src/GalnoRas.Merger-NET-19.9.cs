using Aspose.Cells;
using GalnoRas.Merger.Exceptions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;

internal sealed class Int64Variant : ValueBase
{
    private long storedValue;
    public Int64Variant()
    {
    }
    public long Value
    {
        get
        {
            return storedValue;
        }
        set
        {
            storedValue = value;
        }
    }
    public override object BoxedValue
    {
        get
        {
            return Value;
        }
        set
        {
            if (value is ulong)
            {
                Value = (long)(ulong)value;
                return;
            }
            if (value is float)
            {
                Value = (long)(float)value;
                return;
            }
            if (value is double)
            {
                Value = (long)(double)value;
                return;
            }
            Value = Convert.ToInt64(value);
        }
    }
    public override ValueBase Clone()
    {
        var copy = new Int64Variant();
        copy.Value = storedValue;
        copy.SetValueType(GetValueType());
        return copy;
    }
    public override int Kind
    {
        get
        {
            return 0x17;
        }
    }
    public override ValueBase CopyFrom(ValueBase source)
    {
        SetValueType(source.GetValueType());
        switch (source.Kind)
        {
            case 0x12:
                Value = Convert.ToByte(((BooleanValue)source).GetFlag());
                break;
            case 0x14:
                Value = (long)((DecimalValue)source).GetValue();
                break;
            case 0x16:
                Value = (long)((ShortVariant)source).GetShortValue();
                break;
            case 0x11:
                Value = (long)((ShortValue)source).GetValue();
                break;
            case 0x3:
                Value = (long)((SByteVariant)source).GetValue();
                break;
            case 0x7:
                Value = (long)((UShortVariant)source).GetUShortValue();
                break;
            case 0x5:
                Value = (long)((ByteValue)source).GetValue();
                break;
            case 0x17:
                Value = ((Int64Variant)source).Value;
                break;
            case 0xD:
                Value = (long)((UInt64Value)source).GetValue();
                break;
            case 0x10:
                Value = Convert.ToInt64((object)((EnumValue)source).GetEnum());
                break;
            case 0xE:
                Value = Convert.ToInt64(((ObjectValue)source).Content);
                break;
            case 0x15:
                Value = (long)((IntPtrVariant)source).Pointer;
                break;
            case 0x9:
                Value = (long)(ulong)((UIntPtrValue)source).GetValue();
                break;
            case 0x0:
                Value = (long)((FloatValue)source).Value;
                break;
            case 0x1:
                Value = (long)((NumericValue)source).GetValue();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}

internal sealed class RequestCollection : Collection<ResponseRecord>
{
    public RequestCollection()
    {
    }
}

internal sealed class PresentationLoader3 : ConversionRequestBase
{
    public Aspose.Slides.LoadOptions LoadOptions;
    public PresentationLoader3(FileFormat2 fileFormat, string fileName) : base(fileFormat, fileName)
    {
        LoadOptions = LoadOptionsFactory.CreateSlidesLoadOptions(format, inputName);
    }
    public PresentationLoader3(FileFormat2 fileFormat, string fileName, bool flag) : base(fileFormat, fileName, flag)
    {
        LoadOptions = LoadOptionsFactory.CreateSlidesLoadOptions(format, inputName);
    }
    public PresentationLoader3(FileFormat2 fileFormat, string fileName, string password, bool flag) : base(fileFormat, fileName, password, flag)
    {
        LoadOptions = LoadOptionsFactory.CreateSlidesLoadOptions(format, inputName);
    }
}

internal sealed class IntListValue : PageSelection
{
    private List<int> items;
    public IntListValue()
    {
        SetItems(new List<int>());
    }
    public IntListValue(List<int> values) : this()
    {
        if (values != null)
        {
            Items.AddRange(values);
        }
    }
    public IntListValue(int[] values) : this()
    {
        if (values != null)
        {
            Items.AddRange(values);
        }
    }
    public List<int> Items
    {
        get
        {
            return items;
        }
    }
    public void SetItems(List<int> values)
    {
        items = values;
    }
}

internal sealed class StreamTransform : IStreamTransformer
{
    public StreamTransform()
    {
    }
    public Stream Transform(Stream input, TransformOptions options)
    {
        var subsetter = new PresentationPageSubsetter();
        return subsetter.ExtractPages(input, options);
    }
}

internal sealed class IntPtrVariant : ValueBase
{
    private System.IntPtr pointer;
    public IntPtrVariant()
    {
    }
    public System.IntPtr Pointer
    {
        get
        {
            return pointer;
        }
        set
        {
            pointer = value;
        }
    }
    public override ValueBase Clone()
    {
        var copy = new IntPtrVariant();
        copy.Pointer = pointer;
        copy.SetValueType(GetValueType());
        return copy;
    }
    public override object BoxedValue
    {
        get
        {
            return Pointer;
        }
        set
        {
            Pointer = (System.IntPtr)value;
        }
    }
    public override int Kind
    {
        get
        {
            return 0x15;
        }
    }
    public override ValueBase CopyFrom(ValueBase source)
    {
        SetValueType(source.GetValueType());
        switch (source.Kind)
        {
            case 0x15:
                Pointer = ((IntPtrVariant)source).Pointer;
                break;
            case 0x14:
                Pointer = (System.IntPtr)(int)((DecimalValue)source).GetValue();
                break;
            case 0x16:
                Pointer = (System.IntPtr)(int)((ShortVariant)source).GetShortValue();
                break;
            case 0x11:
                Pointer = (System.IntPtr)((ShortValue)source).GetValue();
                break;
            case 0x3:
                Pointer = (System.IntPtr)(int)((SByteVariant)source).GetValue();
                break;
            case 0x7:
                Pointer = (System.IntPtr)(int)((UShortVariant)source).GetUShortValue();
                break;
            case 0x5:
                Pointer = (System.IntPtr)(long)((ByteValue)source).GetValue();
                break;
            case 0x17:
                Pointer = (System.IntPtr)((Int64Variant)source).Value;
                break;
            case 0xD:
                Pointer = (System.IntPtr)(long)((UInt64Value)source).GetValue();
                break;
            case 0xE:
                Pointer = (System.IntPtr)((ObjectValue)source).Content;
                break;
            case 0x0:
                Pointer = (System.IntPtr)(long)((FloatValue)source).Value;
                break;
            case 0x10:
                Pointer = new System.IntPtr(Convert.ToInt64((object)((EnumValue)source).GetEnum()));
                break;
            case 0x1:
                Pointer = (System.IntPtr)(long)((NumericValue)source).GetValue();
                break;
            case 0xA:
                MethodHandleValue handle = (MethodHandleValue)source;
                Pointer = handle.GetFunctionPointer();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}

internal sealed class XorStream : Stream
{
    private readonly int key;
    private Stream inner;
    public XorStream(Stream stream, int streamKey)
    {
        SetInner(stream);
        key = streamKey;
    }
    public Stream GetInner()
    {
        return inner;
    }
    private void SetInner(Stream stream)
    {
        inner = stream;
    }
    public override bool CanRead
    {
        get
        {
            return GetInner().CanRead;
        }
    }
    public override bool CanSeek
    {
        get
        {
            return GetInner().CanSeek;
        }
    }
    public override bool CanWrite
    {
        get
        {
            return GetInner().CanWrite;
        }
    }
    public override void Flush()
    {
        GetInner().Flush();
    }
    public override long Length
    {
        get
        {
            return GetInner().Length;
        }
    }
    public override long Position
    {
        get
        {
            return GetInner().Position;
        }
        set
        {
            GetInner().Position = value;
        }
    }
    private byte Apply(byte data, long position)
    {
        var mask = (byte)((long)(ulong)(uint)(key) | position);
        return (byte)(data ^ mask);
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        var data = new byte[count];
        Buffer.BlockCopy(buffer, offset, data, 0, count);
        var start = Position;
        for (var i = 0;
            i < count;
            i++)
        {
            data[i] = Apply(data[i], start + i);
        }
        GetInner().Write(data, 0, count);
    }
    public override int Read(byte[] buffer, int offset, int count)
    {
        var start = Position;
        var data = new byte[count];
        var read = GetInner().Read(data, 0, count);
        for (var i = 0;
            i < read;
            i++)
        {
            buffer[i + offset] = Apply(data[i], start + i);
        }
        return read;
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        return GetInner().Seek(offset, origin);
    }
    public override void SetLength(long length)
    {
        GetInner().SetLength(length);
    }
}

internal sealed class EmptyHandler : ProcessingException
{
    public EmptyHandler()
    {
    }
}

internal sealed class EmptyMetadata : License2
{
    private EmptyMetadata()
    {
    }
    public static readonly EmptyMetadata Instance = new EmptyMetadata();
    private static readonly IEnumerable<string> NoKeys = new string[0];
    public void Set(string key, object value)
    {
    }
    public bool TryGet<T>(string key, out T value)
    {
        value = default(T);
        return false;
    }
    public IEnumerable<string> GetKeys(string key)
    {
        return NoKeys;
    }
}

internal sealed partial class ByteBuffer : IByteStore, IDisposable
{
    private List<byte> bytes = new List<byte>();
    public ByteBuffer()
    {
    }
    public int Count
    {
        get
        {
            return bytes.Count;
        }
    }
    public void Clear()
    {
        bytes.Clear();
    }
    public IByteStore CreateEmpty()
    {
        return new ByteBuffer();
    }
    public void Dispose()
    {
        Clear();
        bytes = null;
    }
    public void ReadAt(int index, out byte value)
    {
        value = Decode(bytes[index], index);
    }
    public void WriteAt(int index, ref byte value)
    {
        var count = bytes.Count;
        while (true)
        {
            if (count > index)
            {
                bytes[index] = Encode(value, index);
                return;
            }
            if (count == index)
            {
                bytes.Add(Encode(value, count));
                return;
            }
            bytes.Add(Encode(0, count));
            count++;
        }
    }
}

internal sealed class UnsupportedFormatHandler : FormatHandler2
{
    public UnsupportedFormatHandler()
    {
    }
    public Stream CreateStream(Stream input, RangedDocumentSource source)
    {
        throw new FileTypeNotSupportedException(string.Format(ResourceStrings.GetString(-1934670089), source.GetFormat()));
    }
}

internal sealed class DocumentMerger
{
    public DocumentMerger()
    {
    }
    public StreamResult Merge(List<Stream> streams)
    {
        var sources = ToDocumentSources(streams);
        return Merge(sources);
    }
    public StreamResult Merge(List<DocumentSource> sources)
    {
        var format = sources[0].GetFileFormat();
        return MergeDocuments(sources, format);
    }
    public StreamResult MergeDocuments(List<DocumentSource> sources, FileFormat2 format)
    {
        ValidateSources(sources, format);
        return new StreamResult(StreamHelper.ResetPosition(new HandlerFactory().GetMerger(format).Merge(sources, format)), format);
    }
    private void ValidateSources(List<DocumentSource> sources, FileFormat2 format)
    {
        if (format == FileFormat2.Undefined)
        {
            throw new InvalidEnumArgumentException(string.Format(ResourceStrings.GetString(-1934670072), format));
        }
        if (sources == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(-1934670634));
        }
        if (sources.Count < 2)
        {
            throw new ArgumentException(ResourceStrings.GetString(-1934670627));
        }
        for (var i = 0;
            i < sources.Count;
            i++)
        {
            if (sources[i].GetStream().Length <= 0)
            {
                throw new ArgumentException(string.Format(ResourceStrings.GetString(-1934670718), i));
            }
            if (sources[i].GetFileFormat() != format)
            {
                throw new ArgumentException(string.Format(ResourceStrings.GetString(-1934670776), sources[i].GetFileFormat(), i, format));
            }
            if (sources[i].GetFileFormat() == FileFormat2.Txt
                || sources[i].GetFileFormat() == FileFormat2.Tsv)
            {
                if (sources[i].GetPageRanges().Count > 0)
                {
                    throw new ArgumentException(string.Format(ResourceStrings.GetString(-1934670799), sources[i].GetFileFormat(), i));
                }
            }
        }
    }
    private List<DocumentSource> ToDocumentSources(List<Stream> streams)
    {
        var sources = new List<DocumentSource>();
        foreach (var stream in streams)
        {
            sources.Add(new DocumentSource(stream));
        }
        return sources;
    }
    internal LoadSettings MergeSources(List<LoadSettings> settings, RenderOptions options)
    {
        ValidateSettingsList(settings, options);
        return new HandlerFactory().GetImageMerger(options.GetFormat()).Merge(settings, options);
    }
    internal LoadSettings MergeSources(List<Stream> streams, RenderOptions options)
    {
        var settings = ToLoadSettings(streams);
        return MergeSources(settings, options);
    }
    private List<LoadSettings> ToLoadSettings(List<Stream> streams)
    {
        var settings = new List<LoadSettings>();
        foreach (var stream in streams)
        {
            settings.Add(new LoadSettings(stream));
        }
        return settings;
    }
    private void ValidateSettingsList(List<LoadSettings> settings, RenderOptions options)
    {
        ValidateRenderOptions(options);
        if (settings == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(-1934670358));
        }
        if (settings.Count < 2)
        {
            throw new ArgumentException(ResourceStrings.GetString(-1934670447));
        }
        for (var i = 0;
            i < settings.Count;
            i++)
        {
            ValidateLoadSettings(settings[i]);
        }
    }
    private void ValidateRenderOptions(RenderOptions options)
    {
        if (options == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(-1934670424));
        }
        if (options.GetFormat() == FileFormat2.Undefined)
        {
            throw new InvalidEnumArgumentException(string.Format(ResourceStrings.GetString(-1934670072), options.GetFormat()));
        }
    }
    private void ValidateLoadSettings(LoadSettings settings)
    {
        if (settings.GetLimit() < 0)
        {
            throw new ArgumentException(ResourceStrings.GetString(-1934670505));
        }
        if (settings.GetPosition() < 0)
        {
            throw new ArgumentException(ResourceStrings.GetString(-1934670466));
        }
        if (settings.GetFormat() == FileFormat2.Undefined)
        {
            throw new ArgumentException(string.Format(ResourceStrings.GetString(-1934670072), settings.GetFormat()));
        }
        if (settings.GetStream() == null
            || settings.GetStream().Length == 0)
        {
            throw new ArgumentException(ResourceStrings.GetString(-1934670590));
        }
    }
}

internal static class ComponentFactory
{
    public static IMergerService Create()
    {
        return new MergerService(new FormatResolver(new FileTypeDetector(new SignatureTable())));
    }
}

internal sealed class ArrayElementRef : ReferenceValue
{
    private Array array;
    private long index;
    public ArrayElementRef()
    {
    }
    public Array GetArray()
    {
        return array;
    }
    public void SetArray(Array target)
    {
        array = target;
    }
    public long GetIndex()
    {
        return index;
    }
    public void SetIndex(long position)
    {
        index = position;
    }
    public override object Value
    {
        get
        {
            return array.GetValue(index);
        }
        set
        {
            array.SetValue(value, index);
        }
    }
    public override int Kind
    {
        get
        {
            return 0xB;
        }
    }
    public override ValueBase CopyFrom(ValueBase source)
    {
        SetValueType(source.GetValueType());
        switch (source.Kind)
        {
            case 0xB:
                ArrayElementRef other = (ArrayElementRef)source;
                SetArray(other.GetArray());
                SetIndex(other.GetIndex());
                SetOwner(other.GetOwner());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
    public override ValueBase Clone()
    {
        var copy = new ArrayElementRef();
        copy.SetArray(array);
        copy.SetIndex(index);
        copy.SetOwner(GetOwner());
        copy.SetValueType(GetValueType());
        return copy;
    }
    public override bool IsSameElement(ReferenceValue other)
    {
        var element = (ArrayElementRef)other;
        return GetIndex() == element.GetIndex() && GetArray() == element.GetArray();
    }
}

internal sealed class DocumentOpener2
{
    public DocumentOpener2()
    {
    }
    public StreamResult Open(Stream input, ExtractParameters parameters)
    {
        Validate(input, parameters);
        return new StreamResult(StreamHelper.ResetPosition(new ExtractorFactory().GetExtractor(parameters.GetFormat()).ExtractPages(input, parameters)), parameters.GetFormat());
    }
    private void Validate(Stream input, ExtractParameters parameters)
    {
        if (input == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(-1934670168));
        }
        if (input.Length <= 0)
        {
            throw new ArgumentException(ResourceStrings.GetString(-1934670249));
        }
        if (parameters == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(-1934670216));
        }
        if (parameters.GetFormat() == FileFormat2.Undefined)
        {
            throw new ArgumentException(ResourceStrings.GetString(-1934664349));
        }
        Validator.ValidateOptions((FileDescriptor)parameters);
    }
}

internal sealed class WorkbookExporter : IDocumentProcessor
{
    public WorkbookExporter()
    {
    }
    public Stream Process(Stream input, RangeOptions options)
    {
        Workbook workbook;
        MemoryStream output;
        var settings = new CellsWorkbookLoader(options.GetFormat(), options.GetName());
        workbook = new WorkbookLoader(input, settings).document;
        try
        {
            var sheetIndex = options.GetIndex() - 1;
            workbook.Worksheets[sheetIndex].MoveTo(options.GetCount() - 1);
            workbook.Settings.Password = string.Empty;
            WorkbookHelper.RemoveExtraSheets(workbook);
            var saveFormat = FormatMapper3.ToCellsSaveFormat(options.GetFormat());
            output = new MemoryStream();
            workbook.Save(output, saveFormat);
            output.Position = 0;
            return output;
        }
        finally
        {
            if (workbook != null)
            {
                ((IDisposable)(workbook)).Dispose();
            }
        }

    }
}
