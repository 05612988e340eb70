/*
 * Converts annotation geometry between text and numeric forms, and maps each document format to a
 * broad document family. Point lists travel as JSON-like text: SerializePoints writes it and
 * ParseCoordinateList reads it back by scanning characters. ParsePointString turns SVG-style path
 * data into absolute points. It first calls NormalizePathData, which appends one "x,y" string per
 * command to a caller-supplied list, with ClosingPair supplying the pair for a close command, and
 * then keeps a running sum of those pairs. ToRectangles groups points four at a time into boxes,
 * and CopyStream copies one stream into another.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Drawing;

using GalnoRas.Annotation.Domain;
using GalnoRas.Annotation.Common.Logger;

static class AnnotationShapeUtils
{
    /// <summary>
    /// Scans by hand text in exactly the shape SerializePoints emits, such as [{"X":1.5,"Y":2}], so
    /// it depends on that precise quoting and on having no spaces between keys and values.
    /// </summary>
    public static List<PointF> ParseCoordinateList(string pointsStr)
    {
        List<PointF> points = new List<PointF>();

        int parserPos = 0;
        while (parserPos < pointsStr.Length-1)
        {
            if (Char.ToLower(pointsStr[parserPos]) == 'x')
            {
                PointF point = new PointF(0, 0);
                // Skips the letter, its closing quote and the colon; for {"X":1.5,"Y":2} the scan
                // lands on '1' and collects `1.5,"` up to the next 'y'.
                parserPos += 3;
                string tmpStr = string.Empty;
                for (; Char.ToLower(pointsStr[parserPos]) != 'y'; parserPos++) 
                    tmpStr += pointsStr[parserPos];
                // Drops the comma and quote collected before the Y key, leaving "1.5";
                // Convert.ToSingle then parses it with the current culture's number format.
                tmpStr = tmpStr.Remove(tmpStr.Length - 2);
                point.X = Convert.ToSingle(tmpStr);
                
                // Skips the Y key's letter, quote and colon the same way, then collects up to the
                // closing brace, giving "2".
                parserPos += 3;
                tmpStr = string.Empty;
                for (; pointsStr[parserPos] != '}'; parserPos++) 
                    tmpStr += pointsStr[parserPos];
                point.Y = Convert.ToSingle(tmpStr);

                points.Add(point);
                // Steps past the closing brace so the search for the next 'x' starts after this
                // object.
                parserPos++;
            }
            else
                parserPos++;
        }
        return points;
    }

    /// <summary>
    /// Writes each point as {"X":..,"Y":..} followed by a comma; the numbers become text through
    /// string concatenation, so they follow the current culture.
    /// </summary>
    public static string SerializePoints(List<PointF> points)
    {
        string pointStr = "[";
        foreach (PointF point in points)
            pointStr += "{\"X\":" + point.X + ",\"Y\":" + point.Y + "},";
        // Removes the comma after the last object; for an empty list this removes the opening
        // bracket instead, so the result is just "]".
        pointStr = pointStr.Remove(pointStr.Length - 1);
        pointStr += "]";

        return pointStr;
    }

    /// <summary>
    /// Collapses a specific file format into the family it belongs to; any format not listed here,
    /// such as Html or Dwg, logs a warning and yields Undefined.
    /// </summary>
    public static DocumentType ToDocumentType(DocumentFormat filetype)
    {
        DocumentType docType = DocumentType.Undefined;
        switch (filetype)
        {
            case DocumentFormat.Pdf:
                docType = DocumentType.Pdf;
                break;
            case DocumentFormat.Doc:
            case DocumentFormat.Docx:
            case DocumentFormat.Docm:
            case DocumentFormat.Dot:
            case DocumentFormat.Dotx:
            case DocumentFormat.Dotm:
            case DocumentFormat.Rtf:
            case DocumentFormat.Txt:
            case DocumentFormat.Odt:
            case DocumentFormat.Ott:
                docType = DocumentType.Words;
                break;
            case DocumentFormat.Xls:
            case DocumentFormat.Xlsx:
            case DocumentFormat.Xlsm:
            case DocumentFormat.Csv:
            case DocumentFormat.Xlsb:
            case DocumentFormat.Ods:
            case DocumentFormat.Ots:
                docType = DocumentType.Cells;
                break;
            case DocumentFormat.Ppt:
            case DocumentFormat.Pptx:
            case DocumentFormat.Ppsx:
            case DocumentFormat.Odp:
            case DocumentFormat.Otp:
            case DocumentFormat.Pot:
                docType = DocumentType.Slides;
                break;
            case DocumentFormat.Jpg:
            case DocumentFormat.Png:
            case DocumentFormat.Tiff:
            case DocumentFormat.Gif:
            case DocumentFormat.Bmp:
            case DocumentFormat.Svg:
            case DocumentFormat.Dcm:
                docType = DocumentType.Images;
                break;
            case DocumentFormat.Vsd:
            case DocumentFormat.Vdx:
            case DocumentFormat.Vss:
            case DocumentFormat.Vsx:
            case DocumentFormat.Vst:
            case DocumentFormat.Vsdx:
            case DocumentFormat.Vsdm:
            case DocumentFormat.Vssx:
            case DocumentFormat.Vssm:
            case DocumentFormat.Vstx:
                docType = DocumentType.Diagram;
                break;
            default:
                AnnotationLogger.Warn("Document type unresolved!");
                break;
        }
        return docType;
    }

    /// <summary>
    /// Reads points in groups of four, one box per group, and ignores a trailing group of fewer
    /// than four. The box starts at the first point; its width is the second X minus the first X,
    /// and its height is the first Y minus the third Y; the fourth point is unused. For example,
    /// (0,10),(5,10),(5,0),(0,0) gives a box at (0,10) that is 5 wide and 10 high.
    /// </summary>
    public static List<RectangleF> ToRectangles(List<PointF> points)
    {
        List<RectangleF> lsrl = new List<RectangleF>();

        for (int i = 3; i < points.Count; i += 4)
        {
            var ss = points[i-3];
            RectangleF rect = new RectangleF(ss.X, points[i - 3].Y, points[i - 2].X - points[i - 3].X, points[i - 3].Y - points[i - 1].Y);
            lsrl.Add(rect);
        }

        return lsrl;
    }

    /// <summary>
    /// Copies in 32 KB chunks from each stream's current position until Read returns 0; neither
    /// stream is rewound, flushed or closed here.
    /// </summary>
    public static void CopyStream(Stream source, Stream destination)
    {
        byte[] buffer = new byte[32768];
        int bytesRead;
        while ((bytesRead = source.Read(buffer, 0, buffer.Length)) > 0)
        {
            destination.Write(buffer, 0, bytesRead);
        }
    }

    /// <summary>
    /// Appends to the caller's list one "x,y" string per path command, with the letter stripped,
    /// for ParsePointString to sum. Unless the path holds both 'l' and 'L', spaces become 'l'
    /// commands and an 'M' is prefixed when the path lacks one, so "10,20 5,0" becomes
    /// "M10,20l5,0".
    /// </summary>
    public static void NormalizePathData(List<string> values, string path)
    {
        char[] delimiters;
        if (!path.Contains("l") || !path.Contains("L"))
        {
            if (path.Contains(" "))
            {
                System.Text.StringBuilder sb = new StringBuilder(path);

                for (int i = 0; i < sb.Length; i++)
                {
                    if (sb[i] == ' ')
                        sb[i] = 'l';
                }
                if (sb[0] != 'M' && sb[0] != 'm')
                {
                    sb.Insert(0, "M");
                }
                path = sb.ToString();
            }
        }
        // The lookahead split keeps each command letter at the front of its piece, so "M10,20l5,0"
        // yields "M10,20" and "l5,0"; empty pieces are dropped next.
        string[] parts = System.Text.RegularExpressions.Regex.Split(path, @"(?=[MZLHVCSQTAmzlhvcsqta])");
        List<string> parts2 = new List<string>();
        foreach (var item in parts)
        {
            if (!string.IsNullOrEmpty(item))
                parts2.Add(item);
        }
        foreach (var item in parts2)
        {
            string newStr = item;
            if (item.Contains("h") || item.Contains("H"))
            {
                // A horizontal segment gets a zero Y change appended, e.g. "h5" becomes "h5,0".
                newStr = item.Insert(item.Length, ",0");
            }
            else if (item.Contains("v") || item.Contains("V"))
            {
                // A vertical segment gets a zero X change inserted after its letter, e.g. "v7"
                // becomes "v0,7".
                newStr = item.Insert(1, "0,");
            }
            else if (item.Contains("z") || item.Contains("Z"))
            {
                // A close command carries no numbers, so it gets the offset leading back to the
                // start point, computed from the pairs collected so far.
                newStr = "z" + ClosingPair(values);
            }
            newStr = newStr.Substring(0, newStr.Length);
            delimiters = new char[] { 'l', 'L', 'M', 'h', 'H', 'V', 'v', 'Z', 'z' };
            // Splitting on the command letters leaves an empty string before the letter, so index
            // 1 holds the numbers after it; "l5,0" gives "5,0".
            string[] parts3 = newStr.Split(delimiters);
            values.Add(parts3[1]);
        }
        // Iterates over a GetRange copy so that empty entries can be removed from values inside
        // the loop.
        foreach (var item in values.GetRange(0, values.Count))
        {
            if (string.IsNullOrEmpty(item))
                values.Remove(item);
        }
    }

    /// <summary>
    /// Sums the negated relative pairs and skips the first non-empty value, because that value is
    /// the absolute start. With "10,20","5,0","0,7" it returns "-5,-7". Parsing and formatting use
    /// en-US rules, and "R" keeps the doubles round-trippable.
    /// </summary>
    private static string ClosingPair(List<string> values)
    {
        System.Globalization.NumberFormatInfo nf = new System.Globalization.CultureInfo("en-US").NumberFormat;
        double x = 0;
        double y = 0;
        bool first = true;
        foreach (var value in values)
        {
            if (string.IsNullOrEmpty(value))
                continue;
            if (first)
            {
                first = false;
                continue;
            }
            string[] p = value.Split(',');
            x -= double.Parse(p[0], nf);
            y -= double.Parse(p[1], nf);
        }
        return x.ToString("R", nf) + "," + y.ToString("R", nf);
    }

    /// <summary>
    /// Treats the first pair as absolute and each later pair as an offset, keeping a running sum.
    /// For example, "10,20","5,0","0,7","-5,-7" yields (10,20),(15,20),(15,27),(10,20), so a close
    /// command returns to the start.
    /// </summary>
    public static List<GalnoRas.Annotation.Domain.Point> ParsePointString(string path)
    {
        System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo("en-US");
        List<string> values = new List<string>();

        NormalizePathData(values, path);
        List<GalnoRas.Annotation.Domain.Point> vPoints = new List<GalnoRas.Annotation.Domain.Point>();
        int size = values.Count;

        double firstPointX = 0;
        double firstPointY = 0;

        for (int i = 0; i < size; i++)
        {
            string pointValue = values[i];
            string[] points = pointValue.Split(',');
            double x = double.Parse(points[0], cultureInfo.NumberFormat);
            double y = double.Parse(points[1], cultureInfo.NumberFormat);
            firstPointX += x;
            firstPointY += y;
            vPoints.Add(i == 0 ? new GalnoRas.Annotation.Domain.Point(x, y) : new GalnoRas.Annotation.Domain.Point(firstPointX, firstPointY));
        }
        return vPoints;
    }
}
