/*
 * Pairs a BindingResult2 with an optional ExpressionBase owner and an AncestorFinder scope, and
 * derives a source range, related elements and a display string from them. Equality and hashing
 * use only Source and Owner, so Scope never affects them.
 */
using System;

internal sealed class Frame2 : IEquatable<Frame2>
{
	public Frame2(BindingResult2 source, ExpressionBase owner, AncestorFinder scope)
	{
		this.Source = source;
		this.Owner = owner;
		this.Scope = scope;
	}

	internal SourceRange ResolveId()
	{
		// The owner's range wins when it is not the default value. Otherwise the range of
		// Source.esxq.ezjo is used, and if that is absent, the default range.
		SourceRange result;
		if ((this.Owner != null) && this.Owner.gsjn.gpjz != default(SourceRange))
		{
			result = this.Owner.gsjn.gpjz;
		}
		else if ((Source.esxq != null) && ((ElementBase)Source.esxq.ezjo != null))
		{
			result = ((ElementBase)this.Source.esxq.ezjo).gpjz;
		}
		else
		{
			result = default(SourceRange);
		}

		return result;
	}

	internal ReadOnlyArray<ElementBase> GetRelated()
	{
		ReadOnlyArray<ElementBase> result;
		if (Source.esxq == null)
		{
			result = null;
		}
		else
		{
			result = this.Source.esxq.ezjo.__ndd72d21023139de34186f392();
		}

		return result;
	}

	public override string ToString()
	{
		string text = Checks.gapq(Source.dpxl((ScriptValue2)BindFlags.eloa));
		// A blank or whitespace-only text is replaced from Owner when one exists. A result that is
		// still null falls back to a string from StringDecoder2 below.
		if (string.IsNullOrWhiteSpace(text) && (Owner != null))
		{
			text = ExpressionBase.gsjr(Owner.gsjn);
		}

		return text ?? StringDecoder2.GetString(1579512474);
	}

	public bool Equals(Frame2 other)
	{
		Frame2 frame = this;
		return frame.Source.Equals((ArrayObject)other.Source) && object.Equals(this.Owner, other.Owner);
	}

	public override bool Equals(object obj)
	{
		Frame2 other = obj as Frame2;
		return other != null && Equals(other);
	}

	public override int GetHashCode()
	{
		// Multiplies Source's hash by 397 and XORs it with Owner's hash, treating a null Owner as
		// 0, consistent with the fields Equals compares.
		return this.Source.GetHashCode() * 397 ^ (this.Owner != null ? this.Owner.GetHashCode() : 0);
	}

	public readonly BindingResult2 Source;

	public readonly ExpressionBase Owner;

	public readonly AncestorFinder Scope;
}
