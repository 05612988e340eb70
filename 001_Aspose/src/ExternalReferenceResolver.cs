/*
 * Resolves an id in three lookups: first the message registered under it, then a font read by that
 * message's Code, then a RichTextCell read by the font's Code. It returns null as soon as any
 * stage finds nothing. The two read stages call RichTextCell with Owner.airg and Table and cache
 * their hits in Hashtables created on first use. Null results are not cached, so they are read
 * again on the next call.
 */
using System.Collections;

internal sealed class ExternalReferenceResolver
{
	internal Hashtable ResolvedByIndex;

	internal Hashtable ResolvedFirst;

	internal Hashtable ResolvedSecond;
	[FieldFlagAttribute]
	internal ProtoRecord Table;
	[FieldFlagAttribute]
	internal SheetTableBuilder Owner;

	internal ExternalReferenceResolver(SheetTableBuilder workbook)
	{
		Owner = workbook;
	}

	internal void Register(int i, PayloadMessage4 message)
	{
		if (ResolvedByIndex == null)
		{
			ResolvedByIndex = new Hashtable();
		}
		// Hashtable.Add throws ArgumentException if the index is already registered.
		ResolvedByIndex.Add(i, message);
	}

	private PayloadMessage4 GetRegistered(int i)
	{
		if (ResolvedByIndex == null)
		{
			return null;
		}
		return ResolvedByIndex[i] as PayloadMessage4;
	}

	private PayloadMessage4 ResolveFont(int i)
	{
		if (ResolvedFirst == null)
		{
			ResolvedFirst = new Hashtable();
		}
		if (ResolvedFirst[i] is PayloadMessage4 result)
		{
			return result;
		}
		PayloadMessage4 message = RichTextCell.ReadFont(Owner.airg, Table, i);
		if (message != null)
		{
			ResolvedFirst.Add(i, message);
		}
		return message;
	}

	private RichTextCell ResolveRecord(int i)
	{
		if (ResolvedSecond == null)
		{
			ResolvedSecond = new Hashtable();
		}
		if (ResolvedSecond[i] is RichTextCell result)
		{
			return result;
		}
		RichTextCell cell = RichTextCell.ReadRecord(Owner.airg, Table, i);
		if (cell != null)
		{
			ResolvedSecond.Add(i, cell);
		}
		return cell;
	}

	internal RichTextCell ResolveChain(int rcId)
	{
		PayloadMessage4 registered = GetRegistered(rcId);
		if (registered == null)
		{
			return null;
		}
		PayloadMessage4 font = ResolveFont(registered.Code);
		if (font == null)
		{
			return null;
		}
		return ResolveRecord(font.Code);
	}
}
