/*
 * Collects the parts of an ASN.1 structure through setters and assembles them in one of two ways.
 * Build writes a nine-slot DER sequence and refuses to run when a source is set, while BuildLinked
 * needs the source and returns a TaggedSequence2 that carries it. Both need owner, target and
 * style, either a range or both start and end, and a default style unless the extension was
 * flagged. Both also reject a target whose bsdv() is true.
 */
using System;
using Aspose.Cells.Charts;

internal sealed class RecordBuilder2
{
	internal Asn1Integer owner;

	internal FunctionWrapper source;

	/// <summary>
	/// Shared element under tag number 0, built once from Asn1Integer.axfn and written first by
	/// Build.
	/// </summary>
	private static readonly TaggedObject versionTag = new TaggedObject(0, (WritableContent)Asn1Integer.axfn);

	internal ConfigDefaults target;

	internal CipherPair range;

	internal Asn1Time start;

	internal Asn1Time end;

	internal ConfigDefaults defaultStyle;

	internal ValueWrapper style;

	internal OrderedKeyMap extension;

	private bool extensionFlagged;

	private ByteBuffer4 header;

	private ByteBuffer4 footer;

	public void SetOwner(Asn1Integer value)
	{
		owner = value;
	}

	public void SetSource(FunctionWrapper value)
	{
		source = value;
	}

	public void SetTarget(ConfigDefaults value)
	{
		target = value;
	}

	/// <summary>
	/// Range and the start/end pair exclude each other: a range clears both times, and setting
	/// either time clears the range, so the last kind of call wins.
	/// </summary>
	public void SetRange(CipherPair value)
	{
		range = value;
		start = null;
		end = null;
	}

	public void SetStart(Asn1Time value)
	{
		range = null;
		start = value;
	}

	public void SetStart(Asn1UtcTime value)
	{
		SetStart(new Asn1Time(value));
	}

	public void SetEnd(Asn1Time value)
	{
		range = null;
		end = value;
	}

	public void SetEnd(Asn1UtcTime value)
	{
		SetEnd(new Asn1Time(value));
	}

	public void SetDefaultStyle(ConfigDefaults value)
	{
		defaultStyle = value;
	}

	public void SetHeader(ByteBuffer4 value)
	{
		header = value;
	}

	public void SetFooter(ByteBuffer4 value)
	{
		footer = value;
	}

	public void SetStyle(ValueWrapper value)
	{
		style = value;
	}

	/// <summary>
	/// The flag is only ever set here, never cleared, and lets both builders accept a missing
	/// default style.
	/// </summary>
	public void SetExtension(OrderedKeyMap value)
	{
		extension = value;
		if (value != null)
		{
			CertificateRecord record = value.xxp(OrderedKeyMap.ConstantKey05);
			if (record != null && record.arlf())
			{
				extensionFlagged = true;
			}
		}
	}

	public Asn1Collection Build()
	{
		if (source != null)
		{
			throw new InvalidOperationException(StringTable.xjd(-301740582));
		}
		if (owner == null || target == null || (range == null && (start == null || end == null)) || (defaultStyle == null && !extensionFlagged) || style == null)
		{
			throw new InvalidOperationException(StringTable.xjd(-301740763));
		}
		if (target.bsdv())
		{
			throw new InvalidOperationException(StringTable.xjd(-301740267));
		}
		Asn1Vector vector = new Asn1Vector(9);
		vector.aguv((WritableContent)versionTag);
		vector.aguv((WritableContent)owner);
		vector.aguv((WritableContent)target);
		// Without a range, start and end are paired into a new CipherPair; the check above has
		// already made sure both are present.
		vector.aguv((WritableContent)(range ?? new CipherPair(start, end)));
		// A missing default style, accepted only when the extension was flagged, is replaced by
		// one built from DerSequence.btpo.
		vector.aguv((WritableContent)(defaultStyle ?? ConfigDefaults.bsds((object)DerSequence.btpo)));
		vector.aguv((WritableContent)style);
		// Header and footer follow under tags 1 and 2 with the flag false, and the extension under
		// tag 3 with the flag true.
		vector.aguv(false, 1, (WritableContent)header);
		vector.aguv(false, 2, (WritableContent)footer);
		vector.aguv(true, 3, (WritableContent)extension);
		return new DerSequence(vector);
	}

	public TaggedSequence2 BuildLinked()
	{
		if (owner == null || source == null || target == null || (range == null && (start == null || end == null)) || (defaultStyle == null && !extensionFlagged) || style == null)
		{
			throw new InvalidOperationException(StringTable.xjd(-301740763));
		}
		if (target.bsdv())
		{
			throw new InvalidOperationException(StringTable.xjd(-301740267));
		}
		// Same checks as Build plus a required source, passed to the constructor in slot order.
		return new TaggedSequence2(Asn1Integer.axfn, owner, source, target, range ?? new CipherPair(start, end), defaultStyle ?? ConfigDefaults.bsds((object)DerSequence.btpo), style, header, footer, extension);
	}
}
