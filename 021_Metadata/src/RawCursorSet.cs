/*
 * Exposes ninety-nine integer entries of a raw metadata package, each as a property bound to one
 * string key in the dictionary kept by RawDictionaryBasePackage. Every getter fetches its key with
 * GetValue, converts the result with ToStruct<long> with 0L supplied, and narrows it to int. Every
 * setter widens the int to long, boxes it and passes it to SetValue, so values written here are
 * always stored as long. Position is separate: it reads and writes a private long field and never
 * touches the dictionary. PredefinedProperties builds a new MetadataTagSource on every read.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;
using System;
using System.Collections.Generic;

/// <summary>
/// Represents <b>Raw</b> metadata package.
/// </summary>
internal sealed class RawCursorSet : RawDictionaryBasePackage
{
    /// <summary>
    /// Backing store for Position only. It lives outside the base dictionary, so nothing written
    /// through SetValue changes it, and it is not one of the keyed entries the SettingNN properties
    /// reach.
    /// </summary>
    private long current;
    /// <summary>
    /// Predefined metadata property descriptors.
    /// </summary>
    internal override IEnumerable<PropertyDescriptor> PredefinedProperties => new MetadataTagSource();

    /// <summary>
    /// Position is a long, unlike the int settings, so it can hold values beyond int range. For
    /// example, 5000000000 stays intact here but would not survive the int cast used by the
    /// settings.
    /// </summary>
    public long Position
    {
        // Reads the field directly with no lookup or conversion. It returns 0 until first
        // assigned, because a long field starts at its default value.
        get { return this.current; }
        // Accepts any value, negatives included. Nothing here clamps it or keeps it in step with a
        // dictionary entry such as "IfdOffset" or "StripOffsets".
        set { this.current = value; }
    }

    /// <summary>
    /// Shows the pattern every setting follows: one key literal, read through GetValue and
    /// ToStruct&lt;long&gt; with 0L supplied, narrowed to int on the way out and widened back to
    /// long on the way in.
    /// </summary>
    public int Setting01
    {
        // The (int) cast runs after the conversion to long. In the default unchecked context it
        // keeps only the low 32 bits, so a stored 4294967297L reads back as 1 and 2147483648L
        // reads back as -2147483648.
        get { return (int)GetValue("PropertyId").ToStruct<long>(0L); }
        // Widening int to long is lossless, and boxing as long keeps the stored type matching the
        // ToStruct<long> read. Writing -5 stores -5L, and the getter then returns -5 exactly.
        internal set { SetValue("PropertyId", (object)(long)value); }
    }

    public int Setting02
    {
        // Values written by these setters always fit in int, so their round trip is exact. Only a
        // long stored under this key by some other path can come back altered by the narrowing.
        get { return (int)GetValue("IfdOffset").ToStruct<long>(0L); }
        // The setter is internal while the getter is public, so code outside the assembly can read
        // this entry but cannot change it through this property.
        internal set { SetValue("IfdOffset", (object)(long)value); }
    }

    public int Setting03
    {
        // Every call does a fresh GetValue lookup with no caching. A read therefore reflects the
        // latest SetValue on the same key, whichever accessor made it.
        get { return (int)GetValue("IfdNextOffset").ToStruct<long>(0L); }
        // The key literal is written twice, once in get and once in set. The two must stay
        // identical, or writes and reads would land on different dictionary entries.
        internal set { SetValue("IfdNextOffset", (object)(long)value); }
    }

    public int Setting04
    {
        get { return (int)GetValue("ImageWidth").ToStruct<long>(0L); }
        internal set { SetValue("ImageWidth", (object)(long)value); }
    }

    public int Setting05
    {
        get { return (int)GetValue("ImageHeight").ToStruct<long>(0L); }
        internal set { SetValue("ImageHeight", (object)(long)value); }
    }

    public int Setting06
    {
        get { return (int)GetValue("BitsPerSample").ToStruct<long>(0L); }
        internal set { SetValue("BitsPerSample", (object)(long)value); }
    }

    public int Setting07
    {
        get { return (int)GetValue("Photometric").ToStruct<long>(0L); }
        internal set { SetValue("Photometric", (object)(long)value); }
    }

    public int Setting08
    {
        get { return (int)GetValue("StripOffsets").ToStruct<long>(0L); }
        internal set { SetValue("StripOffsets", (object)(long)value); }
    }

    public int Setting09
    {
        get { return (int)GetValue("Orientation").ToStruct<long>(0L); }
        internal set { SetValue("Orientation", (object)(long)value); }
    }

    public int Setting10
    {
        get { return (int)GetValue("SamplePerPixel").ToStruct<long>(0L); }
        internal set { SetValue("SamplePerPixel", (object)(long)value); }
    }

    public int Setting11
    {
        get { return (int)GetValue("RowsPerStrip").ToStruct<long>(0L); }
        internal set { SetValue("RowsPerStrip", (object)(long)value); }
    }

    public int Setting12
    {
        // "StripBytesCount" is a different key from "StripByteCounts" (Setting53), so the two
        // properties hold independent values. Writing one leaves the other unchanged.
        get { return (int)GetValue("StripBytesCount").ToStruct<long>(0L); }
        internal set { SetValue("StripBytesCount", (object)(long)value); }
    }

    public int Setting13
    {
        get { return (int)GetValue("MinSampleValue").ToStruct<long>(0L); }
        internal set { SetValue("MinSampleValue", (object)(long)value); }
    }

    public int Setting14
    {
        get { return (int)GetValue("MaxSampleValue").ToStruct<long>(0L); }
        internal set { SetValue("MaxSampleValue", (object)(long)value); }
    }

    public int Setting15
    {
        get { return (int)GetValue("TWidthBlocks").ToStruct<long>(0L); }
        internal set { SetValue("TWidthBlocks", (object)(long)value); }
    }

    public int Setting16
    {
        get { return (int)GetValue("TLengthBlocks").ToStruct<long>(0L); }
        internal set { SetValue("TLengthBlocks", (object)(long)value); }
    }

    public int Setting17
    {
        get { return (int)GetValue("BlocksInfoOffset").ToStruct<long>(0L); }
        internal set { SetValue("BlocksInfoOffset", (object)(long)value); }
    }

    public int Setting18
    {
        get { return (int)GetValue("BlocksInfoBytesCount").ToStruct<long>(0L); }
        internal set { SetValue("BlocksInfoBytesCount", (object)(long)value); }
    }

    public int Setting19
    {
        get { return (int)GetValue("XResolution").ToStruct<long>(0L); }
        internal set { SetValue("XResolution", (object)(long)value); }
    }

    public int Setting20
    {
        get { return (int)GetValue("YResolution").ToStruct<long>(0L); }
        internal set { SetValue("YResolution", (object)(long)value); }
    }

    public int Setting21
    {
        get { return (int)GetValue("ResolutionUnit").ToStruct<long>(0L); }
        internal set { SetValue("ResolutionUnit", (object)(long)value); }
    }

    public int Setting22
    {
        // Despite the key name, this pair stores and returns only integers. A write puts a boxed
        // long under "DateTime", not text or a date value.
        get { return (int)GetValue("DateTime").ToStruct<long>(0L); }
        internal set { SetValue("DateTime", (object)(long)value); }
    }

    public int Setting23
    {
        get { return (int)GetValue("ExtraSamples").ToStruct<long>(0L); }
        internal set { SetValue("ExtraSamples", (object)(long)value); }
    }

    public int Setting24
    {
        // The numeric suffix is part of the key string. "Unknown0134" and "Unknown134" would be
        // separate entries, so the leading zero must be kept exactly.
        get { return (int)GetValue("Unknown0134").ToStruct<long>(0L); }
        internal set { SetValue("Unknown0134", (object)(long)value); }
    }

    public int Setting25
    {
        get { return (int)GetValue("Unknown0135").ToStruct<long>(0L); }
        internal set { SetValue("Unknown0135", (object)(long)value); }
    }

    public int Setting26
    {
        get { return (int)GetValue("Unknown0136").ToStruct<long>(0L); }
        internal set { SetValue("Unknown0136", (object)(long)value); }
    }

    public int Setting27
    {
        get { return (int)GetValue("Unknown0137").ToStruct<long>(0L); }
        internal set { SetValue("Unknown0137", (object)(long)value); }
    }

    public int Setting28
    {
        // SettingNN numbering is consecutive while the key suffixes jump, here from 0137 to 0145.
        // Locate an entry by its key string, not by the property's index.
        get { return (int)GetValue("Unknown0145").ToStruct<long>(0L); }
        internal set { SetValue("Unknown0145", (object)(long)value); }
    }

    public int Setting29
    {
        get { return (int)GetValue("Unknown0146").ToStruct<long>(0L); }
        internal set { SetValue("Unknown0146", (object)(long)value); }
    }

    public int Setting30
    {
        get { return (int)GetValue("Unknown0147").ToStruct<long>(0L); }
        internal set { SetValue("Unknown0147", (object)(long)value); }
    }

    public int Setting31
    {
        get { return (int)GetValue("Unknown0148").ToStruct<long>(0L); }
        internal set { SetValue("Unknown0148", (object)(long)value); }
    }

    public int Setting32
    {
        get { return (int)GetValue("Unknown0149").ToStruct<long>(0L); }
        internal set { SetValue("Unknown0149", (object)(long)value); }
    }

    public int Setting33
    {
        get { return (int)GetValue("Unknown0152").ToStruct<long>(0L); }
        internal set { SetValue("Unknown0152", (object)(long)value); }
    }

    public int Setting34
    {
        // Keys from unrelated families, such as VP8l, animation, GIF and TIFF-style names, share
        // one dictionary. Nothing here ties them to the image's format, so any of them can be set
        // on the same package.
        get { return (int)GetValue("VP8lImageMetadata0153").ToStruct<long>(0L); }
        internal set { SetValue("VP8lImageMetadata0153", (object)(long)value); }
    }

    public int Setting35
    {
        get { return (int)GetValue("VP8lImageMetadata0154").ToStruct<long>(0L); }
        internal set { SetValue("VP8lImageMetadata0154", (object)(long)value); }
    }

    public int Setting36
    {
        get { return (int)GetValue("VP8lImageMetadata0155").ToStruct<long>(0L); }
        internal set { SetValue("VP8lImageMetadata0155", (object)(long)value); }
    }

    public int Setting37
    {
        get { return (int)GetValue("VP8lImageMetadata0156").ToStruct<long>(0L); }
        internal set { SetValue("VP8lImageMetadata0156", (object)(long)value); }
    }

    public int Setting38
    {
        // Each AnimationControl key from 0157 to 0162 is its own entry. Setting one has no effect
        // on its neighbours, and no code here reads them as a group.
        get { return (int)GetValue("AnimationControl0157").ToStruct<long>(0L); }
        internal set { SetValue("AnimationControl0157", (object)(long)value); }
    }

    public int Setting39
    {
        get { return (int)GetValue("AnimationControl0158").ToStruct<long>(0L); }
        internal set { SetValue("AnimationControl0158", (object)(long)value); }
    }

    public int Setting40
    {
        get { return (int)GetValue("AnimationControl0159").ToStruct<long>(0L); }
        internal set { SetValue("AnimationControl0159", (object)(long)value); }
    }

    public int Setting41
    {
        get { return (int)GetValue("AnimationControl0160").ToStruct<long>(0L); }
        internal set { SetValue("AnimationControl0160", (object)(long)value); }
    }

    public int Setting42
    {
        get { return (int)GetValue("AnimationControl0161").ToStruct<long>(0L); }
        internal set { SetValue("AnimationControl0161", (object)(long)value); }
    }

    public int Setting43
    {
        get { return (int)GetValue("AnimationControl0162").ToStruct<long>(0L); }
        internal set { SetValue("AnimationControl0162", (object)(long)value); }
    }

    public int Setting44
    {
        get { return (int)GetValue("AnimationFrame0169").ToStruct<long>(0L); }
        internal set { SetValue("AnimationFrame0169", (object)(long)value); }
    }

    public int Setting45
    {
        // A stored zero and a conversion that yields the supplied 0L both read as 0 through this
        // property. Callers cannot tell "absent" from "zero" by this getter alone.
        get { return (int)GetValue("AnimationFrameMetadata0171").ToStruct<long>(0L); }
        internal set { SetValue("AnimationFrameMetadata0171", (object)(long)value); }
    }

    public int Setting46
    {
        get { return (int)GetValue("AnimationFrameMetadata0172").ToStruct<long>(0L); }
        internal set { SetValue("AnimationFrameMetadata0172", (object)(long)value); }
    }

    public int Setting47
    {
        get { return (int)GetValue("AnimationFrameMetadata0173").ToStruct<long>(0L); }
        internal set { SetValue("AnimationFrameMetadata0173", (object)(long)value); }
    }

    public int Setting48
    {
        get { return (int)GetValue("AnimationFrameMetadata0174").ToStruct<long>(0L); }
        internal set { SetValue("AnimationFrameMetadata0174", (object)(long)value); }
    }

    public int Setting49
    {
        get { return (int)GetValue("AnimationFrameMetadata0175").ToStruct<long>(0L); }
        internal set { SetValue("AnimationFrameMetadata0175", (object)(long)value); }
    }

    public int Setting50
    {
        get { return (int)GetValue("SubIfdOffset").ToStruct<long>(0L); }
        internal set { SetValue("SubIfdOffset", (object)(long)value); }
    }

    public int Setting51
    {
        get { return (int)GetValue("CellLength").ToStruct<long>(0L); }
        internal set { SetValue("CellLength", (object)(long)value); }
    }

    public int Setting52
    {
        get { return (int)GetValue("CellWidth").ToStruct<long>(0L); }
        internal set { SetValue("CellWidth", (object)(long)value); }
    }

    public int Setting53
    {
        // Pairs with Setting12. Both keys exist side by side, so code that updates strip sizes
        // must choose which of the two entries it means.
        get { return (int)GetValue("StripByteCounts").ToStruct<long>(0L); }
        internal set { SetValue("StripByteCounts", (object)(long)value); }
    }

    public int Setting54
    {
        get { return (int)GetValue("FillOrder").ToStruct<long>(0L); }
        internal set { SetValue("FillOrder", (object)(long)value); }
    }

    public int Setting55
    {
        get { return (int)GetValue("DocumentName").ToStruct<long>(0L); }
        internal set { SetValue("DocumentName", (object)(long)value); }
    }

    public int Setting56
    {
        get { return (int)GetValue("ImageDescription").ToStruct<long>(0L); }
        internal set { SetValue("ImageDescription", (object)(long)value); }
    }

    public int Setting57
    {
        get { return (int)GetValue("Make").ToStruct<long>(0L); }
        internal set { SetValue("Make", (object)(long)value); }
    }

    public int Setting58
    {
        get { return (int)GetValue("Model").ToStruct<long>(0L); }
        internal set { SetValue("Model", (object)(long)value); }
    }

    public int Setting59
    {
        get { return (int)GetValue("PageName").ToStruct<long>(0L); }
        internal set { SetValue("PageName", (object)(long)value); }
    }

    public int Setting60
    {
        get { return (int)GetValue("Software").ToStruct<long>(0L); }
        internal set { SetValue("Software", (object)(long)value); }
    }

    public int Setting61
    {
        get { return (int)GetValue("Artist").ToStruct<long>(0L); }
        internal set { SetValue("Artist", (object)(long)value); }
    }

    public int Setting62
    {
        get { return (int)GetValue("HostComputer").ToStruct<long>(0L); }
        internal set { SetValue("HostComputer", (object)(long)value); }
    }

    public int Setting63
    {
        // Whatever value sits under "ParsedExif" is reduced to an int through the same
        // ToStruct<long> path, so only its long conversion, truncated to 32 bits, reaches callers.
        get { return (int)GetValue("ParsedExif").ToStruct<long>(0L); }
        internal set { SetValue("ParsedExif", (object)(long)value); }
    }

    public int Setting64
    {
        get { return (int)GetValue("Copyright").ToStruct<long>(0L); }
        internal set { SetValue("Copyright", (object)(long)value); }
    }

    public int Setting65
    {
        get { return (int)GetValue("Iptc").ToStruct<long>(0L); }
        internal set { SetValue("Iptc", (object)(long)value); }
    }

    public int Setting66
    {
        get { return (int)GetValue("SMinSampleValue").ToStruct<long>(0L); }
        internal set { SetValue("SMinSampleValue", (object)(long)value); }
    }

    public int Setting67
    {
        get { return (int)GetValue("SMaxSampleValue").ToStruct<long>(0L); }
        internal set { SetValue("SMaxSampleValue", (object)(long)value); }
    }

    public int Setting68
    {
        // The getter cannot fail on the cast itself in an unchecked context. Out-of-range longs
        // wrap rather than throw, so, for example, -4294967295L reads back as 1.
        get { return (int)GetValue("JpegTables").ToStruct<long>(0L); }
        internal set { SetValue("JpegTables", (object)(long)value); }
    }

    public int Setting69
    {
        get { return (int)GetValue("StitchInfo").ToStruct<long>(0L); }
        internal set { SetValue("StitchInfo", (object)(long)value); }
    }

    public int Setting70
    {
        get { return (int)GetValue("ResolutionXUnit").ToStruct<long>(0L); }
        internal set { SetValue("ResolutionXUnit", (object)(long)value); }
    }

    public int Setting71
    {
        get { return (int)GetValue("ResolutionYUnit").ToStruct<long>(0L); }
        internal set { SetValue("ResolutionYUnit", (object)(long)value); }
    }

    public int Setting72
    {
        get { return (int)GetValue("ResolutionXLengthUnit").ToStruct<long>(0L); }
        internal set { SetValue("ResolutionXLengthUnit", (object)(long)value); }
    }

    public int Setting73
    {
        get { return (int)GetValue("ResolutionYLengthUnit").ToStruct<long>(0L); }
        internal set { SetValue("ResolutionYLengthUnit", (object)(long)value); }
    }

    public int Setting74
    {
        // The four ITxt keys are stored separately, each as a single integer. No code here
        // combines or validates them against each other.
        get { return (int)GetValue("ITxtKeyword").ToStruct<long>(0L); }
        internal set { SetValue("ITxtKeyword", (object)(long)value); }
    }

    public int Setting75
    {
        get { return (int)GetValue("ITxtCompression").ToStruct<long>(0L); }
        internal set { SetValue("ITxtCompression", (object)(long)value); }
    }

    public int Setting76
    {
        get { return (int)GetValue("ITxtLanguage").ToStruct<long>(0L); }
        internal set { SetValue("ITxtLanguage", (object)(long)value); }
    }

    public int Setting77
    {
        get { return (int)GetValue("ITxtTranslatedKeyword").ToStruct<long>(0L); }
        internal set { SetValue("ITxtTranslatedKeyword", (object)(long)value); }
    }

    public int Setting78
    {
        // SetValue receives object, so each write boxes a new long. The stored value does not
        // track later changes to the int passed in.
        get { return (int)GetValue("ICCProfile").ToStruct<long>(0L); }
        internal set { SetValue("ICCProfile", (object)(long)value); }
    }

    public int Setting79
    {
        get { return (int)GetValue("Colorimetric").ToStruct<long>(0L); }
        internal set { SetValue("Colorimetric", (object)(long)value); }
    }

    public int Setting80
    {
        get { return (int)GetValue("CollectionInfo").ToStruct<long>(0L); }
        internal set { SetValue("CollectionInfo", (object)(long)value); }
    }

    public int Setting81
    {
        get { return (int)GetValue("DocumentXPExtendedData").ToStruct<long>(0L); }
        internal set { SetValue("DocumentXPExtendedData", (object)(long)value); }
    }

    public int Setting82
    {
        get { return (int)GetValue("AlphaChannelsMetadata").ToStruct<long>(0L); }
        internal set { SetValue("AlphaChannelsMetadata", (object)(long)value); }
    }

    public int Setting83
    {
        // "Gif87ApplicationExtensionName" and the Gif89A keys that follow are distinct entries.
        // Updating one family's value never updates the other's.
        get { return (int)GetValue("Gif87ApplicationExtensionName").ToStruct<long>(0L); }
        internal set { SetValue("Gif87ApplicationExtensionName", (object)(long)value); }
    }

    public int Setting84
    {
        get { return (int)GetValue("Gif89AImageMetadataLogicalScreenDescriptor").ToStruct<long>(0L); }
        internal set { SetValue("Gif89AImageMetadataLogicalScreenDescriptor", (object)(long)value); }
    }

    public int Setting85
    {
        get { return (int)GetValue("Gif89AImageMetadataGlobalColorTable").ToStruct<long>(0L); }
        internal set { SetValue("Gif89AImageMetadataGlobalColorTable", (object)(long)value); }
    }

    public int Setting86
    {
        get { return (int)GetValue("Gif89AImageMetadataApplicationExtension").ToStruct<long>(0L); }
        internal set { SetValue("Gif89AImageMetadataApplicationExtension", (object)(long)value); }
    }

    public int Setting87
    {
        get { return (int)GetValue("Gif89AImageMetadataCommentExtensions").ToStruct<long>(0L); }
        internal set { SetValue("Gif89AImageMetadataCommentExtensions", (object)(long)value); }
    }

    public int Setting88
    {
        get { return (int)GetValue("Gif89AFrameMetadataGraphicsControlExtension").ToStruct<long>(0L); }
        internal set { SetValue("Gif89AFrameMetadataGraphicsControlExtension", (object)(long)value); }
    }

    public int Setting89
    {
        get { return (int)GetValue("Gif89AFrameMetadataImageDescriptor").ToStruct<long>(0L); }
        internal set { SetValue("Gif89AFrameMetadataImageDescriptor", (object)(long)value); }
    }

    public int Setting90
    {
        get { return (int)GetValue("Gif89AFrameMetadataLocalColorTable").ToStruct<long>(0L); }
        internal set { SetValue("Gif89AFrameMetadataLocalColorTable", (object)(long)value); }
    }

    public int Setting91
    {
        get { return (int)GetValue("Gif89AFrameMetadataPlainTextExtension").ToStruct<long>(0L); }
        internal set { SetValue("Gif89AFrameMetadataPlainTextExtension", (object)(long)value); }
    }

    public int Setting92
    {
        // Only an integer passes through this accessor pair. Setting it stores the int widened to
        // long, and reading it returns that same int.
        get { return (int)GetValue("DiscreetImageXLFormatInfo").ToStruct<long>(0L); }
        internal set { SetValue("DiscreetImageXLFormatInfo", (object)(long)value); }
    }

    public int Setting93
    {
        get { return (int)GetValue("DiscreetImageXLFormatEncryptedMetadata").ToStruct<long>(0L); }
        internal set { SetValue("DiscreetImageXLFormatEncryptedMetadata", (object)(long)value); }
    }

    public int Setting94
    {
        get { return (int)GetValue("DiscreetImageXLFormatEText").ToStruct<long>(0L); }
        internal set { SetValue("DiscreetImageXLFormatEText", (object)(long)value); }
    }

    public int Setting95
    {
        get { return (int)GetValue("DiscreetImageXLFormatElementsInfo").ToStruct<long>(0L); }
        internal set { SetValue("DiscreetImageXLFormatElementsInfo", (object)(long)value); }
    }

    public int Setting96
    {
        // No range checks are applied on either side. Any int, from int.MinValue to int.MaxValue,
        // is accepted by the setter and returned unchanged by the getter.
        get { return (int)GetValue("InteroperabilityIndex").ToStruct<long>(0L); }
        internal set { SetValue("InteroperabilityIndex", (object)(long)value); }
    }

    public int Setting97
    {
        get { return (int)GetValue("ProcessingSoftware").ToStruct<long>(0L); }
        internal set { SetValue("ProcessingSoftware", (object)(long)value); }
    }

    public int Setting98
    {
        // "SubfileType" and "OldSubfileType" (Setting99) are separate keys. Writing one leaves the
        // other at whatever it held before.
        get { return (int)GetValue("SubfileType").ToStruct<long>(0L); }
        internal set { SetValue("SubfileType", (object)(long)value); }
    }

    public int Setting99
    {
        // Last of the ninety-nine settings. The conversion order is the same as in the rest:
        // GetValue, then ToStruct<long> with 0L, then the (int) cast.
        get { return (int)GetValue("OldSubfileType").ToStruct<long>(0L); }
        // As with every setter here, the value is stored as long even though the property is int.
        // This keeps the stored type consistent with the long read in the getter.
        internal set { SetValue("OldSubfileType", (object)(long)value); }
    }
}
