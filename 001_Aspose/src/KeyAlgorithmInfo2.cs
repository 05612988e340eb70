/*
 * Pairs a required ElementItem with an optional AlgorithmParameters2 and encodes them, after the
 * Asn1Integer.axfo value, as a CompositeComponent. The static factories accept an existing
 * instance, any object that Asn1Collection.FromObject can read, or a tagged object read with
 * FromStream or FromStreamOptional.
 */
using System;

internal sealed partial class KeyAlgorithmInfo2
	: WritableContent
{
	private readonly ElementItem encryptedContentInfo;
	private readonly AlgorithmParameters2 unprotectedAttrs;
	public KeyAlgorithmInfo2(
		ElementItem encryptedContentInfo,
		AlgorithmParameters2 unprotectedAttrs)
	{
		// Only the first value is required; a null parameters value is allowed and is simply left
		// out when encoding.
		this.encryptedContentInfo = encryptedContentInfo
			?? throw new ArgumentNullException(StringTable.xjd(-301965647));
		this.unprotectedAttrs = unprotectedAttrs;
	}

	/// <summary>
	/// Returns an instance from the given object.
	/// </summary>
	public static KeyAlgorithmInfo2 FromObject(
		object obj)
	{
		// A null input gives null rather than an exception.
		if (obj == null)
			return null;

		if (obj is KeyAlgorithmInfo2 existing)
			return existing;

		return new KeyAlgorithmInfo2(Asn1Collection.FromObject(obj));
	}

	/// <summary>
	/// Returns an instance from a tagged object.
	/// </summary>
	public static KeyAlgorithmInfo2 FromTaggedKey(
		CellRangeExpression obj,
		bool explicitly)
	{
		return new KeyAlgorithmInfo2(
			Asn1Collection.FromStream(obj, explicitly));
	}

	/// <summary>
	/// Returns an instance from a tagged object.
	/// </summary>
	public static KeyAlgorithmInfo2 FromTaggedParameters(
		CellRangeExpression obj,
		bool implicitly)
	{
		return new KeyAlgorithmInfo2(
			Asn1Collection.FromStreamOptional(obj, implicitly));
	}

	public ElementItem GetKeyData()
	{
		return encryptedContentInfo;
	}

	public AlgorithmParameters2 GetParameters()
	{
		return unprotectedAttrs;
	}

	public override BinaryObject Open()
	{
		// The sequence has three elements when parameters are present and two otherwise, and it
		// always starts with Asn1Integer.axfo.
		WritableContent[] v = { Asn1Integer.axfo, encryptedContentInfo, unprotectedAttrs };

		if (unprotectedAttrs != null)
		{
			return new CompositeComponent(v);
		}
		return new CompositeComponent((WritableContent)Asn1Integer.axfo, (WritableContent)encryptedContentInfo);
	}
}
