using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Drawing.Texts;

/// <summary>
/// Holds the workbook's fonts. Stored positions and the indexes handed out differ past four: an
/// index above 4 maps to position index-1, so index 4 is never used.
/// </summary>
internal sealed class FontTable:CollectionBase<Font>
{
	//constructor

	public FontTable()
	{

	}

	public void AddFont(Font c)
	{
		this.InnerList.Add(c);
	}

	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public Font this[int c]
	{
		get
		{
			return (Font)this.InnerList[c];
		}
		set
		{
			this.InnerList[c] = value;
		}
	}

	/// <summary>
	/// Returns null for a negative index or one above Count. An index of 4 maps to position 4, and
	/// Count itself maps to the last font.
	/// </summary>
	internal Font GetFontAt(int c)
	{
		if (c < 0 || c > Count)
		{
			return null;
		}
		// Example: index 6 reads position 5; indexes 0 to 4 read their own position.
		return this[((c > 4) ? (c - 1) : c)];
	}

	internal void AddStyleFont(Style c)
	{
		this.RegisterFont(c.Font);
	}

	internal void RegisterFont(Font c)
	{
		c.cfet(this.FindOrAddFont(c, null));
	}

	/// <summary>
	/// Returns the index of an equal font, adding this one if none matches. Indexes from position 4
	/// on are shifted up by one to skip 4.
	/// </summary>
	internal int FindOrAddFont(Font c, CopyOptions e)
	{
		//搜索已经存在的字体.
		for (int i = 0; i < Count; i++)
		{
			Font font = this[i];

			if (c.cetl(font))
			{
				// Position 4 gives index 5, so index 4 is never returned.
				if (i >= 4)
				{
					return (i + 1);
				}
				return i;
			}
		}

		// Example: with Count 4 the new font sits at position 4 and gets index 5; with Count 2 it
		// gets index 2.
		int ret = Count;
		int ret2 = ret + 1;
		if (ret < 4)
		{
			ret2 = ret;
		}

		//不存在，则加入.
		if (null != e && false == e.cdaj())
		{
			Font font = new Font(e.cczm.Worksheets, null, false);
			font.cetl(c, e);
			font.cfet(ret2);
			this.InnerList.Add(font);
		}
		else
		{
			this.InnerList.Add(c);
		}

		return ret2;
	}

	/// <summary>
	/// Positions 0 to 3 match on plain equality and keep their index; later positions use the
	/// cross-workbook comparison and get index+1.
	/// </summary>
	internal int FindOrAddFontInWorkbook(Font c, Workbook e, Hashtable g)
	{
		int count = Count > 4 ? 4 : Count;

		for (int i = 0; i < count; i++)
		{
			Font font = this[i];

			if (c.cetl(font))
			{
				return i;
			}
		}

		for (int i = 4; i < Count; i++)
		{
			Font font2 = this[i];

			if (c.cfel(font2, e, g))
			{
				return i + 1;
			}
		}

		int ret = Count;
		this.InnerList.Add(c);

		// Same position-to-index shift as FindOrAddFont.
		return ret < 4 ? ret : ret + 1;
	}

	/// <summary>
	/// Each copied font keeps its source index and is appended in source order, so positions line
	/// up with the source table.
	/// </summary>
	internal void CopyFontsFrom(WorksheetCollection c, FontTable e, CopyOptions g)
	{
		for (int i = 0; i < e.Count; i++)
		{
			Font font = e[i];
			// TextOptions entries stay TextOptions so their extra state survives the copy.
			Font font2 = (font is TextOptions ? new TextOptions(c, null) : new Font(c, null, false));
			font2.cetl(font, null);
			font2.cfet(font.cfev());

			this.AddFont(font2);
		}

	}

	/// <summary>
	/// A setting with a font reuses its stored index when that slot already holds an equal font,
	/// and registers the font otherwise. A setting without a font takes the index g.
	/// </summary>
	internal static void ApplyFontSettings(WorksheetCollection c, FontSettingCollection e, int g)
	{
		if (e == null)
		{
			return;
		}

		e.ceri();

		foreach (FontSetting obj in e)
		{
			if (obj.cfgf() != null)
			{
				Font font = obj.cfgf();
				bool flag = true;
				int cffu = obj.cffu;
				Font font2 = c.cjfg().GetFontAt(cffu);
				if (font2 != null && font.cetl(font2))
				{
					flag = false;
					font.cfet(obj.cffu);
				}
				if (flag)
				{
					c.cjfg().RegisterFont(font);
				}
			}
			else
			{
				obj.cffu = g;
			}
		}
	}
}
