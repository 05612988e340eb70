/*
 * Wraps an OriginKind in one of four shared instances and maps the kind to a decoded label. Kinds
 * 1 and 2 share the same label, and any value outside 0 to 3 throws NotSupportedException.
 */
using System;

internal sealed class SeparatorKind
{
	private SeparatorKind(OriginKind kind)
	{
		this.SetKind(kind);
	}

	public OriginKind GetKind()
	{
		return this.kind;
	}

	/// <summary>
	/// Public, so changing the kind of a shared static instance changes its label for every holder.
	/// </summary>
	public void SetKind(OriginKind value)
	{
		this.kind = value;
	}

	public string GetLabel()
	{
		switch (this.GetKind())
		{
		case (OriginKind)0:
			return SeparatorKind.GetDefaultLabel();
		case (OriginKind)1:
			return StringDecoder2.GetString(1580589536);
		case (OriginKind)2:
			return StringDecoder2.GetString(1580589536);
		case (OriginKind)3:
			return StringDecoder2.GetString(1580589457);
		default:
			throw new NotSupportedException(StringDecoder2.GetString(1580589125));
		}
	}

	private static string GetDefaultLabel()
	{
		return StringDecoder2.GetString(1580589162);
	}

	public static SeparatorKind KindZero = new SeparatorKind((OriginKind)0);

	public static SeparatorKind KindOne = new SeparatorKind((OriginKind)1);

	public static SeparatorKind KindTwo = new SeparatorKind((OriginKind)2);

	public static SeparatorKind KindThree = new SeparatorKind((OriginKind)3);

	private OriginKind kind;
}
