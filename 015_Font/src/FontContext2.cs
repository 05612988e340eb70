/*
 * Holds per-font state for a named TtfFont: its owner, an ordered list of item collections with a
 * cursor into it, a glyph range and status flags. The constructor hands the context to the owner
 * through iuh before the embedded flag and the font are assigned. ResetFont then clears pending
 * and bound and sets the glyph range to 0..0. SetItems points each collection back at this
 * context, so GetItems and GetCurrentItem depend on SetItems having run first.
 */
using System.Collections.Generic;
using Aspose.Font.Ttf;

internal sealed class FontContext2
{
private string name;

		private List<ItemCollection2> items;

		private FontOwner owner;

		private int currentIndex;

		private bool embedded;

		private bool pending;

		private TtfFont font;

		private bool bound;

		private ushort firstGlyph;

		private ushort lastGlyph;

		private GlyphIdList2 state;

		/// <summary>
		/// Created per instance when the object is built, so every context has its own counter from
		/// the start.
		/// </summary>
		private Counter2 cache = new Counter2();

		public FontContext2(string contextName, TtfFont ttfFont, FontOwner fontOwner, bool isEmbedded)
		{
			name = contextName;
			owner = fontOwner;
			fontOwner.iuh(this);
			embedded = isEmbedded;
			ResetFont(ttfFont);
		}

		private void ResetFont(TtfFont ttfFont)
		{
			font = ttfFont;
			pending = false;
			SetBound(false);
			SetFirstGlyph(0);
			SetLastGlyph(0);
		}

		public string GetName()
		{
return name;		}

		public FontOwner GetOwner()
		{
return owner;		}

		public void SetOwner(FontOwner value)
		{
			owner = value;
		}

		/// <summary>
		/// Returns a copy, so changing the array does not change the stored list; this throws if
		/// SetItems was never called.
		/// </summary>
		public ItemCollection2[] GetItems()
		{
return items.ToArray();		}

		public int GetCurrentIndex()
		{
return currentIndex;		}

		public void SetCurrentIndex(int value)
		{
			currentIndex = value;
		}

		/// <summary>
		/// The cursor is not range-checked by SetCurrentIndex, so an index outside the list throws
		/// ArgumentOutOfRangeException here.
		/// </summary>
		public ItemCollection2 GetCurrentItem()
		{
return items[currentIndex];		}

		public bool IsEmbedded()
		{
return embedded;		}

		internal bool IsPending()
		{
return pending;		}

		internal void SetPending(bool value)
		{
			pending = value;
		}

		internal bool IsBound()
		{
return bound;		}

		internal void SetBound(bool value)
		{
			bound = value;
		}

		internal ushort GetFirstGlyph()
		{
return firstGlyph;		}

		internal void SetFirstGlyph(ushort value)
		{
			firstGlyph = value;
		}

		internal ushort GetLastGlyph()
		{
return lastGlyph;		}

		internal void SetLastGlyph(ushort value)
		{
			lastGlyph = value;
		}

		public TtfFont GetFont()
		{
return font;		}

		internal GlyphIdList2 GetState()
		{
return state;		}

		internal void SetState(GlyphIdList2 value)
		{
			state = value;
		}

		internal Counter2 GetCache()
		{
return cache;		}

		public void SetItems(List<ItemCollection2> value)
		{
			foreach (ItemCollection2 item in value)
			{
				item.SetContext(this);
			}
			// The caller's list is stored as is, not copied, so the caller's later edits show up
			// in this context.
			items = value;
		}
}
