/*
 * Static helpers that turn attribute text from XML elements into numbers, points, sizes,
 * rectangles, matrices, enums and booleans, and turn a path-data string into a list of ShapeGroup
 * items. The Get…Attribute methods read element.Attributes, throw ArgumentException when a
 * required value is absent or empty, and pass the text to the Parse… helpers, which all use the
 * invariant culture. ParsePathData tokenizes the path string and calls ParsePathCommand once per
 * command letter. It threads the open group, the current point and the last control point from one
 * call to the next through ref parameters, and appends finished groups to the caller's list. A few
 * stream, text and XML utilities sit alongside; no state is kept between calls.
 */
using System;
using System.IO;

/// <summary>
/// Defines the <see cref="SvgParser" />
/// </summary>
internal sealed class SvgParser
{
    /// <summary>
    /// The GetDefaultDirectory
    /// </summary>
    /// <returns>The <see cref="string"/></returns>
    public static string GetDefaultDirectory() => StringDecoder2.GetString(1581243733);
    /// <summary>
    /// The ResolvePath
    /// </summary>
    /// <param name="path">The <see cref="string"/></param>
    /// <returns>The <see cref="string"/></returns>
    internal static string ResolvePath(string path)
    {
        // Paths that start with '/' are returned unchanged; any other path gets a fixed prefix
        // from StringDecoder2 in front of it. An empty string throws IndexOutOfRangeException at
        // path[0].
        return path[0] == '/' ? path : StringDecoder2.GetString(1580711127) + path;
    }

    internal static void EnsureFileExists(string path)
    {
        // File.Exists returns false for directories and for a null path, so both of those also
        // raise the ArgumentException below.
        if (!File.Exists(path))
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581243867), path));
        }
    }

    internal static void LogMessage(string message)
    {

    }

    /// <summary>
    /// Hashes a sample of the stream instead of all of it: ten chunks taken at evenly spaced
    /// offsets are packed into one buffer, which SampleHasher digests. The stream must be seekable,
    /// and its Position is left after the last chunk read.
    /// </summary>
    internal static string ComputeSampledHash(Stream stream)
    {
        var length = stream.Length;
        // Streams over 50000 bytes sample 10% of their length and smaller ones sample 50%. For
        // example, a 100000-byte stream gives a 10000-byte buffer, and a 1000-byte stream gives a
        // 500-byte buffer.
        float ratio = length > 50000 ? 0.1f : 0.5f;
        var sampleCount = 10;
        // The cast truncates, and chunkSize is a second integer division, so up to nine trailing
        // buffer bytes are never filled and stay zero. For example, a 1005-byte stream gives
        // bufferSize 502 and chunkSize 50, which leaves 2 zero bytes at the end.
        var bufferSize = (int)(length * ratio);
        var chunkSize = bufferSize / sampleCount;
        var buffer = new byte[bufferSize];

        for (int sample = 0; sample < sampleCount; sample++)
        {
            // Sample k starts at k times one tenth of the length and lands at offset k*chunkSize
            // in the buffer. For a 100000-byte stream, sample 3 reads from position 30000 into
            // buffer[3000..3999].
            stream.Position = sample * (length / sampleCount);
            stream.Read(buffer, sample * chunkSize, chunkSize);
        }

        using (var hasher = new SampleHasher())
        {
            // BitConverter.ToString writes each byte as two uppercase hex digits separated by
            // dashes, for example "0A-1B-FF".
            return BitConverter.ToString(hasher.dbds(buffer));
        }
    }

    /// <summary>
    /// Copies the whole of source, always from its start, into destination in 4096-byte blocks, and
    /// then puts source back where it was, so the caller's read position is unaffected. Source must
    /// support seeking; destination is written at its own current position.
    /// </summary>
    internal static void CopyStreamPreservingPosition(Stream source, Stream destination)
    {
        long position = source.Position;

        source.Seek(0, SeekOrigin.Begin);
        var buffer = new byte[4096];
        for (int read = source.Read(buffer, 0, buffer.Length); read > 0; read = source.Read(buffer, 0, buffer.Length))
        {
            destination.Write(buffer, 0, read);
        }

        source.Seek(position, SeekOrigin.Begin);
    }

    /// <summary>
    /// Applies five fixed substring replacements one after another. Order matters, because each
    /// Replace sees the output of the previous one.
    /// </summary>
    internal static string NormalizeText(string text)
    {
        string result =
            text.Replace(
                StringDecoder2.GetString(1580669167), StringDecoder2.GetString(1580707030))
                .Replace(StringDecoder2.GetString(1580669155), StringDecoder2.GetString(1580706448))
                .Replace(StringDecoder2.GetString(1580669172), StringDecoder2.GetString(1580706472)).
                Replace(StringDecoder2.GetString(1580633887), StringDecoder2.GetString(1580700880))
                .Replace(StringDecoder2.GetString(1580633874), StringDecoder2.GetString(1580704890));
        return result;
    }

    internal static float PixelsToPoints(float pixels)
    {
        // The 0.75 factor is 72 points per inch over 96 pixels per inch, so 96 pixels become 72
        // points.
        const float pointsPerPixel = 0.75f;
        float points = pixels * pointsPerPixel;
        return points;
    }

    internal static System.Xml.XmlNode AppendXmlDeclaration(System.Xml.XmlDocument document)
    {
        // The version and encoding strings come from StringDecoder2, and standalone is left out by
        // passing null. The document should still be empty when this runs, because a declaration
        // must be its first node.
        System.Xml.XmlNode declaration = document.CreateXmlDeclaration(StringDecoder2.GetString(1580670058), StringDecoder2.GetString(1580291700), null);
        System.Xml.XmlNode appended = document.AppendChild(declaration);
        return appended;
    }

    internal static float ParseFloat(string text)
    {
        // NumberStyles.Any with the invariant culture accepts surrounding whitespace, a sign, '.'
        // as the decimal point, an exponent and ',' as a thousands separator. So "1,5" reads as
        // 15, which is why callers split on commas before parsing. Text that is not a number
        // throws FormatException.
        float value = float.Parse(text, System.Globalization.NumberStyles.Any,
            System.Globalization.CultureInfo.InvariantCulture);
        return value;
    }

    internal static float[] ParseFloatList(string text)
    {
        // Character 160 is the non-breaking space, so it separates values just as a normal space
        // does. Only single separators work: "1  2" yields an empty part, which ParseFloat
        // rejects, and "1,2" is read as 12.
        var separators = new[] { ' ', (char)160 };
        string[] parts = text.Trim(separators).Split(separators);
        var values = new float[parts.Length];
        for (int index = 0; index < parts.Length; index++)
        {
            values[index] = ParseFloat(parts[index]);
        }

        return values;
    }

    /// <summary>
    /// Points are separated by spaces or non-breaking spaces, and each point is written "x,y". For
    /// example, "0,0 10,5" gives two points. A part with no comma throws IndexOutOfRangeException
    /// at coordinates[1], and any third coordinate is ignored.
    /// </summary>
    internal static System.Drawing.PointF[] ParsePointList(string text)
    {
        var separators = new[] { ' ', (char)160 };
        string[] parts = text.Split(separators);
        var points = new System.Drawing.PointF[parts.Length];
        for (int index = 0; index < parts.Length; index++)
        {
            string[] coordinates = parts[index].Split(',');
            points[index] = new System.Drawing.PointF(float.Parse(coordinates[0],
                System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.InvariantCulture),
                float.Parse(coordinates[1],
                    System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.InvariantCulture));
        }

        return points;
    }

    /// <summary>
    /// Joins the formatted values with single spaces and drops the trailing one, so {1, 2.5}
    /// becomes "1 2.5" and an empty array gives an empty string.
    /// </summary>
    internal static string FormatFloats(float[] values)
    {
        var builder = new System.Text.StringBuilder();
        foreach (float value in values)
        {
            builder.Append(ValueConverter5.FormatDoubleNoNaN(value)).Append(' ');
        }

        string result = builder.ToString().TrimEnd(' ');
        return result;
    }

    internal static int ParseInt(string text)
    {
        var value = int.Parse(text, System.Globalization.NumberStyles.Any,
            System.Globalization.CultureInfo.InvariantCulture);
        return value;
    }

    internal static bool ParseIntFlag(string text)
    {
        // Only a parsed value of exactly 1 counts as true; 0, 2 and -1 are all false, and
        // non-numeric text throws.
        bool flag = int.Parse(text, System.Globalization.NumberStyles.Any,
            System.Globalization.CultureInfo.InvariantCulture) == 1;
        return flag;
    }

    internal static bool ParseBool(string text)
    {
        // Never throws. Null or empty text is false, and otherwise only leading and trailing
        // spaces are trimmed and the case is folded before comparing with one fixed string from
        // StringDecoder2; every other value is false.
        bool isTrue = !string.IsNullOrEmpty(text) && text.Trim(' ').ToLowerInvariant() == StringDecoder2.GetString(1580669102);
        if (isTrue)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Splits on commas only and reads exactly count values. Missing or non-numeric parts raise
    /// an ArgumentException naming the text. Positive infinity becomes 0.
    /// </summary>
    private static float[] ParseFloatComponents(string text, int count)
    {
        var values = new float[count];
        var index = 0;
        string[] parts = text.Split(',');
        try
        {
            // The post-increment makes index one-based inside the loop, hence index - 1 below.
            // Parts past count are ignored, so "1,2,3" with count 2 gives {1, 2}, while "1 2" is
            // one part that fails to parse.
            while (index++ < count)
            {
                float value = ParseFloat(parts[index - 1].Trim(' ', (char)160));
                values[index - 1] = value != float.PositiveInfinity ? value : 0;
            }
        }
        catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException)
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581243900), text));
        }

        return values;
    }

    /// <summary>
    /// Reads exactly six comma-separated matrix values and replaces infinite ones instead of
    /// keeping them. Too few parts or unparsable text becomes an ArgumentException naming the whole
    /// text.
    /// </summary>
    private static float[] ParseMatrixComponents(string text, ResourceRegistry4 registry)
    {
        var values = new float[6];
        var index = 0;
        string[] parts = text.Split(',');
        try
        {
            while (index++ < 6)
            {
                float value = ParseFloat(parts[index - 1].Trim(' ', (char)160));
                if (value == float.PositiveInfinity || value == float.NegativeInfinity)
                {
                    // The message reads the Key of registry.GetCurrentOtherStack(), so that call
                    // is made every time an infinite component appears.
                    LogMessage(DateTime.Now + StringDecoder2.GetString(1581243822) + text + StringDecoder2.GetString(1581243467) + registry.GetCurrentOtherStack().Key + StringDecoder2.GetString(1581242032));
                    // Infinite entries at positions 0 to 3 become 1, and those at positions 4 and
                    // 5 become 0. For example, an infinite third value becomes 1 and an infinite
                    // sixth value becomes 0. NaN is not replaced.
                    values[index - 1] = index - 1 > 3 ? 0 : 1;
                }
                else
                {
                    values[index - 1] = value;
                }
            }
        }
        catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException)
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581243900), text));
        }

        return values;
    }

    internal static IElementInfo ParseMatrix(string text, ResourceRegistry4 registry)
    {
        // Missing text gives null rather than an identity matrix, so callers must handle a null
        // result.
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }

        float[] values = ParseMatrixComponents(text, registry);
        // The six values go to the IElementInfo constructor in the order they were written in the
        // text.
        var matrix = new IElementInfo(values[0], values[1], values[2], values[3], values[4], values[5]);
        return matrix;
    }

    public static System.Drawing.PointF ParsePoint(string text)
    {
        // Expects "x,y", such as "3,4" giving (3, 4); ParseFloatComponents turns malformed text
        // into an ArgumentException.
        float[] values = ParseFloatComponents(text, 2);
        var point = new System.Drawing.PointF(values[0], values[1]);
        return point;
    }

    public static System.Drawing.SizeF ParseSize(string text)
    {
        // The text is "width,height" with the same two-value rules as ParsePoint.
        float[] values = ParseFloatComponents(text, 2);
        var size = new System.Drawing.SizeF(values[0], values[1]);
        return size;
    }

    public static System.Drawing.RectangleF ParseRectangle(string text)
    {
        // The four values are taken as x, y, width and height, so "0,0,100,50" gives a 100-by-50
        // rectangle at the origin.
        float[] values = ParseFloatComponents(text, 4);
        var rectangle = new System.Drawing.RectangleF(values[0], values[1], values[2], values[3]);
        return rectangle;
    }

    /// <summary>
    /// The SelectReferencedNode
    /// </summary>
    /// <param name="registry">The <see cref="ResourceRegistry4"/></param>
    /// <param name="element">The <see cref="System.Xml.XmlElement"/></param>
    /// <param name="name">The <see cref="string"/></param>
    /// <returns>The <see cref="System.Xml.XmlNode"/></returns>
    internal static System.Xml.XmlNode SelectReferencedNode(ResourceRegistry4 registry, System.Xml.XmlElement element, string name)
    {
        // The value may come either from the attribute or from child nodes matched by an XPath
        // query built from the element name and the attribute name. The query uses the namespace
        // context that the registry's current entry supplies.
        System.Xml.XmlAttribute attribute = element.Attributes[name];
        if (attribute != null && string.IsNullOrEmpty(attribute.Value))
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581227450), name, element.Name));
        }

        System.Xml.XmlNodeList nodes =
            element.SelectNodes(StringDecoder2.GetString(1581242125) + element.Name + StringDecoder2.GetString(1580704052) + name, registry.GetCurrentOtherStack().Value.GetResources().coyd());
        // && binds tighter than ||, so this throws when the attribute and a matching node are both
        // present, or when more than one node matches.
        if (attribute != null && nodes.Count > 0 || nodes.Count > 1)
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581243402), name, element.Name));
        }

        System.Xml.XmlNode node;
        if (attribute == null && nodes.Count == 1)
        {
            node = nodes[0];
        }
        else
        {
            // This line also runs when neither source exists, and then the result is null.
            node = attribute;
        }

        return node;
    }

    /// <summary>
    /// Returns a object as a float
    /// </summary>
    /// <param name="element">XmlElement containing the attribute</param>
    /// <param name="name">Attribute containing the value</param>
    /// <param name="defaultValue">Default value in the event the attribute doesn't exist or is empty.</param>
    /// <param name="required">if set to <c>true</c> [required].</param>
    /// <returns>The <see cref="float"/></returns>
    /// <exception cref="System.ArgumentException"></exception>
    internal static float GetFloatAttribute(System.Xml.XmlElement element, string name, float defaultValue, bool required)
    {
        // An absent attribute and an empty one are treated the same. A value that is present but
        // not a number throws FormatException from ParseFloat, not ArgumentException.
        string value = element.Attributes[name] == null ? null : element.Attributes[name].Value;

        if (required && string.IsNullOrEmpty(value))
        {
            throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1581227450), name, element.Name));
        }

        return !string.IsNullOrEmpty(value) ? ParseFloat(value) : defaultValue;
    }

    /// <summary>
    /// The GetFloatArrayAttribute
    /// </summary>
    /// <param name="element">The <see cref="System.Xml.XmlElement"/></param>
    /// <param name="name">The <see cref="string"/></param>
    /// <returns>The <see cref="float[]"/></returns>
    internal static float[] GetFloatArrayAttribute(System.Xml.XmlElement element, string name)
    {
        // An absent attribute gives null, but one that is present and empty reaches ParseFloat as
        // "" and throws FormatException.
        float[] values = element.Attributes[name] == null ? null : ParseFloatList(element.Attributes[name].Value);

        return values;
    }

    /// <summary>
    /// The GetStringAttribute
    /// </summary>
    /// <param name="element">The <see cref="System.Xml.XmlElement"/></param>
    /// <param name="name">The <see cref="string"/></param>
    /// <param name="required">The <see cref="bool"/></param>
    /// <returns>The <see cref="string"/></returns>
    internal static string GetStringAttribute(System.Xml.XmlElement element, string name, bool required)
    {
        string value = element.Attributes[name] == null ? null : element.Attributes[name].Value;

        if (required && string.IsNullOrEmpty(value))
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581227450), name, element.Name));
        }

        // Never returns null: an absent or empty attribute comes back as string.Empty when it is
        // not required.
        return !string.IsNullOrEmpty(value) ? value : string.Empty;
    }

    /// <summary>
    /// The GetInnerXmlAttribute
    /// </summary>
    /// <param name="element">The <see cref="System.Xml.XmlElement"/></param>
    /// <param name="name">The <see cref="string"/></param>
    /// <param name="required">The <see cref="bool"/></param>
    /// <returns>The <see cref="string"/></returns>
    internal static string GetInnerXmlAttribute(System.Xml.XmlElement element, string name, bool required)
    {
        // InnerXml returns the attribute text in its escaped XML form, so an ampersand comes back
        // as "&amp;", unlike Value in GetStringAttribute.
        string value = element.Attributes[name] == null ? null : element.Attributes[name].InnerXml;
        if (required && string.IsNullOrEmpty(value))
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581227450), name, element.Name));
        }

        return !string.IsNullOrEmpty(value) ? value : string.Empty;
    }

    /// <summary>
    /// The GetBoolAttribute
    /// </summary>
    /// <param name="element">The <see cref="System.Xml.XmlElement"/></param>
    /// <param name="name">The <see cref="string"/></param>
    /// <param name="required">The <see cref="bool"/></param>
    /// <returns>The <see cref="bool"/></returns>
    internal static bool GetBoolAttribute(System.Xml.XmlElement element, string name, bool required)
    {
        // An absent or empty attribute that is not required goes to ParseBool as null or "", which
        // gives false.
        string value = element.Attributes[name] == null ? null : GetStringAttribute(element, name, false);

        if (required && string.IsNullOrEmpty(value))
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581227450), name, element.Name));
        }

        bool result = ParseBool(value);
        return result;
    }

    /// <summary>
    /// The GetEnumAttribute
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="element">The <see cref="System.Xml.XmlElement"/></param>
    /// <param name="name">The <see cref="string"/></param>
    /// <param name="required">The <see cref="bool"/></param>
    /// <returns>The <see cref="T"/></returns>
    internal static T GetEnumAttribute<T>(System.Xml.XmlElement element, string name, bool required)
    {
        T result;
        // The ArgumentException that GetStringAttribute raises for a missing required attribute
        // happens before the try block, so it is not re-wrapped below.
        string value = GetStringAttribute(element, name, required);
        try
        {
            // Enum.Parse is case-sensitive and also accepts numeric strings. An absent or empty
            // attribute gives default(T), which is the enum's zero value.
            result = !string.IsNullOrEmpty(value) ? (T)Enum.Parse(typeof(T), value) : default;
        }
        catch (ArgumentException)
        {
            // Unknown names, or a T that is not an enum, are reported with the element name first
            // and the attribute name second, the opposite order from the other messages.
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581243454), element.Name, name));
        }

        return result;
    }

    internal static System.Drawing.PointF GetPointAttribute(System.Xml.XmlElement element, string name, bool required)
    {
        // Reading through GetStringAttribute turns an empty attribute into "", which the required
        // check then catches; the text then needs the "x,y" form.
        string value = element.Attributes[name] == null ? null : GetStringAttribute(element, name, false);
        if (required && string.IsNullOrEmpty(value))
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581227450), name, element.Name));
        }

        System.Drawing.PointF point = ParsePoint(value);
        return point;
    }

    internal static System.Drawing.SizeF GetSizeAttribute(System.Xml.XmlElement element, string name, bool required, string elementName)
    {
        string value = element.Attributes[name] == null ? null : GetStringAttribute(element, name, false);
        if (required && string.IsNullOrEmpty(value))
        {
            // The message names elementName rather than element.Name, so callers can report a
            // different element name than the one being read.
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581227450), name, elementName));
        }

        System.Drawing.SizeF size = ParseSize(value);
        return size;
    }

    internal static System.Drawing.RectangleF GetRectangleAttribute(System.Xml.XmlElement element, string name, bool required, string elementName)
    {
        string value = element.Attributes[name] == null ? null : GetStringAttribute(element, name, false);
        if (required && string.IsNullOrEmpty(value))
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581227450), name, elementName));
        }

        System.Drawing.RectangleF rectangle = ParseRectangle(value);
        return rectangle;
    }

    internal static FillRule4 ParsePathData(ResourceRegistry4 registry, System.Xml.XmlAttribute attribute, System.Collections.Generic.List<ShapeGroup> groups)
    {
        // Forwards the attribute's Value; the caller must pass a non-null attribute.
        FillRule4 fillRule = ParsePathData(registry, attribute.Value, groups);
        return fillRule;
    }

    internal static FillRule4 ParsePathData(ResourceRegistry4 registry, string data, System.Collections.Generic.List<ShapeGroup> groups)
    {
        // EvenOdd is the result unless an F or f command sets the rule.
        FillRule4 fillRule = FillRule4.EvenOdd;
        ShapeGroup group = null;
        System.Drawing.PointF controlPoint = System.Drawing.PointF.Empty;
        System.Drawing.PointF currentPoint = System.Drawing.PointF.Empty;
        char command = '\0';
        var values = new System.Collections.Generic.List<float>();
        var token = new System.Text.StringBuilder();
        // Single pass over the text. Numbers build up in token, values collects the numbers for
        // the pending command, and that command runs only when the next command letter arrives or
        // the text ends.
        for (int index = 0; index < data.Length; index++)
        {
            char character = data[index];
            switch (character)
            {
                // Tabs and newlines become spaces; other whitespace, such as carriage returns, is
                // caught by char.IsWhiteSpace below.
                case '\t':
                    character = ' ';
                    break;
                case '\n':
                    character = ' ';
                    break;
            }

            // E and e are kept inside numbers so that exponent forms such as "1e-3" parse; any
            // other letter ends the pending command.
            if (char.IsLetter(character) && character != 'E' && character != 'e')
            {
                if (command != 0)
                {
                    if (token.Length > 0)
                    {
                        float number = ParseFloat(token.ToString());
                        values.Add(number);
                        token = new System.Text.StringBuilder();
                    }

                    float[] arguments = values.ToArray();
                    if (command == 'f' || command == 'F')
                    {
                        // An F or f argument of 0 selects EvenOdd and any other value selects
                        // Winding; this command draws nothing.
                        fillRule = arguments[0].Equals(0) ? FillRule4.EvenOdd : FillRule4.Winding;
                    }
                    else
                    {
                        group = ParsePathCommand(registry, command, arguments, groups, group, ref currentPoint, ref controlPoint);
                    }

                    values.Clear();
                }

                command = character;
            }
            else if (character == ',' || char.IsWhiteSpace(character))
            {
                if (token.Length > 0)
                {
                    float number = ParseFloat(token.ToString());
                    values.Add(number);
                    token = new System.Text.StringBuilder();
                }
            }
            else
            {
                // Digits, signs and dots build up until a comma or whitespace. Numbers must be
                // separated, because "10-5" forms one token that ParseFloat rejects.
                token.Append(character);
            }
        }

        // The loop only runs a command when another letter follows it, so the last command is
        // flushed here with its remaining token.
        if (command != 0)
        {
            if (token.Length > 0)
            {
                float number = ParseFloat(token.ToString());
                values.Add(number);
            }

            float[] arguments = values.ToArray();
            group = ParsePathCommand(registry, command, arguments, groups, group, ref currentPoint, ref controlPoint);
        }

        // The open group is kept if it has items, or if it would be the only group. For example,
        // "M 10 10" on its own still yields one empty group.
        if (group != null && (group.ItemCount() > 0 || groups.Count == 0))
        {
            groups.Add(group);
        }

        return fillRule;
    }

    /// <summary>
    /// Runs one command letter with all of its arguments. It starts from the current point, adds
    /// items to the open group, and returns the group that stays open. Uppercase letters take
    /// absolute coordinates; lowercase letters take coordinates relative to the running point, and
    /// the items they create are marked with SetFlag(true). Letters with no case here change
    /// nothing.
    /// </summary>
    private static ShapeGroup ParsePathCommand(ResourceRegistry4 registry, char command, float[] values, System.Collections.Generic.List<ShapeGroup> groups, ShapeGroup group, ref
        System.Drawing.PointF currentPoint, ref System.Drawing.PointF controlPoint)
    {
        float x = currentPoint.X;
        float y = currentPoint.Y;
        var control = controlPoint;
        switch (command)
        {
            case 'A':
                // Each arc takes seven values: two size values, a rotation, two 0/1 flags mapped
                // to SetVisible and to the direction, and the end point. Only an exact 1 counts as
                // set; the control point is not changed.
                for (int index = 0; index < values.Length; index += 7)
                {
                    var arc = new RotatedStamp(registry);
                    x = values[index + 5];
                    y = values[index + 6];
                    arc.SetPosition(new System.Drawing.PointF(x, y));
                    arc.SetSize(new System.Drawing.SizeF(values[index], values[index + 1]));
                    arc.SetRotation(values[index + 2]);
                    arc.SetVisible(values[index + 3].Equals(1));
                    arc.SetDirection(values[index + 4].Equals(1) ? TextDirection.Clockwise : TextDirection.Counterclockwise);
                    group.AddItem(arc);
                }

                break;
            case 'a':
                for (int index = 0; index < values.Length; index += 7)
                {
                    var arc = new RotatedStamp(registry);
                    arc.SetFlag(true);
                    // The end points add up from one arc to the next. For example, from (0,0), two
                    // arcs ending at relative (10,0) land at (10,0) and then (20,0).
                    x += values[index + 5];
                    y += values[index + 6];
                    arc.SetPosition(new System.Drawing.PointF(x, y));
                    arc.SetSize(new System.Drawing.SizeF(values[index], values[index + 1]));
                    arc.SetRotation(values[index + 2]);
                    arc.SetVisible(values[index + 3].Equals(1));
                    arc.SetDirection(values[index + 4].Equals(1) ? TextDirection.Clockwise : TextDirection.Counterclockwise);
                    group.AddItem(arc);
                }

                break;
            case 'C':
                var curvePoints = new System.Collections.Generic.List<System.Drawing.PointF>();
                for (int index = 0; index < values.Length; index += 2)
                {
                    // Each segment uses six values: two control points and an end point. A
                    // trailing block with fewer than six values is skipped, so 8 values give one
                    // segment and the last 2 are ignored.
                    if ((index % 6 == 0) && (index + 6 > values.Length))
                    {
                        break;
                    }
                    x = values[index];
                    y = values[index + 1];
                    var point = new System.Drawing.PointF(x, y);
                    curvePoints.Add(point);

                    // Because index is even, this matches index 6k+2, the second control point of
                    // each segment, which S and s later reflect. For example, "C 1 2 3 4 5 6"
                    // leaves the control point at (3,4) and the current point at (5,6).
                    if ((index + 1) % 3 == 0)
                    {
                        control = point;
                    }
                }
                if (curvePoints.Count > 0)
                {
                    var curve = new ExpressionNode6(registry, curvePoints.ToArray(), true);
                    group.AddItem(curve);
                }
                break;
            case 'c':
                var relativeCurvePoints = new System.Collections.Generic.List<System.Drawing.PointF>();
                float curveBaseX = x;
                float curveBaseY = y;
                for (int index = 0; index < values.Length; index += 2)
                {
                    if ((index % 6 == 0) && (index + 6 > values.Length))
                    {
                        break;
                    }
                    // All three points of a segment are relative to that segment's start. For
                    // example, from (10,10), "c 1 1 2 2 3 3" gives (11,11), (12,12) and (13,13).
                    x = curveBaseX + values[index];
                    y = curveBaseY + values[index + 1];
                    var point = new System.Drawing.PointF(x, y);
                    relativeCurvePoints.Add(point);

                    if ((index + 1) % 3 == 0)
                    {
                        control = point;
                    }

                    // This matches index 6k+4, the end point, so the next segment is measured from
                    // where this one ended.
                    if ((index + 2) % 3 == 0)
                    {
                        curveBaseX = x;
                        curveBaseY = y;
                    }
                }
                if (relativeCurvePoints.Count > 0)
                {
                    var relativeCurve = new ExpressionNode6(registry, relativeCurvePoints.ToArray(), true);
                    group.AddItem(relativeCurve);
                    relativeCurve.SetFlag(true);
                }
                break;
            case 'H':
                var horizontalPoints = new System.Collections.Generic.List<System.Drawing.PointF>();
                var lastHorizontal = control;
                // Each value replaces x and keeps y, giving one polyline item. The last point
                // becomes the control point, and with no values the control point stays as it was.
                for (int index = 0; index < values.Length; index++)
                {
                    x = values[index];
                    lastHorizontal = new System.Drawing.PointF(x, y);
                    horizontalPoints.Add(lastHorizontal);
                }
                if (horizontalPoints.Count > 0)
                {
                    var horizontalLine = new ExpressionNode(registry, horizontalPoints.ToArray(), true);
                    group.AddItem(horizontalLine);
                }

                control = lastHorizontal;
                break;
            case 'h':
                var relativeHorizontalPoints = new System.Collections.Generic.List<System.Drawing.PointF>();
                var lastRelativeHorizontal = control;
                for (int index = 0; index < values.Length; index++)
                {
                    // The offsets add up, so from (5,0), "h 2 3" gives (7,0) and then (10,0).
                    x += values[index];
                    lastRelativeHorizontal = new System.Drawing.PointF(x, y);
                    relativeHorizontalPoints.Add(lastRelativeHorizontal);
                }
                if (relativeHorizontalPoints.Count > 0)
                {
                    var relativeHorizontalLine = new ExpressionNode(registry, relativeHorizontalPoints.ToArray(), true);
                    group.AddItem(relativeHorizontalLine);
                    relativeHorizontalLine.SetFlag(true);
                }

                control = lastRelativeHorizontal;
                break;
            case 'L':
                var linePoints = new System.Collections.Generic.List<System.Drawing.PointF>();
                var lastLinePoint = control;
                // Values are read in x,y pairs, and every pair adds a point to a single polyline
                // item.
                for (int index = 0; index < values.Length; index += 2)
                {
                    x = values[index];
                    y = values[index + 1];
                    lastLinePoint = new System.Drawing.PointF(x, y);
                    linePoints.Add(lastLinePoint);
                }
                if (linePoints.Count > 0)
                {
                    group.AddItem(new ExpressionNode(registry, linePoints.ToArray(), true));
                }

                control = lastLinePoint;
                break;
            case 'l':
                var relativeLinePoints = new System.Collections.Generic.List<System.Drawing.PointF>();
                var lastRelativeLinePoint = control;
                for (int index = 0; index < values.Length; index += 2)
                {
                    // Each pair is added to the running position, so from (1,1), "l 1 0 0 1" gives
                    // (2,1) and then (2,2).
                    x += values[index];
                    y += values[index + 1];
                    lastRelativeLinePoint = new System.Drawing.PointF(x, y);
                    relativeLinePoints.Add(lastRelativeLinePoint);
                }
                if (relativeLinePoints.Count > 0)
                {
                    var relativeLine = new ExpressionNode(registry, relativeLinePoints.ToArray(), true);
                    group.AddItem(relativeLine);
                    relativeLine.SetFlag(true);
                }

                control = lastRelativeLinePoint;
                break;
            case 'M':
                // The previous group is kept only if it has items; a group that is still empty is
                // dropped when a new move begins.
                if (group != null)
                {
                    if (group.ItemCount() > 0)
                    {
                        groups.Add(group);
                    }
                }

                group = new ShapeGroup(registry);
                // Only the last pair sets the anchor, and earlier pairs draw nothing. For example,
                // "M 0 0 10 10" anchors the group at (10,10).
                for (int index = 0; index < values.Length; index += 2)
                {
                    x = values[index];
                    y = values[index + 1];
                }

                group.SetAnchorPoint(new System.Drawing.PointF(x, y));
                control = group.GetAnchorPoint();
                break;
            case 'm':
                if (group != null && group.ItemCount() > 0)
                {
                    groups.Add(group);
                }

                group = new ShapeGroup(registry);
                // Relative moves also lock the new group. Their pairs add up, so from (5,5), "m 1
                // 1 2 2" anchors at (8,8).
                group.SetLocked(true);
                for (int index = 0; index < values.Length; index += 2)
                {
                    x += values[index];
                    y += values[index + 1];
                }

                group.SetAnchorPoint(new System.Drawing.PointF(x, y));
                control = group.GetAnchorPoint();
                break;
            case 'Q':
                var quadPoints = new System.Collections.Generic.List<System.Drawing.PointF>();
                for (int index = 0; index < values.Length; index += 2)
                {
                    // Each segment uses four values, a control point and an end point, and a
                    // trailing incomplete block is skipped.
                    if ((index % 4 == 0) && (index + 4 > values.Length))
                    {
                        break;
                    }
                    x = values[index];
                    y = values[index + 1];
                    var point = new System.Drawing.PointF(x, y);
                    quadPoints.Add(point);

                    // Index is a multiple of 4 only at each segment's control point, so that point
                    // is kept as the control point.
                    if ((index & 3) == 0)
                    {
                        control = point;
                    }
                }
                if (quadPoints.Count > 0)
                {
                    var quad = new LeafHandle(registry, quadPoints.ToArray(), true);
                    group.AddItem(quad);
                }
                break;
            case 'q':
                var relativeQuadPoints = new System.Collections.Generic.List<System.Drawing.PointF>();
                float quadBaseX = x;
                float quadBaseY = y;
                for (int index = 0; index < values.Length; index += 2)
                {
                    if ((index % 4 == 0) && (index + 4 > values.Length))
                    {
                        break;
                    }
                    x = quadBaseX + values[index];
                    y = quadBaseY + values[index + 1];
                    var point = new System.Drawing.PointF(x, y);
                    relativeQuadPoints.Add(point);

                    if ((index & 3) == 0)
                    {
                        control = point;
                    }

                    // Index 4k+2 is the end point, so the next segment is measured from it.
                    if (index % 4 == 2)
                    {
                        quadBaseX = x;
                        quadBaseY = y;
                    }
                }
                if (relativeQuadPoints.Count > 0)
                {
                    var relativeQuad = new LeafHandle(registry, relativeQuadPoints.ToArray(), true);
                    group.AddItem(relativeQuad);
                    relativeQuad.SetFlag(true);
                }
                break;
            case 'S':
                var smoothPoints = new System.Collections.Generic.List<System.Drawing.PointF>();
                for (int index = 0; index < values.Length; index += 4)
                {
                    // The first control point is the previous control point reflected through the
                    // current point. For example, with current (10,10) and control (8,6), it is
                    // (12,14).
                    var reflectedX = 2 * x - control.X;
                    var reflectedY = 2 * y - control.Y;
                    x = values[index + 2];
                    y = values[index + 3];
                    control = new System.Drawing.PointF(values[index], values[index + 1]);
                    smoothPoints.Add(new System.Drawing.PointF(reflectedX, reflectedY));
                    // Each group of four values adds three points, in the same layout as C: the
                    // reflected control point, the given control point and the end point.
                    smoothPoints.Add(control);
                    smoothPoints.Add(new System.Drawing.PointF(x, y));
                }
                if (smoothPoints.Count > 0)
                {
                    group.AddItem(new ExpressionNode6(registry, smoothPoints.ToArray(), true));
                }
                break;
            case 's':
                var relativeSmoothPoints = new System.Collections.Generic.List<System.Drawing.PointF>();
                for (int index = 0; index < values.Length; index += 4)
                {
                    // The start is saved before x and y move, because the given control point is
                    // relative to the segment start, not to the end.
                    float startX = x;
                    var startY = y;
                    var reflectedX = 2 * x - control.X;
                    var reflectedY = 2 * y - control.Y;
                    x += values[index + 2];
                    y += values[index + 3];
                    control = new System.Drawing.PointF(startX + values[index], startY + values[index + 1]);
                    relativeSmoothPoints.Add(new System.Drawing.PointF(reflectedX, reflectedY));
                    relativeSmoothPoints.Add(control);
                    relativeSmoothPoints.Add(new System.Drawing.PointF(x, y));
                }
                if (relativeSmoothPoints.Count > 0)
                {
                    var relativeSmooth = new ExpressionNode6(registry, relativeSmoothPoints.ToArray(), true);
                    group.AddItem(relativeSmooth);
                    relativeSmooth.SetFlag(true);
                }
                break;
            case 'V':
                var verticalPoints = new System.Collections.Generic.List<System.Drawing.PointF>();
                var lastVertical = control;
                for (int index = 0; index < values.Length; index++)
                {
                    // Each value replaces y and keeps x, which mirrors the H case.
                    y = values[index];
                    lastVertical = new System.Drawing.PointF(x, y);
                    verticalPoints.Add(lastVertical);
                }
                if (verticalPoints.Count > 0)
                {
                    group.AddItem(new ExpressionNode(registry, verticalPoints.ToArray(), true));
                }

                control = lastVertical;
                break;
            case 'v':
                var relativeVerticalPoints = new System.Collections.Generic.List<System.Drawing.PointF>();
                var lastRelativeVertical = control;
                for (int index = 0; index < values.Length; index++)
                {
                    // The offsets add up along y, so from (0,5), "v 1 1" gives (0,6) and then
                    // (0,7).
                    y += values[index];
                    lastRelativeVertical = new System.Drawing.PointF(x, y);
                    relativeVerticalPoints.Add(lastRelativeVertical);
                }
                if (relativeVerticalPoints.Count > 0)
                {
                    var relativeVertical = new ExpressionNode(registry, relativeVerticalPoints.ToArray(), true);
                    group.AddItem(relativeVertical);
                    relativeVertical.SetFlag(true);
                }

                control = lastRelativeVertical;
                break;
            case 'Z':
            case 'z':
                // Closing adds the group even when it has no items. It then opens a new, unlocked
                // group anchored at the unchanged current point and leaves the control point
                // alone.
                group.SetCollapsed(true);
                groups.Add(group);
                group = new ShapeGroup(registry);
                group.SetAnchorPoint(new System.Drawing.PointF(x, y));
                break;
        }

        // These write-backs carry the state into the next call, so relative commands and the
        // reflections in S and s depend on the commands running in their textual order.
        controlPoint = control;
        currentPoint = new System.Drawing.PointF(x, y);
        return group;
    }
}
