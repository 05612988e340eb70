/*
 * Builds a multipart HTTP body from a subtype, a boundary and an ordered list of parts. The
 * constructor checks both arguments and sets the Content-Type header to the subtype plus a
 * boundary parameter. AddPart appends parts, and enumeration yields them in the order they were
 * added. WriteTo emits an opening delimiter, then each part's headers and raw bytes, with a
 * separator between parts, then a closing delimiter. Disposing the container also disposes every
 * part it holds.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Class)]
internal class MimeMultipartContent : HttpContent2, System.Collections.Generic.IEnumerable<HttpContent2>, System.Collections.IEnumerable
{
    private readonly System.Collections.Generic.List<HttpContent2> parts;
    private readonly string boundary;

	public MimeMultipartContent(string subtype, string boundary)
	{
		if (string.IsNullOrEmpty( subtype)) {
			throw new System.ArgumentException(StringDecoder2.GetString( 1580498822), nameof(subtype));
		}
		ValidateBoundary(boundary);
		this.boundary = boundary;
		// Only the header copy is wrapped in the delimiter string; the stored boundary field stays
		// as given, and WriteTo writes that form.
		string quotedBoundary = boundary;
		if (!quotedBoundary.StartsWith(StringDecoder2.GetString( 1580700880), System.StringComparison.Ordinal))
		{
			quotedBoundary = StringDecoder2.GetString( 1580700880) + quotedBoundary + StringDecoder2.GetString( 1580700880);
		}
		// The first assignment replaces any existing Content-Type value; the next line then
		// appends a separator and the boundary parameter to it.
		GetHeaders()[System.Net.HttpRequestHeader.ContentType] = StringDecoder2.GetString( 1580273118) + subtype;
		GetHeaders()[System.Net.HttpRequestHeader.ContentType] = GetHeaders()[System.Net.HttpRequestHeader.ContentType] + StringDecoder2.GetString( 1580697006) + new NamedValueEntry(StringDecoder2.GetString( 1580273129), quotedBoundary)?.ToString();
		parts = new System.Collections.Generic.List<HttpContent2>();
	}

	private static void ValidateBoundary(string boundary)
	{
		if (string.IsNullOrEmpty(boundary))
		{
			throw new System.ArgumentException(StringDecoder2.GetString( 1580498822), StringDecoder2.GetString( 1580273150));
		}
		// A boundary of 71 characters or more raises ArgumentOutOfRangeException; one of exactly
		// 70 characters passes.
		if (boundary.Length > 70)
		{
			throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString( 1580273139), (object)boundary, StringDecoder2.GetString( 1580273028));
		}
		if (boundary.EndsWith(StringDecoder2.GetString( 1580706615), System.StringComparison.Ordinal))
		{
			throw new System.ArgumentException(string.Format(StringDecoder2.GetString( 1580273062), (object)boundary), StringDecoder2.GetString( 1580272709));
		}
		// Each character must be an ASCII digit or letter or appear in an extra allowed set. For
		// example, 'é' falls outside all three ranges, so it is accepted only if that set contains
		// it.
		foreach (char c in boundary)
		{
			if ('0' > c || c > '9')
			{
				if ('a' > c || c > 'z')
				{
					if ('A' > c || c > 'Z')
					{
						if (StringDecoder2.GetString( 1580272734).IndexOf(c) < 0)
						{
							throw new System.ArgumentException(string.Format((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture, StringDecoder2.GetString( 1580272746), (object)boundary), StringDecoder2.GetString( 1580272654));
						}
					}
				}
			}
		}
	}

	private static string CreateBoundary()
	{
		return System.Guid.NewGuid().ToString();
	}

	public virtual void AddPart(HttpContent2 content)
	{
		// Null parts are refused; the same part may be added more than once, and the order of
		// addition is the output order.
		if (content == null)
		{
			throw new System.ArgumentNullException(StringDecoder2.GetString( 1580272643));
		}
		parts.Add(content);
	}

	protected override void Dispose(bool disposing)
	{
		// Parts added through AddPart belong to this container. They are disposed here and the
		// list is cleared before the base class disposes.
		if (disposing)
		{
			foreach (HttpContent2 part in parts)
			{
				part.Dispose();
			}
			parts.Clear();
		}
		base.Dispose(disposing);
	}

	public System.Collections.Generic.IEnumerator<HttpContent2> GetEnumerator()
	{
		return (System.Collections.Generic.IEnumerator<HttpContent2>)parts.GetEnumerator();
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return (System.Collections.IEnumerator)parts.GetEnumerator();
	}

	protected override void WriteTo(System.IO.Stream stream)
	{
		// The opening delimiter is written once. BuildPartHeaders adds no separator for index 0,
		// so each later part gets exactly one. Three parts give: opening, part 0, separator, part
		// 1, separator, part 2, closing.
		WriteString(stream, StringDecoder2.GetString( 1580423844) + boundary + StringDecoder2.GetString( 1580694430));
		int i = 0;
		while (i < parts.Count)
		{
			System.Text.StringBuilder stringBuilder = StringBuilderPool.Rent();
			HttpContent2 part = parts[i];
			WriteString(stream, BuildPartHeaders(stringBuilder, i, part));
			// The part body follows its headers directly; no line break is added after it here.
			byte[] array = part.GetContentBytes();
			stream.Write(array, 0, array.Length);
			StringBuilderPool.Return(stringBuilder);
			i++;
		}
		WriteString(stream, StringDecoder2.GetString( 1580272660) + boundary + StringDecoder2.GetString( 1580272681));
	}

	private string BuildPartHeaders(System.Text.StringBuilder builder, int index, HttpContent2 part)
	{
		if (index != 0)
		{
			builder.Append(StringDecoder2.GetString( 1580272660));
			builder.Append(boundary);
			builder.Append(StringDecoder2.GetString( 1580694430));
		}
		// Each header name is enumerated and its value looked up again by name. A final line break
		// after the loop marks the end of the headers.
		foreach (string text in part.GetHeaders())
		{
			builder.Append(text);
			builder.Append(StringDecoder2.GetString( 1580445852));
			builder.Append(part.GetHeaders()[text]);
			builder.Append(StringDecoder2.GetString( 1580694430));
		}
		builder.Append(StringDecoder2.GetString( 1580694430));
		return builder.ToString();
	}

	private static void WriteString(System.IO.Stream stream, string text)
	{
		// Delimiter and header text use HttpContent2.DefaultEncoding, while part bodies are
		// written as their own bytes, unchanged.
		byte[] bytes = HttpContent2.DefaultEncoding.GetBytes(text);
		stream.Write(bytes, 0, bytes.Length);
	}
}
