/*
 * Builds a multipart body from a list of child parts. The constructor validates the boundary and
 * writes a Content-Type header containing the content type and the boundary parameter. WriteBody
 * emits an opening boundary line, then each part's header lines and raw bytes in the order they
 * were added, then a closing boundary line. Disposing the collection disposes and removes every
 * child.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;

[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.Limited)]
class PartCollection : Part, IEnumerable<Part>
{
    
    private readonly List<Part> parts;
    private readonly string boundaryValue;

    public PartCollection(string contentType, string boundaryNoQuotes)
    {

        if (String.IsNullOrEmpty(contentType))
            throw new ArgumentException(StringTable5.Lookup(-844771147), contentType);

        ValidateBoundary(boundaryNoQuotes);

        // The unwrapped boundary is kept for the delimiters in the body. Only the header parameter
        // gets the wrapped form built below.
        this.boundaryValue = boundaryNoQuotes;

        string boundary = boundaryNoQuotes;
        // The boundary is wrapped in the same table string on both sides unless it already starts
        // with that string.
        if (!boundary.StartsWith(StringTable5.Lookup(-844745277), StringComparison.Ordinal))
            boundary = StringTable5.Lookup(-844745277) + boundary + StringTable5.Lookup(-844745277);

        elgb()[System.Net.HttpRequestHeader.ContentType] = StringTable5.Lookup(-845109463) + contentType;
        elgb()[System.Net.HttpRequestHeader.ContentType] += StringTable5.Lookup(-844749501) + new ParameterEntry(StringTable5.Lookup(-845109448), boundary).ToString();

        parts = new List<Part>();
    }
    
    /// <summary>
    /// A valid boundary is non-empty, at most 70 characters long, does not end with one fixed
    /// string, and contains only ASCII letters, digits or characters from an allowed set. For
    /// example, a 71-character value throws ArgumentOutOfRangeException.
    /// </summary>
    private static void ValidateBoundary(string boundary)
    {
        if (String.IsNullOrEmpty(boundary))
            throw new ArgumentException(StringTable5.Lookup(-844771147), StringTable5.Lookup(-845109303));
        if (boundary.Length > 70)
            throw new ArgumentOutOfRangeException(StringTable5.Lookup(-845109282), boundary, StringTable5.Lookup(-845109277));

        if (boundary.EndsWith(StringTable5.Lookup(-844756260), StringComparison.Ordinal))
            throw new ArgumentException(String.Format(StringTable5.Lookup(-845109375), boundary), StringTable5.Lookup(-845109340));

        string chars = boundary;
        for (int i = 0; i < chars.Length; i++)
        {
            char c = chars[i];
            if (!('0' <= c && c <= '9') && !('a' <= c && c <= 'z') && !('A' <= c && c <= 'Z') &&
                StringTable5.Lookup(-845109335).IndexOf(c) < 0)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, StringTable5.Lookup(-845111227), boundary), StringTable5.Lookup(-845111207));
            }
        }
    }
    
    private static string CreateBoundary()
    {
        return System.Guid.NewGuid().ToString();
    }

 

    public virtual void AddPart(Part baseContent)
    {
        // A null part is rejected. Duplicates are accepted and written once per occurrence.
        if (baseContent == null)
        {
            throw new System.ArgumentNullException(StringTable5.Lookup(-845111186));
        }

        parts.Add(baseContent);
    }
    
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Each child is disposed before the list is cleared, so a write after disposal emits
            // only the opening and closing lines.
            foreach (Part content in parts)
                content.Dispose();

            parts.Clear();
        }
        base.Dispose(disposing);
    }

    public IEnumerator<Part> GetEnumerator()
    {
        return (IEnumerator<Part>)parts.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return (System.Collections.IEnumerator)parts.GetEnumerator();
    }


    protected override void WriteBody(System.IO.Stream stream)
    {
        WriteString(stream, StringTable5.Lookup(-844955915) + boundaryValue + StringTable5.Lookup(-844702103));

        // Each part borrows a pooled StringBuilder from funb and returns it through func once the
        // part's bytes have been written.
        for (int i = 0; i < parts.Count; ++i)
        {
            StringBuilder sb = StringBuilderPool.funb();

            var content = parts[i];

            WriteString(stream, BuildPartHeader(sb, i, content));

            // The part's bytes from elgf are copied as they are, with no encoding step.
            var data = content.elgf();
            stream.Write(data, 0, data.Length);
            StringBuilderPool.func(sb);
        }

        WriteString(stream, StringTable5.Lookup(-845111181) + boundaryValue + StringTable5.Lookup(-845111176));
    }

    private string BuildPartHeader(System.Text.StringBuilder sb, int i, Part content)
    {
        // The first part needs no leading delimiter because the opening line written before the
        // loop serves as one. Every later part is preceded by a delimiter line.
        if (i > 0)
        {
            sb.Append(StringTable5.Lookup(-845111181));
            sb.Append(boundaryValue);
            sb.Append(StringTable5.Lookup(-844702103));
        }

        foreach (string key in content.elgb())
        {
            sb.Append(key);
            sb.Append(StringTable5.Lookup(-845016053));
            sb.Append(content.elgb()[key]);
            sb.Append(StringTable5.Lookup(-844702103));
        }

        // An extra line terminator after the last header line separates the headers from the
        // part's bytes.
        sb.Append(StringTable5.Lookup(-844702103));

        return sb.ToString();
    }

    private static void WriteString(System.IO.Stream stream, string value)
    {
        // Text is turned into bytes with the elfx encoding before it is written.
        byte[] data = elfx.GetBytes(value);
        stream.Write(data, 0, data.Length);
    }
}
