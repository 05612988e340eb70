/*
 * Maps AttrName values to two kinds of data. GetAttrKey returns a string key fetched from
 * StringTable2 through a fixed switch. LookupIndex returns an integer read from the static
 * indexByAttr array at the enum's underlying integer value. The two methods share no state:
 * LookupIndex reads only indexByAttr, and GetAttrKey reads only the string table. An AttrName with
 * no case in the switch makes GetAttrKey throw rather than return a placeholder, so each new enum
 * member needs its own case before it can be looked up.
 */
using System;
using Aspose.Pcl.Creader.Attr;

internal sealed class AttrNameLookup
{
    /// <summary>
    /// Positions in this array are the underlying integers of AttrName values. C# array access
    /// throws IndexOutOfRangeException for any position at or beyond the array's length.
    /// </summary>
    private static int[] indexByAttr;
    /// <summary>
    /// Uses the enum's integer directly as the array position. For example, an AttrName whose
    /// underlying value is 5 returns indexByAttr[5]. No mapping or range check happens first.
    /// </summary>
    public static int LookupIndex(AttrName attrName)
    {
        return indexByAttr[(int)attrName];
    }

    /// <summary>
    /// Each supported AttrName yields exactly what StringTable2.ezih returns for the handle written
    /// in its case, with no further processing. Callers get either a key or a
    /// NotSupportedException, never null from this method itself.
    /// </summary>
    public static string GetAttrKey(AttrName attrName)
    {
        // C# requires each case label to be unique, so every listed enum value matches exactly one
        // case and the order of the cases does not change any result.
        switch (attrName)
        {
            // Palette, color space, null brush and pen, pattern selection, gray and RGB color, and
            // primary array and depth keys.
            case AttrName.PaletteDepth:
                return StringTable2.ezih(937229574);
            case AttrName.ColorSpace:
                return StringTable2.ezih(936621271);
            case AttrName.NullBrush:
                return StringTable2.ezih(937229611);
            case AttrName.NullPen:
                return StringTable2.ezih(937229627);
            case AttrName.PaletteData:
                return StringTable2.ezih(937229621);
            case AttrName.PatternSelectID:
                return StringTable2.ezih(937230043);
            case AttrName.GrayLevel:
                return StringTable2.ezih(937230061);
            case AttrName.RGBColor:
                return StringTable2.ezih(936379866);
            case AttrName.PatternOrigin:
                return StringTable2.ezih(937230077);
            case AttrName.NewDestinationSize:
                return StringTable2.ezih(937229953);
            case AttrName.PrimaryArray:
                return StringTable2.ezih(937229992);
            case AttrName.PrimaryDepth:
                return StringTable2.ezih(937230013);
            // Object-type selectors, followed by device and dither matrix keys.
            case AttrName.AllObjectTypes:
                return StringTable2.ezih(937229890);
            case AttrName.TextObjects:
                return StringTable2.ezih(937229909);
            case AttrName.VectorObjects:
                return StringTable2.ezih(937229947);
            case AttrName.RasterObjects:
                return StringTable2.ezih(937229839);
            case AttrName.DeviceMatrix:
                return StringTable2.ezih(937229843);
            case AttrName.DitherMatrixDataType:
                return StringTable2.ezih(937229856);
            case AttrName.DitherOrigin:
                return StringTable2.ezih(937230285);
            // Media, page geometry, raster operation, copy count and duplex settings, each mapped
            // to its own table entry.
            case AttrName.MediaDestination:
                return StringTable2.ezih(937230290);
            case AttrName.MediaSize:
                return StringTable2.ezih(937230331);
            case AttrName.MediaSource:
                return StringTable2.ezih(937230219);
            case AttrName.MediaType:
                return StringTable2.ezih(937230233);
            case AttrName.Orientation:
                return StringTable2.ezih(936634668);
            case AttrName.PageAngle:
                return StringTable2.ezih(937230249);
            case AttrName.PageOrigin:
                return StringTable2.ezih(937230265);
            case AttrName.PageScale:
                return StringTable2.ezih(937230152);
            case AttrName.ROP3:
                return StringTable2.ezih(937230168);
            case AttrName.TxMode:
                return StringTable2.ezih(937230165);
            case AttrName.CustomMediaSize:
                return StringTable2.ezih(937230176);
            case AttrName.CustomMediaSizeUnits:
                return StringTable2.ezih(937230090);
            case AttrName.PageCopies:
                return StringTable2.ezih(937230103);
            case AttrName.DitherMatrixSize:
                return StringTable2.ezih(937230118);
            case AttrName.DitherMatrixDepth:
                return StringTable2.ezih(937222351);
            case AttrName.SimplexPageMode:
                return StringTable2.ezih(937222359);
            case AttrName.DuplexPageMode:
                return StringTable2.ezih(937222393);
            case AttrName.DuplexPageSide:
                return StringTable2.ezih(937222284);
            // Path and drawing keys: arcs, boxes, dashes, line caps and joins, pen width, points
            // and control points.
            case AttrName.ArcDirection:
                return StringTable2.ezih(937222295);
            case AttrName.BoundingBox:
                return StringTable2.ezih(937222308);
            case AttrName.DashOffset:
                return StringTable2.ezih(937222218);
            case AttrName.EllipseDimension:
                return StringTable2.ezih(937222233);
            case AttrName.EndPoint:
                return StringTable2.ezih(936601540);
            case AttrName.FillMode:
                return StringTable2.ezih(937222242);
            case AttrName.LineCapStyle:
                return StringTable2.ezih(937222259);
            case AttrName.LineJoinStyle:
                return StringTable2.ezih(937222144);
            case AttrName.MiterLength:
                return StringTable2.ezih(937222164);
            case AttrName.LineDashStyle:
                return StringTable2.ezih(937222202);
            case AttrName.PenWidth:
                return StringTable2.ezih(937222606);
            case AttrName.Point:
                return StringTable2.ezih(937181710);
            case AttrName.NumberOfPoints:
                return StringTable2.ezih(937222623);
            case AttrName.SolidLine:
                return StringTable2.ezih(937222626);
            case AttrName.StartPoint:
                return StringTable2.ezih(936601141);
            case AttrName.PointType:
                return StringTable2.ezih(937222642);
            case AttrName.ControlPoint1:
                return StringTable2.ezih(937222530);
            case AttrName.ControlPoint2:
                return StringTable2.ezih(937222550);
            // Clip, color depth and mapping, compression, destination, pattern definition, source
            // dimensions and scan-line block keys.
            case AttrName.ClipRegion:
                return StringTable2.ezih(937222586);
            case AttrName.ClipMode:
                return StringTable2.ezih(937222473);
            case AttrName.ColorDepth:
                return StringTable2.ezih(937222490);
            case AttrName.BlockHeight:
                return StringTable2.ezih(937222505);
            case AttrName.ColorMapping:
                return StringTable2.ezih(937222527);
            case AttrName.CompressMode:
                return StringTable2.ezih(937222412);
            case AttrName.DestinationBox:
                return StringTable2.ezih(937222417);
            case AttrName.DestinationSize:
                return StringTable2.ezih(937222436);
            case AttrName.PatternPersistence:
                return StringTable2.ezih(937222862);
            case AttrName.PatternDefineID:
                return StringTable2.ezih(937222869);
            case AttrName.SourceHeight:
                return StringTable2.ezih(937222911);
            case AttrName.SourceWidth:
                return StringTable2.ezih(937222796);
            case AttrName.StartLine:
                return StringTable2.ezih(937222802);
            case AttrName.PadBytesMultiple:
                return StringTable2.ezih(937222818);
            case AttrName.BlockByteLength:
                return StringTable2.ezih(937222731);
            case AttrName.NumberOfScanLines:
                return StringTable2.ezih(937222749);
            case AttrName.ColorTreatment:
                return StringTable2.ezih(937222757);
            // Comment, data organisation, measure, stream and error-report keys.
            case AttrName.CommentData:
                return StringTable2.ezih(937222664);
            case AttrName.DataOrg:
                return StringTable2.ezih(937222686);
            case AttrName.Measure:
                return StringTable2.ezih(937222696);
            case AttrName.SourceType:
                return StringTable2.ezih(937222714);
            case AttrName.UnitsPerMeasure:
                return StringTable2.ezih(937223113);
            case AttrName.StreamName:
                return StringTable2.ezih(937223123);
            case AttrName.StreamDataLength:
                return StringTable2.ezih(937223138);
            case AttrName.ErrorReport:
                return StringTable2.ezih(937223051);
            // Character and font keys for angle, code, size, shear, header, name, format, symbol
            // set, text data, spacing and bold value.
            case AttrName.CharAngle:
                return StringTable2.ezih(937223065);
            case AttrName.CharCode:
                return StringTable2.ezih(937223081);
            case AttrName.CharDataSize:
                return StringTable2.ezih(937223098);
            case AttrName.CharScale:
                return StringTable2.ezih(937222991);
            case AttrName.CharShear:
                return StringTable2.ezih(937223007);
            case AttrName.CharSize:
                return StringTable2.ezih(937223023);
            case AttrName.FontHeaderLength:
                return StringTable2.ezih(937223032);
            case AttrName.FontName:
                return StringTable2.ezih(936789050);
            case AttrName.FontFormat:
                return StringTable2.ezih(937222913);
            case AttrName.SymbolSet:
                return StringTable2.ezih(937222928);
            case AttrName.TextData:
                return StringTable2.ezih(937222944);
            case AttrName.CharSubModeArray:
                return StringTable2.ezih(937222961);
            case AttrName.WritingMode:
                return StringTable2.ezih(937223386);
            case AttrName.XSpacingData:
                return StringTable2.ezih(937223400);
            case AttrName.YSpacingData:
                return StringTable2.ezih(937223421);
            case AttrName.CharBoldValue:
                return StringTable2.ezih(937223298);
            // Every enum value without a case lands here, including an integer cast to AttrName
            // that matches no member. The message is the table string with the enum's text
            // appended.
            default:
                throw new NotSupportedException(StringTable2.ezih(937223318) + attrName);
        }
    }
}
