/*
 * Buffers tokens from a pattern source on first use and lets a parser look ahead and behind on one
 * channel, mark and return to positions, and pull text or filtered token lists. LoadItems reads
 * tokens until it gets null or type -1. It remaps types, drops excluded types and, when
 * FilterByLevel is set, tokens on other channels, and numbers the kept tokens in order.
 * ItemAtOffset, GetText, GetCount, GetItems and ToString load first when Position is -1.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal class ResultCursor : IMatrixView, IRowCounter
{
	protected INamedPattern TokenSource;

	protected System.Collections.Generic.IList<object> Items;

	protected System.Collections.Generic.IDictionary<object, object> Remap;

	protected OrderedMap3 ExcludedKeys;

	protected int Channel;

	protected bool FilterByLevel;

	protected int MarkedPosition;

	/// <summary>
	/// -1 marks the list as unloaded; LoadItems then moves it to the first token on Channel.
	/// </summary>
	protected int Position = -1;

	public ResultCursor()
	{
		Channel = 0;
		Items = new System.Collections.Generic.List<object>(500);
	}

	public ResultCursor(INamedPattern source)
		: this()
	{
		TokenSource = source;
	}

	public ResultCursor(INamedPattern source, int channel)
		: this(source)
	{
		Channel = channel;
	}

	public virtual Token2 ItemAtOffset(int offset)
	{
		if (Position == -1)
		{
			LoadItems();
		}
		// Offset 0 gives null, and a negative offset looks backward, so -1 is the previous token
		// on Channel.
		if (offset == 0)
		{
			return null;
		}
		if (offset < 0)
		{
			return ItemBeforeOffset(-offset);
		}
		// This is a quick bound check before stepping: with Position 5, offset 3 and 7 items,
		// 5+3-1 = 7 is past the end, so the default token comes back without a scan.
		if (Position + offset - 1 >= Items.Count)
		{
			return DefaultValues.PrimaryStyle;
		}
		int num = Position;
		// Offset 1 is the current token, and each further step skips to the next token on Channel,
		// so tokens on other channels do not count.
		for (int i = 1; i < offset; i++)
		{
			num = SkipToVisible(num + 1);
		}
		if (num >= Items.Count)
		{
			return DefaultValues.PrimaryStyle;
		}
		return (Token2)Items[num];
	}

	public virtual Token2 GetItemAt(int index)
	{
		return (Token2)Items[index];
	}

	public virtual INamedPattern get_Source()
	{
		return TokenSource;
	}

	/// <summary>
	/// Channel returns to 0, dropping any channel given to the constructor, while Remap,
	/// ExcludedKeys and FilterByLevel are kept.
	/// </summary>
	internal virtual void ResetSource(INamedPattern source)
	{
		TokenSource = source;
		Items.Clear();
		Position = -1;
		Channel = 0;
	}

	public virtual string GetLabel()
	{
		return get_Source().GetPatternName();
	}

	public virtual string GetText(int start, int stop)
	{
		if (start < 0 || stop < 0)
		{
			return null;
		}
		if (Position == -1)
		{
			LoadItems();
		}
		// Only stop is clamped, so a start past the last item gives an empty string, while a
		// negative start already returned null.
		if (stop >= Items.Count)
		{
			stop = Items.Count - 1;
		}
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		for (int i = start; i <= stop; i++)
		{
			Token2 token = (Token2)Items[i];
			stringBuilder.Append(token.GetText());
		}
		return stringBuilder.ToString();
	}

	public virtual string GetText(Token2 start, Token2 stop)
	{
		if (start == null || stop == null)
		{
			return null;
		}
		// Token indexes are those set by LoadItems and count only kept tokens.
		return GetText(start.GetTokenIndex(), stop.GetTokenIndex());
	}

	public virtual void Reset()
	{
		// Once Position reaches Items.Count it stays there.
		if (Position < Items.Count)
		{
			Position++;
			Position = SkipToVisible(Position);
		}
	}

	public virtual int LookAheadType(int offset)
	{
		return ItemAtOffset(offset).GetTokenType();
	}

	/// <summary>
	/// Saves the current position as the mark and returns it; ClearCount later jumps back to that
	/// mark.
	/// </summary>
	public virtual int GetCount()
	{
		if (Position == -1)
		{
			LoadItems();
		}
		MarkedPosition = GetTotal();
		return MarkedPosition;
	}

	public virtual int GetTotal()
	{
		return Position;
	}

	public virtual void SetCount(int marker)
	{
		Decrement(marker);
	}

	public virtual void ClearCount()
	{
		Decrement(MarkedPosition);
	}

	public virtual void Rewind()
	{
		Position = 0;
		MarkedPosition = 0;
	}

	public virtual void Increment(int marker)
	{
	}

	public virtual void Decrement(int index)
	{
		Position = index;
	}

	/// <summary>
	/// Counts buffered items without loading, so it is 0 before the first load.
	/// </summary>
	public virtual int GetIndex()
	{
		return Items.Count;
	}

	protected virtual void LoadItems()
	{
		int num = 0;
		Token2 token = TokenSource.GetPattern();
		while (token != null && token.GetTokenType() != -1)
		{
			bool flag = false;
			// Remapping runs before the exclusion and channel checks, so those checks see the
			// remapped type.
			if (Remap != null)
			{
				object obj;
				if (Remap.TryGetValue(token.GetTokenType(), out obj) && obj != null)
				{
					token.SetTokenType((int)obj);
				}
			}
			if (ExcludedKeys != null && ExcludedKeys.HasKey(token.GetTokenType().ToString()))
			{
				flag = true;
			}
			if (FilterByLevel && token.GetChannel() != Channel)
			{
				flag = true;
			}
			if (!flag)
			{
				// Indexes count only kept tokens, so each one matches its slot in Items even when
				// tokens are dropped.
				token.SetTokenIndex(num);
				Items.Add(token);
				num++;
			}
			token = TokenSource.GetPattern();
		}
		Position = 0;
		Position = SkipToVisible(Position);
	}

	/// <summary>
	/// Returns the first index at or after index whose token is on Channel, or Items.Count if there
	/// is none.
	/// </summary>
	protected virtual int SkipToVisible(int index)
	{
		for (int num = Items.Count; index < num && ((Token2)Items[index]).GetChannel() != Channel; index++)
		{
		}
		return index;
	}

	/// <summary>
	/// Mirrors SkipToVisible going backward and returns -1 when no earlier token is on Channel.
	/// </summary>
	protected virtual int SkipBackToVisible(int index)
	{
		for (; index >= 0 && ((Token2)Items[index]).GetChannel() != Channel; index--)
		{
		}
		return index;
	}

	public virtual void SetTypeRemap(int oldType, int newType)
	{
		if (Remap == null)
		{
			Remap = new System.Collections.Generic.Dictionary<object, object>();
		}
		// A later call for the same old type overwrites the earlier target.
		Remap[oldType] = newType;
	}

	public virtual void ExcludeKey(int type)
	{
		if (ExcludedKeys == null)
		{
			ExcludedKeys = new OrderedMap3();
		}
		// Types are stored under their decimal string, which LoadItems checks with HasKey.
		ExcludedKeys.Add(type.ToString(), type);
	}

	public virtual void SetFilterByLevel(bool filter)
	{
		FilterByLevel = filter;
	}

	public virtual System.Collections.Generic.IList<object> GetItems()
	{
		if (Position == -1)
		{
			LoadItems();
		}
		return Items;
	}

	public virtual System.Collections.Generic.IList<object> GetItems(int start, int stop)
	{
		return GetItems(start, stop, (GrammarRule)null);
	}

	/// <summary>
	/// Clamps the range, so start -3 and stop 100 with 10 items scan 0 through 9. It returns null
	/// instead of an empty list when nothing is in range or nothing matches, and a null types
	/// accepts every token.
	/// </summary>
	public virtual System.Collections.Generic.IList<object> GetItems(int start, int stop, GrammarRule types)
	{
		if (Position == -1)
		{
			LoadItems();
		}
		if (stop >= Items.Count)
		{
			stop = Items.Count - 1;
		}
		if (start < 0)
		{
			start = 0;
		}
		if (start > stop)
		{
			return null;
		}
		System.Collections.Generic.IList<object> list = new System.Collections.Generic.List<object>();
		for (int i = start; i <= stop; i++)
		{
			Token2 token = (Token2)Items[i];
			if (types == null || types.Contains(token.GetTokenType()))
			{
				list.Add(token);
			}
		}
		if (list.Count == 0)
		{
			list = null;
		}
		return list;
	}

	public virtual System.Collections.Generic.IList<object> GetItems(int start, int stop, System.Collections.Generic.IList<object> types)
	{
		return GetItems(start, stop, new GrammarRule(types));
	}

	public virtual System.Collections.Generic.IList<object> GetItems(int start, int stop, int type)
	{
		return GetItems(start, stop, GrammarRule.Of(type));
	}

	protected virtual Token2 ItemBeforeOffset(int offset)
	{
		if (Position == -1)
		{
			LoadItems();
		}
		if (offset == 0)
		{
			return null;
		}
		// Offset 2 from Position 1 returns null without scanning; otherwise each step moves to the
		// previous token on Channel.
		if (Position - offset < 0)
		{
			return null;
		}
		int num = Position;
		for (int i = 1; i <= offset; i++)
		{
			num = SkipBackToVisible(num - 1);
		}
		if (num < 0)
		{
			return null;
		}
		return (Token2)Items[num];
	}

	public override string ToString()
	{
		if (Position == -1)
		{
			LoadItems();
		}
		// Gives the text of every buffered token, including kept tokens that are not on Channel.
		return GetText(0, Items.Count - 1);
	}
}
