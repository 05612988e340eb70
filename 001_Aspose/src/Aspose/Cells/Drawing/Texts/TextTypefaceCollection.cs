/*
 * Holds TextTypeface entries that are looked up by their Type. Add(string) replaces an existing
 * entry of the same type, while Add(TextTypefaceType) and Copy only append. SetName builds entries
 * either with just a name or filled from the shared TextTypeface table.
 */
namespace Aspose.Cells.Drawing.Texts
{
	/// <summary>
	/// Represents a collection of TextTypeface.
	/// </summary>
	internal class TextTypefaceCollection : CollectionBase<TextTypeface>
	{
		new public TextTypeface this[int index] => base.InnerList[index];

		internal TextTypeface GetByType(TextTypefaceType type)
		{
			foreach (TextTypeface tf in base.InnerList)
			{
				if (tf.Type == type)
				{
					return tf;
				}
			}
			return null;
		}

		internal int Add(TextTypeface typeFace)
		{
			base.InnerList.Add(typeFace);
			return base.InnerList.Count - 1;
		}

		/// <summary>
		/// A string other than "cs", "ea", "latin" or "sym" returns null and leaves the collection
		/// unchanged. A recognised string removes the first entry of the same type and appends the
		/// new one, so the replaced type moves to the end.
		/// </summary>
		internal TextTypeface Add(string type)
		{
			TextTypeface typeFace = null;

			switch (type)
			{
				case "cs":
					{
						typeFace = new ComplexScriptTextTypeface();
						break;
					}
				case "ea":
					{
						typeFace = new EastAsianTextTypeface();
						break;
					}
				case "latin":
					{
						typeFace = new LatinTextTypeface();
						break;
					}
				case "sym":
					{
						typeFace = new SymbolTextTypeface();
						break;
					}
				default:
					{
						typeFace = null;
						break;
					}
			}

			if (typeFace != null)
			{
				for (int i = 0; i < Count; i++)
				{
					TextTypeface t = this[i];

					if (t.Type == typeFace.Type)
					{
						RemoveAt(i);
						break;
					}
				}
				base.InnerList.Add(typeFace);
			}

			return typeFace;
		}

		internal TextTypeface InnerAdd(TextTypefaceType type, string name)
		{
			TextTypeface typeFace = Add(type);
			typeFace.Name = name;
			return typeFace;
		}

		/// <summary>
		/// Appends without checking for an existing entry of the same type, so duplicates can
		/// arise. Bullet returns null and adds nothing.
		/// </summary>
		internal TextTypeface Add(TextTypefaceType type)
		{
			TextTypeface typeFace = null;

			switch (type)
			{
				case TextTypefaceType.ComplexScript:
					{
						typeFace = new ComplexScriptTextTypeface();
						break;
					}
				case TextTypefaceType.EastAsian:
					{
						typeFace = new EastAsianTextTypeface();
						break;
					}
				case TextTypefaceType.Latin:
					{
						typeFace = new LatinTextTypeface();
						break;
					}
				case TextTypefaceType.Symbol:
					{
						typeFace = new SymbolTextTypeface();
						break;
					}
				default:
					{
						typeFace = null;
						break;
					}
			}

			if (typeFace != null)
			{
				base.InnerList.Add(typeFace);
			}

			return typeFace;
		}

		internal void SetName(string name)
		{
			// Clearing first leaves exactly one Latin entry and one East Asian entry, both with
			// the same name.
			Clear();
			InnerAdd(TextTypefaceType.Latin, name);
			InnerAdd(TextTypefaceType.EastAsian, name);
		}

		internal void SetName(TextTypefaceType type, string name)
		{
			// The entry is filled from TextTypeface's table. It replaces the first same-type entry
			// in place, keeping that position, or is appended when no such entry exists.
			TextTypeface old = TextTypeface.ToTextTypeface(type, name);
			for (int i = 0; i < Count; i++)
			{
				TextTypeface t = this[i];
				if (t.Type == type)
				{
					InnerList[i] = old;
					return;
				}
			}

			InnerList.Add(old);
		}

		internal void Copy(TextTypefaceCollection source)
		{
			// Does not clear first, so existing entries stay and same-type duplicates can result.
			// Source Bullet entries are skipped because Add returns null for them.
			foreach (TextTypeface tf in source)
			{
				TextTypeface us = this.Add(tf.Type);
				if (us != null)
					us.Copy(tf);
			}
		}
	}
}
