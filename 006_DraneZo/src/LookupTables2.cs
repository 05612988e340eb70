/*
 * Translates attribute-name enum values in two ways. LookupAttrCode reads a numeric code from a
 * static array indexed by the enum's integer value. AttrLabel turns a value into a display string
 * by switching to a fixed integer key and fetching that key's text from StringTable5. The two
 * lookups are independent: neither calls the other, and the code array is the only state the class
 * holds. For a value the class does not cover, callers get an exception rather than a default: an
 * index past the array's end, or an enum value with no case in the switch.
 */
using Aspose.Pcl.Creader.Attr;
using System;

internal sealed class LookupTables2
{
    /// <summary>
    /// Indexed directly by the integer value of an AttrName, so its length must exceed the largest
    /// enum value that callers pass; readonly fixes only the reference, so its elements can still
    /// be changed.
    /// </summary>
    private static readonly int[] attrCodes;

    /// <summary>
    /// No range check is made here, so a value outside the array's bounds, including a negative one
    /// cast to AttrName, raises IndexOutOfRangeException from the array access itself; for example,
    /// an enum value of 3 returns the fourth element.
    /// </summary>
    public static int LookupAttrCode(AttrName name)
    {
        return attrCodes[(int)name];
    }

    /// <summary>
    /// Produces a label by resolving a per-member integer key through StringTable5; the keys are
    /// opaque handles, so adding an AttrName member means adding both a case here and a matching
    /// entry in the string table.
    /// </summary>
    public static string AttrLabel(AttrName name)
    {
        // Every case returns at once, so no case falls through, and the statement after the switch
        // runs only for values that have no case.
        switch (name)
        {
            // Case order has no effect on the result, since a switch matches on value, so new
            // cases can go anywhere in the list.
            case AttrName.PaletteDepth:
                return StringTable5.Lookup(-844199511);
            // Keys need not be contiguous or ascending: this one lies well apart from the keys of
            // the neighbouring cases, so each key must be checked on its own against the string
            // table.
            case AttrName.ColorSpace:
                return StringTable5.Lookup(-845037446);
            case AttrName.NullBrush:
                return StringTable5.Lookup(-844199354);
            case AttrName.NullPen:
                return StringTable5.Lookup(-844199338);
            case AttrName.PaletteData:
                return StringTable5.Lookup(-844199336);
            case AttrName.PatternSelectID:
                return StringTable5.Lookup(-844199306);
            case AttrName.GrayLevel:
                return StringTable5.Lookup(-844199424);
            case AttrName.RGBColor:
                return StringTable5.Lookup(-844992139);
            case AttrName.PatternOrigin:
                return StringTable5.Lookup(-844199408);
            case AttrName.NewDestinationSize:
                return StringTable5.Lookup(-844199380);
            case AttrName.PrimaryArray:
                return StringTable5.Lookup(-844199229);
            case AttrName.PrimaryDepth:
                return StringTable5.Lookup(-844199216);
            // AllObjectTypes and the three object-type members each have their own key, so their
            // labels are separate strings and are not built from one another.
            case AttrName.AllObjectTypes:
                return StringTable5.Lookup(-844199187);
            case AttrName.TextObjects:
                return StringTable5.Lookup(-844199176);
            case AttrName.VectorObjects:
                return StringTable5.Lookup(-844199274);
            case AttrName.RasterObjects:
                return StringTable5.Lookup(-844199262);
            case AttrName.DeviceMatrix:
                return StringTable5.Lookup(-844199234);
            case AttrName.DitherMatrixDataType:
                return StringTable5.Lookup(-844199093);
            case AttrName.DitherOrigin:
                return StringTable5.Lookup(-844199072);
            // The media and page keys below fall within one stretch but not in listing order; for
            // example, MediaDestination's key is greater than MediaSize's, though it is listed
            // first.
            case AttrName.MediaDestination:
                return StringTable5.Lookup(-844199043);
            case AttrName.MediaSize:
                return StringTable5.Lookup(-844199146);
            case AttrName.MediaSource:
                return StringTable5.Lookup(-844199130);
            case AttrName.MediaType:
                return StringTable5.Lookup(-844199116);
            case AttrName.Orientation:
                return StringTable5.Lookup(-845046193);
            case AttrName.PageAngle:
                return StringTable5.Lookup(-844198972);
            case AttrName.PageOrigin:
                return StringTable5.Lookup(-844198956);
            case AttrName.PageScale:
                return StringTable5.Lookup(-844198941);
            case AttrName.ROP3:
                return StringTable5.Lookup(-844198925);
            case AttrName.TxMode:
                return StringTable5.Lookup(-844198920);
            case AttrName.CustomMediaSize:
                return StringTable5.Lookup(-844199029);
            case AttrName.CustomMediaSizeUnits:
                return StringTable5.Lookup(-844199003);
            case AttrName.PageCopies:
                return StringTable5.Lookup(-844198982);
            case AttrName.DitherMatrixSize:
                return StringTable5.Lookup(-844196791);
            case AttrName.DitherMatrixDepth:
                return StringTable5.Lookup(-844196766);
            case AttrName.SimplexPageMode:
                return StringTable5.Lookup(-844196742);
            case AttrName.DuplexPageMode:
                return StringTable5.Lookup(-844196844);
            case AttrName.DuplexPageSide:
                return StringTable5.Lookup(-844196817);
            // StartPoint, EndPoint and Point below use keys far from the run around them, as
            // ColorSpace does above.
            case AttrName.ArcDirection:
                return StringTable5.Lookup(-844196806);
            case AttrName.BoundingBox:
                return StringTable5.Lookup(-844196649);
            case AttrName.DashOffset:
                return StringTable5.Lookup(-844196635);
            case AttrName.EllipseDimension:
                return StringTable5.Lookup(-844196620);
            case AttrName.EndPoint:
                return StringTable5.Lookup(-845081737);
            case AttrName.FillMode:
                return StringTable5.Lookup(-844196723);
            case AttrName.LineCapStyle:
                return StringTable5.Lookup(-844196706);
            case AttrName.LineJoinStyle:
                return StringTable5.Lookup(-844196693);
            case AttrName.MiterLength:
                return StringTable5.Lookup(-844196537);
            case AttrName.LineDashStyle:
                return StringTable5.Lookup(-844196523);
            case AttrName.PenWidth:
                return StringTable5.Lookup(-844196511);
            case AttrName.Point:
                return StringTable5.Lookup(-844220767);
            case AttrName.NumberOfPoints:
                return StringTable5.Lookup(-844196494);
            case AttrName.SolidLine:
                return StringTable5.Lookup(-844196595);
            case AttrName.StartPoint:
                return StringTable5.Lookup(-845081768);
            case AttrName.PointType:
                return StringTable5.Lookup(-844196579);
            case AttrName.ControlPoint1:
                return StringTable5.Lookup(-844196563);
            case AttrName.ControlPoint2:
                return StringTable5.Lookup(-844196551);
            // From here through NumberOfScanLines, each case maps to a distinct key, so no two of
            // these members share a label.
            case AttrName.ClipRegion:
                return StringTable5.Lookup(-844196395);
            case AttrName.ClipMode:
                return StringTable5.Lookup(-844196380);
            case AttrName.ColorDepth:
                return StringTable5.Lookup(-844196363);
            case AttrName.BlockHeight:
                return StringTable5.Lookup(-844196476);
            case AttrName.ColorMapping:
                return StringTable5.Lookup(-844196462);
            case AttrName.CompressMode:
                return StringTable5.Lookup(-844196433);
            case AttrName.DestinationBox:
                return StringTable5.Lookup(-844196420);
            case AttrName.DestinationSize:
                return StringTable5.Lookup(-844196265);
            case AttrName.PatternPersistence:
                return StringTable5.Lookup(-844196255);
            case AttrName.PatternDefineID:
                return StringTable5.Lookup(-844196232);
            case AttrName.SourceHeight:
                return StringTable5.Lookup(-844196334);
            case AttrName.SourceWidth:
                return StringTable5.Lookup(-844196305);
            case AttrName.StartLine:
                return StringTable5.Lookup(-844196291);
            case AttrName.PadBytesMultiple:
                return StringTable5.Lookup(-844196147);
            case AttrName.BlockByteLength:
                return StringTable5.Lookup(-844196122);
            case AttrName.NumberOfScanLines:
                return StringTable5.Lookup(-844196112);
            case AttrName.ColorTreatment:
                return StringTable5.Lookup(-844196216);
            case AttrName.CommentData:
                return StringTable5.Lookup(-844196189);
            case AttrName.DataOrg:
                return StringTable5.Lookup(-844196175);
            case AttrName.Measure:
                return StringTable5.Lookup(-844196029);
            case AttrName.SourceType:
                return StringTable5.Lookup(-844196011);
            case AttrName.UnitsPerMeasure:
                return StringTable5.Lookup(-844195996);
            case AttrName.StreamName:
                return StringTable5.Lookup(-844195970);
            case AttrName.StreamDataLength:
                return StringTable5.Lookup(-844196083);
            case AttrName.ErrorReport:
                return StringTable5.Lookup(-844196058);
            // FontName's key, like the keys of a few earlier cases, sits outside the nearby range,
            // while the other character and text keys run close together.
            case AttrName.CharAngle:
                return StringTable5.Lookup(-844196044);
            case AttrName.CharCode:
                return StringTable5.Lookup(-844195900);
            case AttrName.CharDataSize:
                return StringTable5.Lookup(-844195883);
            case AttrName.CharScale:
                return StringTable5.Lookup(-844195870);
            case AttrName.CharShear:
                return StringTable5.Lookup(-844195854);
            case AttrName.CharSize:
                return StringTable5.Lookup(-844195966);
            case AttrName.FontHeaderLength:
                return StringTable5.Lookup(-844195949);
            case AttrName.FontName:
                return StringTable5.Lookup(-844877483);
            case AttrName.FontFormat:
                return StringTable5.Lookup(-844195924);
            case AttrName.SymbolSet:
                return StringTable5.Lookup(-844195909);
            case AttrName.TextData:
                return StringTable5.Lookup(-844197813);
            case AttrName.CharSubModeArray:
                return StringTable5.Lookup(-844197796);
            case AttrName.WritingMode:
                return StringTable5.Lookup(-844197771);
            case AttrName.XSpacingData:
                return StringTable5.Lookup(-844197885);
            case AttrName.YSpacingData:
                return StringTable5.Lookup(-844197872);
            case AttrName.CharBoldValue:
                return StringTable5.Lookup(-844197843);
        }

        // Reached only for an AttrName value with no case above, either a member that lacks a case
        // or an integer cast to AttrName that names no member; the message is a string-table
        // prefix followed by the value's enum name, or by its number when it names no member.
        throw new NotSupportedException(StringTable5.Lookup(-844197831) + name);
    }
}
