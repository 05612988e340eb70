/*
 * Wraps a TableStyle found by name, clears its table and pivot flags, and keeps an ItemCollection
 * of per-target styles made from SlicerItemStyle entries. Element styles are read from and written
 * to the wrapped TableStyle. Target styles are stored in the collection and read back with
 * FindByTarget, and GetStyleFor returns null when no entry is found.
 */
using Aspose.Cells.Tables;
using Aspose.Cells;

	internal sealed class TableStyleWrapper
	{
		private ItemCollection strip;

		[FieldFlag]
		private SlicerCollection2 ws;

		[FieldFlag]
		private TableStyle astyle;

		internal TableStyleWrapper(TableStyleCollection li, string name, SlicerCollection2 ws)
		{
			// The result of IndexOfName is used as the indexer directly.
			int index = li.IndexOfName(name);
			this.astyle = li[index];
			this.astyle.SetIsTableStyle(false);
			this.astyle.SetIsPivotStyle(false);
			this.ws = ws;
			this.strip = new ItemCollection(this);
		}

		internal TableStyleWrapper(string name, SlicerCollection2 ws)
		{
			this.ws = ws;
			this.strip = new ItemCollection(this);
			this.astyle = this.ws.GetWorksheets().TableStyles[name];
			this.astyle.SetIsTableStyle(false);
			this.astyle.SetIsPivotStyle(false);
		}

		internal void CopyStyleFrom(TableStyleWrapper r, CopyOptions options)
		{
			// The native style is copied first; the other wrapper's collection is then passed to
			// AppendAll, without clearing the entries already held.
			this.astyle.Copy(r.GetNativeStyle(), options);
			this.strip.AppendAll(r.GetRuleSet());
		}

		internal SlicerCollection2 GetWorkbook()
		{
			return this.ws;
		}

		public ItemCollection GetRuleSet()
		{
			return this.strip;
		}

		internal string GetName()
		{
			return this.astyle.Name;
		}

		internal TableStyle GetNativeStyle()
		{
			return this.astyle;
		}

		internal Style this[TableStyleElementType oe]
		{
			get
			{
				TableStyleElement tableStyleElement = this.astyle.TableStyleElements[oe];
				// An element type with no element yields null instead of a Style.
				if (tableStyleElement != null)
				{
					return tableStyleElement.GetElementStyle();
				}
				return null;
			}
		}

		internal Style GetStyleFor(TableStyleElement2 st)
		{
			SlicerItemStyle itemStyle = this.GetRuleSet().FindByTarget(st);
			if (itemStyle != null)
			{
				return itemStyle.GetStyle();
			}
			return null;
		}

		internal void SetElementStyle(TableStyleElementType type, int band, Style p1)
		{
			this.astyle.SetElementStyle(type, band, p1);
		}

		internal void SetStyleFor(TableStyleElement2 st, Style sy)
		{
			if (this.strip == null)
			{
				this.strip = new ItemCollection(this);
			}
			// Each call adds a new entry, even when the target already has one.
			SlicerItemStyle itemStyle = new SlicerItemStyle(this.strip, st);
			itemStyle.SetStyle(sy);
			this.strip.Add(itemStyle);
		}
	}
