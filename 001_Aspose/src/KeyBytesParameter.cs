/*
 * Holds a private copy of key bytes whose length must equal the source area's start offset, and
 * returns a fresh clone on each read, so changes to a returned array never reach the stored one.
 */
using System;

internal sealed class KeyBytesParameter
	: ContentBlock
{
	private readonly byte[] bufOctets;

	[Obsolete("Use 'FromEncoding' instead")]
	public KeyBytesParameter(
		TableArea	source,
		byte[]		contents)
		: base(true, source)
	{
		if (source == null)
			throw new ArgumentNullException("source");
		if (contents == null)
			throw new ArgumentNullException("contents");
		if (contents.Length != source.GetStartOffset())
			throw new ArgumentException("length doesn't match source's", "source");

		this.bufOctets = (byte[])contents.Clone();
	}

	/// <summary>
	/// Wraps the obsolete constructor, so the same null and length checks apply.
	/// </summary>
	public static KeyBytesParameter Create(
		TableArea	source,
		byte[]		contents)
	{
		return new KeyBytesParameter(source, contents);
	}

	public override byte[] ToBytes()
	{
		return (byte[])bufOctets.Clone();
	}

	public byte[] CopyKeyBytes()
	{
		return ToBytes();
	}

	private void SetKeyBytes(byte[] x) { throw new NotSupportedException(); }
}
