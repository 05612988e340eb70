/*
 * Static helpers that write and inspect image files with System.Drawing, build colour keys and
 * float colours, join lists, turn a quadratic curve into a cubic one, test whether a clip path
 * traces its enclosing box, and derive output file paths. The static constructor fills a shared
 * per-file dictionary of two-entry mappings from an embedded XML resource. GetLocalizedStrings
 * reads that cache and adds a default entry for any file name it has not seen, so later callers
 * get the same dictionary instance. Both format detectors go through ReadImageFormat, which
 * returns null when the bytes cannot be decoded. IsInsideClipContext walks owners up to a
 * ResizableBox and then passes the path and box to MatchesBoxCorners.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed partial class GraphicsUtilities
{
    /// <summary>
    /// Selects the extension that BuildOutputPath appends; any value outside these two members
    /// makes it throw ArgumentException.
    /// </summary>
    public enum OutputFormat
    {
        Dvi,
        Pdf
    }

    public static readonly System.Globalization.CultureInfo DefaultCulture;

    public static readonly string DefaultText;

    public static readonly string FallbackText;

    /// <summary>
    /// Keyed by file name; each value holds the two entries written by LoadFontMappings or the
    /// defaults from GetLocalizedStrings, and several keys can share one inner dictionary instance.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> FontMappings;

    /// <summary>
    /// FontMappings must exist before LoadFontMappings runs, because the loader writes into it; an
    /// exception from reading or parsing the embedded XML escapes the static constructor, so the
    /// first use of the class fails with TypeInitializationException.
    /// </summary>
    static GraphicsUtilities()
    {
        DefaultCulture = System.Globalization.CultureInfo.CreateSpecificCulture(StringTable5.Lookup(-844749351));
        DefaultText = StringTable5.Lookup(-844749331);
        FallbackText = StringTable5.Lookup(-844749430);
        FontMappings = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>();
        LoadFontMappings();
    }

    /// <summary>
    /// Combines the green, blue and alpha bytes with a base-31 polynomial and appends the number to
    /// a fixed prefix. Example: green 10, blue 20, alpha 30 gives 31*(31*(31+10)+20)+30 = 40051.
    /// </summary>
    public static string BuildColorKey(Color2 color)
    {
        Guard3.NotNull(color, StringTable5.Lookup(-844749415));
        return StringTable5.Lookup(-844749395) + (31 * (31 * (31 * 1 + color.GetGreenByte()) + color.GetBlueByte()) + color.GetAlphaByte());
    }

    /// <summary>
    /// Uses the same polynomial as the Color2 overload after scaling each float channel by 255 and
    /// truncating toward zero, so 0.5 contributes 127 and 1.0 contributes 255.
    /// </summary>
    public static string BuildColorKey(Element5 color)
    {
        Guard3.NotNull(color, StringTable5.Lookup(-844749415));
        return StringTable5.Lookup(-844749395) + (31 * (31 * (31 * 1 + (int)(color.GetGreen() * 255f)) + (int)(color.GetBlue() * 255f)) + (int)(color.GetAlpha() * 255f));
    }

    /// <summary>
    /// The file is deleted first because File.OpenWrite opens an existing file without truncating
    /// it, so a shorter payload would leave old trailing bytes; Delete does nothing if the file is
    /// absent.
    /// </summary>
    public static System.IO.FileInfo WriteFileBytes(string path, byte[] data)
    {
        Guard3.NotNull(path, StringTable5.Lookup(-844749392));
        System.IO.FileInfo fileInfo = new System.IO.FileInfo(path);
        fileInfo.Delete();

        using (FileStream fs = File.OpenWrite(path))
        {
            var writer = new BinaryWriter(fs);
            try
            {
                writer.Write(data);
                writer.Flush();
            }
            finally
            {
                // Disposing the writer also closes the underlying FileStream; the enclosing using
                // then disposes it again, which FileStream allows.
                if (writer != null)
                    ((IDisposable)writer).Dispose();
            }

        }

        return fileInfo;
    }

    /// <summary>
    /// Does nothing when a file already exists at path, even if its content or format differs;
    /// otherwise decodes data and re-encodes it in the given format.
    /// </summary>
    public static void SaveImageIfMissing(string path, byte[] data, System.Drawing.Imaging.ImageFormat format)
    {
        if (File.Exists(path))
        {
            return;
        }

        MemoryStream memoryStream = new System.IO.MemoryStream(data);
        try
        {
            // GDI+ needs the source stream to stay open for the image's whole lifetime, so the
            // image is disposed in the inner finally before the stream in the outer one.
            Image image = Image.FromStream(memoryStream);
            try
            {
                image.Save(path, format);
            }
            finally
            {
                if (image != null)
                    ((IDisposable)image).Dispose();
            }
        }
        finally
        {
            ((IDisposable)memoryStream).Dispose();
        }
    }

    /// <summary>
    /// Raises a quadratic Bezier (start points[0], control points[1], end points[2]) to a cubic:
    /// each inner control point lies two thirds of the way from an endpoint toward the quadratic
    /// control. Example: (0,0), (3,3), (6,0) yields controls (2,2) and (4,2). At least three points
    /// are needed, and any further points are ignored.
    /// </summary>
    public static CurveNode CreateCubicSegment(PointCoord[] points, Color2 color)
    {
        // Slots 0 and 3 get fresh objects that are then replaced by the input endpoints; only
        // slots 1 and 2 keep new instances whose X and Y are set below.
        PointCoord[] controlPoints = new PointCoord[4];
        for (int i = 0; i < controlPoints.Length; i++)
        {
            controlPoints[i] = new PointCoord();
        }

        controlPoints[0] = points[0];
        controlPoints[1].X = points[0].X / 3f + 2f * points[1].X / 3f;
        controlPoints[1].Y = points[0].Y / 3f + 2f * points[1].Y / 3f;
        controlPoints[2].X = points[2].X / 3f + 2f * points[1].X / 3f;
        controlPoints[2].Y = points[2].Y / 3f + 2f * points[1].Y / 3f;
        controlPoints[3] = points[2];
        return new CurveNode(controlPoints, color);
    }

    /// <summary>
    /// Returns the decoded RawFormat, or null when the content is not an image System.Drawing can
    /// load; a missing file throws from File.OpenRead.
    /// </summary>
    public static System.Drawing.Imaging.ImageFormat DetectImageFormatFromFile(string filePath)
    {
        System.Drawing.Imaging.ImageFormat result;
        Guard3.NotNull(filePath, StringTable5.Lookup(-844749243));
        using (Stream inputStream = File.OpenRead(filePath))
        {
            ImageFormat imageFormat = ReadImageFormat(inputStream);
            result = imageFormat;
        }

        return result;
    }

    /// <summary>
    /// Leaves the stream open and does not restore its position, so a caller that reuses it must
    /// seek back itself.
    /// </summary>
    public static System.Drawing.Imaging.ImageFormat DetectImageFormat(System.IO.Stream inputStream)
    {
        Guard3.NotNull(inputStream, StringTable5.Lookup(-844757816));
        return ReadImageFormat(inputStream);
    }

    /// <summary>
    /// Returns the cached dictionary for fileName. On a miss it registers a new dictionary holding
    /// two fixed default entries under the same two keys that LoadFontMappings fills, so every
    /// later call with that name returns the same instance and sees any change a caller makes to
    /// it.
    /// </summary>
    public static System.Collections.Generic.Dictionary<string, string> GetLocalizedStrings(string fileName)
    {
        Guard3.NotNull(fileName, StringTable5.Lookup(-844749392));
        if (FontMappings.TryGetValue(fileName, out var existing))
        {
            return FontMappings[fileName];
        }

        Dictionary<string, string> mapping;
        FontMappings.Add(fileName, mapping = new Dictionary<string, string>());
        mapping[StringTable5.Lookup(-844750859)] = StringTable5.Lookup(-844749238);
        mapping[StringTable5.Lookup(-844750957)] = StringTable5.Lookup(-844749231);
        return mapping;
    }

    /// <summary>
    /// Delegates to IList.Contains after rejecting null arguments, so matching follows the list's
    /// own equality, which is ordinal for a List&lt;string&gt;.
    /// </summary>
    public static bool ContainsItem(System.Collections.Generic.IList<string> items, string item)
    {
        Guard3.NotNull(items, StringTable5.Lookup(-844749209));
        Guard3.NotNull(item, StringTable5.Lookup(-844749205));
        return items.Contains(item);
    }

    /// <summary>
    /// Reads one byte: ReadByte returns -1 only at end of stream, so true means zero length.
    /// FileMode.Open makes a missing file throw FileNotFoundException instead of creating one.
    /// </summary>
    public static bool IsEmptyFile(string fontFile)
    {
        Guard3.NotNull(fontFile, StringTable5.Lookup(-844749187));
        Stream stream = new BufferedStream(new FileStream(new System.IO.FileInfo(fontFile).FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read));
        try
        {
            bool result = stream.ReadByte() == -1;
            return result;
        }
        finally
        {
            ((IDisposable)stream).Dispose();
        }
    }

    /// <summary>
    /// Compares each Y with the first position's Y rather than with its neighbour, so small steps
    /// cannot add up: Ys 10 and 10.00005 count as uniform, 10 and 10.001 do not. An empty position
    /// list throws ArgumentException instead of returning true.
    /// </summary>
    public static bool AreYValuesUniform(ImageElement6 layout)
    {
        Guard3.NotNull(layout, StringTable5.Lookup(-844749298));
        if (layout.GetPositions().Count == 0)
        {
            throw new System.ArgumentException(StringTable5.Lookup(-844749293));
        }

        float firstY = layout.GetPositions()[0].Y;
        foreach (PointCoord item in layout.GetPositions())
        {
            float delta = Math.Abs(item.Y - firstY);
            if (delta > 0.0001)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Reads the text from an embedded resource when one is found, else from a file at that path.
    /// Each line is followed by a separate Environment.NewLine entry, so a two-line source "a", "b"
    /// yields four items and the original line breaks become the platform newline.
    /// </summary>
    public static IList<string> ReadLinesFromResource(string fileName)
    {
        Guard3.NotNull(fileName, StringTable5.Lookup(-844749256));
        IList<string> lines = new List<string>();
        StreamReader reader = null;
        try
        {
            try
            {
                Stream resourceStream = null;
                try
                {
                    // An InvalidOperationException from the resource lookup is swallowed so that
                    // the plain-file fallback runs; a null result leads to the same fallback.
                    resourceStream = PlatformHelper.OpenEmbeddedResourceIn(fileName, StringTable5.Lookup(-844749097), Assembly.GetExecutingAssembly());
                }
                catch (InvalidOperationException)
                {
                }

                reader = resourceStream == null ? new StreamReader(fileName) : new StreamReader(resourceStream);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    lines.Add(line);
                    lines.Add(Environment.NewLine);
                }
            }
            catch (IOException ex)
            {
                // I/O failures, including a missing fallback file, are rethrown as
                // InvalidOperationException with the file name in the message and the original
                // exception inside.
                throw new InvalidOperationException(StringTable5.Lookup(-844749084) + fileName, ex);
            }
        }
        finally
        {
            // The reader is closed on every path, which also closes a resource stream; if opening
            // failed, nothing was opened and nothing is closed.
            if (reader != null)
            {
                reader.Close();
            }
        }

        return lines;
    }

    public static string CheckOutputConflict(string fileName, System.IO.FileInfo basePath)
    {
        return null;
    }

    /// <summary>
    /// Maps a GDI+ format to an extension string by comparing format GUIDs. MemoryBmp shares Bmp's
    /// extension, and null or any unlisted format such as Icon or Exif falls back to the Png
    /// extension.
    /// </summary>
    internal static string GetImageExtension(System.Drawing.Imaging.ImageFormat format)
    {
        if (ImageFormat.Png.Equals(format))
            return StringTable5.Lookup(-844749156);
        if (ImageFormat.Tiff.Equals(format))
            return StringTable5.Lookup(-844749150);
        if (ImageFormat.Jpeg.Equals(format))
            return StringTable5.Lookup(-844749129);
        if (ImageFormat.Gif.Equals(format))
            return StringTable5.Lookup(-844749124);
        if (ImageFormat.Bmp.Equals(format))
            return StringTable5.Lookup(-844748990);
        if (ImageFormat.Emf.Equals(format))
            return StringTable5.Lookup(-844748984);
        else if (ImageFormat.Wmf.Equals(format))
            return StringTable5.Lookup(-844748962);
        else if (ImageFormat.MemoryBmp.Equals(format))
            return StringTable5.Lookup(-844748990);
        return StringTable5.Lookup(-844749156);
    }

    /// <summary>
    /// Image.FromStream throws ArgumentException when the data is not a recognised image, and that
    /// becomes a null result; other exceptions propagate. RawFormat is read before the image is
    /// disposed.
    /// </summary>
    private static System.Drawing.Imaging.ImageFormat ReadImageFormat(System.IO.Stream stream)
    {
        try
        {
            using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream))
            {
                var format = GetRawFormat(image);
                return format;
            }
        }
        catch (ArgumentException)
        {
        }

        return null;
    }

    internal static System.Drawing.Imaging.ImageFormat GetRawFormat(System.Drawing.Image image)
    {
        System.Drawing.Imaging.ImageFormat rawFormat = image.RawFormat;
        return rawFormat;
    }

    /// <summary>
    /// Returns encoded image file bytes produced by ImageConverter, unlike BitmapToBytes, which
    /// returns raw pixel rows.
    /// </summary>
    public static byte[] ImageToBytes(System.Drawing.Image image)
    {
        ImageConverter imageConverter = new System.Drawing.ImageConverter();

        byte[] bytes = (byte[])imageConverter.ConvertTo(image, typeof(byte[]));
        return bytes;
    }

    [System.Security.SecuritySafeCritical]
    public static byte[] BitmapToBytes(System.Drawing.Bitmap bitmap)
    {
        byte[] bytes = CopyBitmapBytes(bitmap);
        return bytes;
    }

    /// <summary>
    /// Locks the whole bitmap read-only as Format32bppRgb, so GDI+ converts other pixel formats to
    /// four bytes per pixel, then copies Height * Stride bytes from Scan0. Example: a 10x5 bitmap
    /// has stride 40 and yields 200 bytes. UnlockBits runs even if the copy throws; if LockBits
    /// itself throws, bitmapData stays null and nothing is unlocked.
    /// </summary>
    [System.Security.SecurityCritical]
    private static byte[] CopyBitmapBytes(System.Drawing.Bitmap bitmap)
    {
        System.Drawing.Imaging.BitmapData bitmapData = null;
        byte[] bytes = null;
        try
        {
            bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height),
                System.Drawing.Imaging.ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            int length = bitmapData.Height * bitmapData.Stride;
            bytes = new byte[length];
            System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, bytes, 0, length);
        }
        finally
        {
            if (bitmapData != null)
            {
                bitmap.UnlockBits(bitmapData);
            }
        }

        return bytes;
    }

    /// <summary>
    /// For each root child whose name matches one lookup string, one dictionary is created. Inside
    /// it, a child with one name registers that dictionary in FontMappings under its text, and two
    /// other child names set the two value keys. Registration stores a reference, so values read
    /// after the name element still reach the registered dictionary.
    /// </summary>
    private static void LoadFontMappings()
    {
        XmlDocument xmlDocument = new XmlDocument();
        // With no resolver, loading never fetches external DTDs or entities that the resource
        // refers to.
        xmlDocument.XmlResolver = null;

        Stream resourceStream = PlatformHelper.OpenEmbeddedResourceIn(Guard3.ResourceFileName, StringTable5.Lookup(-844749097), Assembly.GetExecutingAssembly());

        using (resourceStream)
        {
            xmlDocument.Load(resourceStream);
        }
        // Without a root element nothing is registered, and FontMappings stays empty apart from
        // later defaults.
        if (xmlDocument.DocumentElement == null)
        {
            return;
        }

        System.Collections.IEnumerator enumerator = xmlDocument.DocumentElement.ChildNodes.GetEnumerator();

        try
        {
            while (enumerator.MoveNext())
            {
                System.Xml.XmlNode xmlNode = (System.Xml.XmlNode)enumerator.Current;
                if (!(xmlNode.Name != StringTable5.Lookup(-844748956)))
                {
                    Dictionary<string, string> dictionary = new Dictionary<string, string>();
                    foreach (System.Xml.XmlNode item in xmlNode.ChildNodes)
                    {
                        // Children without child nodes are skipped; for the others only the first
                        // child node's InnerText becomes the value.
                        if (item.ChildNodes.Count == 0)
                        {
                            continue;
                        }

                        string innerText = item.ChildNodes[0].InnerText;
                        string name = item.Name;

                        if (name == null)
                        {
                            continue;
                        }

                        if (name == StringTable5.Lookup(-844749392))
                        {
                            // The indexer assignment means that a later group with the same file
                            // name replaces an earlier one, and a group with several name elements
                            // is registered under each of them.
                            FontMappings[innerText] = dictionary;
                        }
                        else if (name == StringTable5.Lookup(-844748951))
                        {
                            dictionary[StringTable5.Lookup(-844750859)] = innerText;
                        }
                        else if (name == StringTable5.Lookup(-844748934))
                        {
                            dictionary[StringTable5.Lookup(-844750957)] = innerText;
                        }
                    }
                }
            }
        }
        finally
        {
            if (enumerator is IDisposable)
                (enumerator as IDisposable).Dispose();

        }
    }

    /// <summary>
    /// Accepts only a ColorSpaceHolder and returns its converted colour; any other value raises
    /// ColorSpaceException, whose message includes the value's GetStore() result.
    /// </summary>
    public static Color2 GetColorOf(ValueHolder5 value)
    {
        if (!(value is ColorSpaceHolder holder))
        {
            throw new ColorSpaceException(StringTable5.Lookup(-844749043) + value.GetStore());
        }

        return holder.ToColor();
    }

    /// <summary>
    /// The '#' default applies to every element type. Example: [1, 2, 3] gives "1#2#3".
    /// </summary>
    public static string JoinItems<T>(System.Collections.Generic.List<T> items) => JoinItems(items, '#');
    /// <summary>
    /// Calls the string-separator overload with an explicit T, so even a List&lt;string&gt; passed
    /// with a char separator goes through the StringBuilder loop rather than string.Join.
    /// </summary>
    public static string JoinItems<T>(System.Collections.Generic.List<T> items, char separator)
    {
        return JoinItems<T>(items, separator.ToString());
    }

    /// <summary>
    /// Chosen for a List&lt;string&gt; with a string separator; string.Join writes null items as
    /// empty strings.
    /// </summary>
    public static string JoinItems(System.Collections.Generic.List<string> items, string separator)
    {
        return string.Join(separator, items.ToArray());
    }

    /// <summary>
    /// Appends the first item, then the separator plus ToString of each later item; an empty list
    /// returns string.Empty and a single item returns only that item's text.
    /// </summary>
    public static string JoinItems<T>(System.Collections.Generic.List<T> items, string separator)
    {
        int count = items.Count;
        if (count == 0)
        {
            return string.Empty;
        }

        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        stringBuilder.Append(items[0]);
        for (int i = 1; i < count; i++)
        {
            stringBuilder.Append(separator + items[i].ToString());
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Returns null for a null node, for a kind other than Bg or Shd, or when the node lacks the
    /// matching background or shading; otherwise it resolves through GetColorOf, which throws if
    /// the value is not a ColorSpaceHolder.
    /// </summary>
    public static Color2 GetColorFromNode(StyledNode node, ShapeKind kind)
    {
        if (node == null)
        {
            return null;
        }

        Color2 result = null;
        switch (kind)
        {
            case ShapeKind.Bg:
                if (node.GetBackground() != null)
                {
                    result = GetColorOf(node.GetBackground());
                }

                break;
            case ShapeKind.Shd:
                if (node.GetShading() != null)
                {
                    result = GetColorOf(node.GetShading().GetColorSpace());
                }

                break;
        }

        return result;
    }

    /// <summary>
    /// True only when the result's parent is an OptionFlag2 whose count is above one; any other
    /// parent, or none, gives false.
    /// </summary>
    public static bool HasMultiSegmentPath(CommandResult result)
    {
        if (result.GetParent() is OptionFlag2 flag)
        {
            return flag.GetCount() > 1;
        }

        return false;
    }

    /// <summary>
    /// A null or empty group yields false instead of an index error; otherwise the first item is
    /// compared with result using ==.
    /// </summary>
    public static bool FirstElementIs(NodeGroup3 group, CommandResult result)
    {
        if (group != null && group.GetCount() > 0)
        {
            return group[0] == result;
        }

        return false;
    }

    /// <summary>
    /// Uses the same guard as FirstElementIs but tests the item at index GetCount() - 1.
    /// </summary>
    public static bool LastElementIs(NodeGroup3 group, CommandResult result)
    {
        if (group != null && group.GetCount() > 0)
        {
            return group[group.GetCount() - 1] == result;
        }

        return false;
    }

    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, a path qualifies with three items only when
    /// closed, or with four items in any case. The candidates are the corners (w,h), (w,0), (0,h)
    /// and (0,0). Each item must be a two-point BitmapElement lying exactly horizontal or vertical,
    /// with both endpoints within 1 unit of some corner on both axes. Example: in a 100x50 box,
    /// (0,0)-(100,0) passes and (0,0)-(100,0.5) fails.
    /// </summary>
    private static bool MatchesBoxCorners(PathBuilder7 path, ResizableBox box)
    {
        if (path.GetItemCount() == 3 && path.IsClosed() || path.GetItemCount() == 4)
        {
            float[] xs = new float[2] { box.GetWidth(), 0f };
            float[] ys = new float[2] { box.GetHeight(), 0f };
            PointF[] corners = new PointF[4];
            int index = 0;
            float[] xValues = xs;
            foreach (float x in xValues)
            {
                float xValue = x;
                float[] yValues = ys;
                foreach (float y in yValues)
                {
                    float yValue = y;
                    corners[index++] = new PointF(xValue, yValue);
                }
            }

            for (int i = 0; i < path.GetItemCount(); i++)
            {
                if (!(path[i] is BitmapElement line) || line.GetPoints().Count != 2)
                {
                    return false;
                }

                PointF start = line.GetPoints()[0];
                PointF end = line.GetPoints()[1];

                // Exact float equality: a segment must share X or share Y precisely, because the
                // 1-unit tolerance applies only to the corner matching below.
                if (!start.X.Equals(end.X))
                {
                    if (!start.Y.Equals(end.Y))
                    {
                        return false;
                    }
                }

                bool found = false;
                PointF[] candidates = corners;

                // Endpoints are matched independently, so an edge traced twice, or a segment from
                // a corner back to the same corner, still passes.
                foreach (System.Drawing.PointF corner in candidates)
                {
                    if (!(Math.Abs(corner.X - start.X) > 1f) && !(Math.Abs(corner.Y - start.Y) > 1f))
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    return false;
                }

                found = false;
                candidates = corners;
                foreach (System.Drawing.PointF corner in candidates)
                {
                    if (!(Math.Abs(corner.X - end.X) > 1f) && !(Math.Abs(corner.Y - end.Y) > 1f))
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    return false;
                }
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Accepts a PathBuilder7 directly, or a PathElement whose first item is taken as the path when
    /// it is a PathBuilder7; anything else throws ArgumentException. It then climbs owners to the
    /// nearest ResizableBox and checks that the path traces that box's outline. The first
    /// GroupElement2 passed on the way must start with the PathElement the walk began from, and
    /// groups above it are not checked. Reaching the top without finding a box throws.
    /// </summary>
    public static bool IsInsideClipContext(Container3 element)
    {
        PathBuilder7 path = element as PathBuilder7;
        Container3 container = null;
        if (path == null)
        {
            container = element as PathElement;
            if (container == null)
            {
                throw new System.ArgumentException(
                    StringTable5.Lookup(-844749011) + element + StringTable5.Lookup(-844748858));
            }

            if (container.GetItemCount() > 0 && container[0] is PathBuilder7 firstPath)
            {
                path = firstPath;
            }
        }

        // For a PathBuilder7 input the walk starts at the path's owner, and start is that owner
        // only if it is a PathElement.
        container = container ?? path.GetOwner() as Container3;
        PathElement start = container as PathElement;
        bool seenGroup = false;
        while (container != null)
        {
            // The owner is fetched before any test, so the starting container itself is never
            // taken as the box or as the first group.
            container = container.GetOwner() as Container3;
            if (container is ResizableBox)
            {
                break;
            }

            if (container is GroupElement2)
            {
                GroupElement2 group = container as GroupElement2;
                if (!seenGroup && group.GetStartElement() != start)
                {
                    throw new System.ArgumentException(
                        StringTable5.Lookup(-844749011) + element + StringTable5.Lookup(-844748814));
                }

                seenGroup = true;
            }
        }

        // A null container here means the loop ran out of owners instead of stopping at a
        // ResizableBox.
        if (container == null)
        {
            throw new System.ArgumentException(
                StringTable5.Lookup(-844749011) + element + StringTable5.Lookup(-844748887));
        }

        return MatchesBoxCorners(path, (ResizableBox)container);
    }

    /// <summary>
    /// Prefers the colour from the grandparent's style when the grandparent is a StyledNode, and
    /// that colour may be null; otherwise it uses the result's own colour, taking it as
    /// ImageElement6 or else casting to CurveNode.
    /// </summary>
    public static Color2 ResolvePaintColor(CommandResult result, ShapeKind kind)
    {
        if (result.GetParent() != null && result.GetParent().GetParent() is StyledNode)
        {
            return GetColorFromNode((StyledNode)result.GetParent().GetParent(), kind);
        }

        if (!(result is ImageElement6))
        {
            return ((CurveNode)result).GetColor();
        }

        return ((ImageElement6)result).GetColor();
    }

    /// <summary>
    /// Divides each byte by 255, so 51 becomes 0.2 and 255 becomes 1.0; only green, blue and alpha
    /// are passed to Element5, in that order.
    /// </summary>
    public static Element5 ToFloatColor(Color2 color)
    {
        float green = (float)color.GetGreenByte() / 255f;
        float blue = (float)color.GetBlueByte() / 255f;
        float alpha = (float)color.GetAlphaByte() / 255f;
        return new Element5(green, blue, alpha);
    }

    /// <summary>
    /// Returns null when the font file has zero bytes, and a missing file throws from IsEmptyFile.
    /// Otherwise it takes the name after the last directory separator, appends it directly to
    /// basePath.FullName, cuts at the last '.', and adds a fixed infix and the format's extension.
    /// Example: "/fonts/a.ttf" with a FullName of "/out/" becomes "/out/a" plus the infix and
    /// extension. The combined string must contain a '.', or Substring receives -1 and throws.
    /// </summary>
    public static string BuildOutputPath(string fontFileName, OutputFormat format, System.IO.FileInfo basePath)
    {
        Guard3.NotNull(fontFileName, StringTable5.Lookup(-844750755));
        Guard3.NotNull(basePath, StringTable5.Lookup(-844750737));
        Guard3.NotNull(format, StringTable5.Lookup(-844750731));
        if (IsEmptyFile(fontFileName))
        {
            return null;
        }

        string error = CheckOutputConflict(fontFileName, basePath);
        if (error != null)
        {
            throw new System.SystemException(StringTable5.Lookup(-844750842) + fontFileName + StringTable5.Lookup(-844750838) + error);
        }

        string extension;
        switch (format)
        {
            case OutputFormat.Pdf:
                extension = StringTable5.Lookup(-844750654);
                break;
            case OutputFormat.Dvi:
                extension = StringTable5.Lookup(-844750648);
                break;
            default:
                throw new System.ArgumentException(StringTable5.Lookup(-844750626));
        }

        // LastIndexOf returns -1 when no separator is present, and the +1 then keeps the whole
        // name.
        string fileName = fontFileName.Substring(fontFileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
        string directory = basePath.FullName;

        return (directory + fileName).Substring(0, (directory + fileName).LastIndexOf('.')) +
               StringTable5.Lookup(-844757322) + extension;
    }

    /// <summary>
    /// Defaults the format to Pdf.
    /// </summary>
    public static string BuildOutputPath(string fontFileName, System.IO.FileInfo basePath)
    {
        Guard3.NotNull(fontFileName, StringTable5.Lookup(-844750755));
        Guard3.NotNull(basePath, StringTable5.Lookup(-844750737));
        return BuildOutputPath(fontFileName, OutputFormat.Pdf, basePath);
    }

    /// <summary>
    /// Delegates entirely to ImageHasher.
    /// </summary>
    public static int ComputeBitmapKey(System.Drawing.Bitmap bitmap)
    {
        return ImageHasher.ComputeHash(bitmap);
    }

    /// <summary>
    /// Rewinds before hashing so the whole stream is hashed whatever its position, and again
    /// afterwards so the caller can reread it from the start, which means the stream must be
    /// seekable. Each hash byte is formatted with the same format string and appended in order.
    /// </summary>
    internal static string ComputeHashHex(Stream stream)
    {
        stream.Seek(0, System.IO.SeekOrigin.Begin);
        HashProvider hasher = new HashProvider();
        byte[] hash = hasher.ComputeHash(stream);
        stream.Seek(0, SeekOrigin.Begin);
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            stringBuilder.Append(hash[i].ToString(StringTable5.Lookup(-844750718)));
        }

        return stringBuilder.ToString();
    }
}
