/*
 * Holds two internal classes. The first maps a fixed two-entry set of array property values to
 * their names and back, and reports the element type of the source array. The second renders a CAD
 * image as a one-page PNG, BMP or JPEG preview into a stream. While it saves, it swaps the
 * library-wide cache settings for disk-only ones taken from the preview options.
 */
using System.Collections.Generic;
using System.IO;
using ZenviNor;
using ZenviNor.FileFormats.Cad;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Options;

/// <exclude/>
internal sealed class ArrayValueInterpreter2 : ValueInterpreterBase, IEnumValueInterpreter
{
    /// <summary>
    /// LookupName reads this two-entry table by key, while ReverseLookup searches it by value.
    /// </summary>
    private static readonly Dictionary<string, string> ValueNames = new Dictionary<string, string>
    {
        [StringTable.GetTagName(-510310629)] = StringTable.GetTagName(-510347525),
        [StringTable.GetTagName(-510281149)] = StringTable.GetTagName(-510347584)
    };

    /// <summary>
    /// Gives the element type of the source array, for example IntegerArray gives Integer. A null
    /// source, ByteArray or any other type gives Empty.
    /// </summary>
    public override MetadataPropertyType InterpretedValueType
    {
        get
        {
            if (__nd936103746c895bff9be3556() != null)
            {
                switch (__nd936103746c895bff9be3556().Type)
                {
                    case MetadataPropertyType.ByteArray: break;

                    case MetadataPropertyType.LongArray: return MetadataPropertyType.Long;

                    case MetadataPropertyType.IntegerArray: return MetadataPropertyType.Integer;

                    case MetadataPropertyType.DoubleArray: return MetadataPropertyType.Double;

                    case MetadataPropertyType.StringArray: return MetadataPropertyType.String;

                    default: break;
                }
            }

            return MetadataPropertyType.Empty;
        }
    }

    /// <summary>
    /// When the check passes, the raw value is used as a string key. A key missing from ValueNames
    /// makes the dictionary indexer throw KeyNotFoundException. When the check fails, the method
    /// returns null.
    /// </summary>
    internal override PropertyValue LookupName(PropertyValue value)
    {
        if (bvm(value.RawValue))
        {
            var rawText = value.RawValue as string;
            string key = rawText;
            return new PropertyValue(ArrayValueInterpreter2.ValueNames[key]);
        }

        return null;
    }

    internal override PropertyValue ReverseLookup(PropertyValue value)
    {
        var x = (new[] { value.RawValue })[0];
        // Scans the entries in enumeration order and returns the key of the first value that
        // matches. The static object.Equals tolerates null, and a raw value that is not a string
        // never matches. The method returns null when no value matches.
        foreach (KeyValuePair<string, string> pair in ValueNames)
        {
            if (Equals(pair.Value, x))
            {
                return new PropertyValue(pair.Key);
            }
        }

        return null;
    }

    /// <summary>
    /// Gets a collection of possible output property values. If a property has possible values they are all enumerated here.
    /// </summary>
    public GalnoRas.Metadata.Common.IReadOnlyList<string> OutputValueRange { get; }
}

/// <exclude/>
internal sealed class CadPreviewGenerator : PagePreviewer
{
    private readonly EldeTix image;

    public CadPreviewGenerator(PreviewOptions options, EldeTix image)
    : base(options)
    {
        this.image = image;
    }

    /// <summary>
    /// A CAD preview is always exported as exactly one page.
    /// </summary>
    protected override int ExportPages()
    {
        return 1;
    }

    protected override void RenderPage(int index, Stream stream)
    {
        // Cache settings are static for ZenviNor as a whole, so the current ones are saved here
        // and put back after the save below. For this render, caching is disk-only and uses the
        // folder and limits from the preview options.
        CacheType previousType = ZenviNor.Cache.CacheType;
        string previousFolder = ZenviNor.Cache.CacheFolder;
        int previousDiskSpace = ZenviNor.Cache.MaxDiskSpaceForCache;
        int previousMemory = ZenviNor.Cache.MaxMemoryForCache;
        ZenviNor.Cache.CacheType = CacheType.CacheOnDiskOnly;
        ZenviNor.Cache.CacheFolder = GetOptions().CacheFolder;
        ZenviNor.Cache.MaxDiskSpaceForCache = GetOptions().MaxDiskSpaceForCache;
        ZenviNor.Cache.MaxMemoryForCache = GetOptions().MaxMemoryForCache;

        ZenviNor.ImageOptionsBase options = CreateImageOptions();
        // target and options are the same object, so the rasterization options set through target
        // are the ones resized below.
        ZenviNor.ImageOptionsBase target = options;
        // The page size defaults to the image's own width and height. It is replaced by the option
        // dimensions when HasDimensions is true.
        ZenviNor.ImageOptions.CadRasterizationOptions rasterization = new ZenviNor.ImageOptions.CadRasterizationOptions();
        rasterization.PageWidth = image.Width;
        rasterization.PageHeight = image.Height;
        target.VectorRasterizationOptions = rasterization;

        if (HasDimensions())
        {
            options.VectorRasterizationOptions.PageWidth = GetOptions().Width;
            options.VectorRasterizationOptions.PageHeight = GetOptions().Height;
        }

        // The finally block puts the saved cache settings back even if Save throws, so the
        // temporary disk-only settings never outlast this render.
        try
        {
            image.Save(stream, options);
        }
        finally
        {
            ZenviNor.Cache.CacheType = previousType;
            ZenviNor.Cache.CacheFolder = previousFolder;
            ZenviNor.Cache.MaxDiskSpaceForCache = previousDiskSpace;
            ZenviNor.Cache.MaxMemoryForCache = previousMemory;
        }
    }

    /// <summary>
    /// Picks the encoder from PreviewFormat, and any format other than PNG or BMP falls back to
    /// JPEG.
    /// </summary>
    protected ZenviNor.ImageOptionsBase CreateImageOptions()
    {
        switch (GetOptions().PreviewFormat)
        {
            case PreviewOptions.PreviewFormats.PNG: return new ZenviNor.ImageOptions.PngOptions();

            case PreviewOptions.PreviewFormats.BMP: return new ZenviNor.ImageOptions.BmpOptions();

            default:
                return new ZenviNor.ImageOptions.JpegOptions();
        }
    }
}
