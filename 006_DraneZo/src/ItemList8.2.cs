/*
 * A list of TextElement2 with thin wrappers over List's Add, indexer and ToArray.
 */
using System.Collections.Generic;

internal sealed class ItemList8 : List<TextElement2>
{
  public void Append(TextElement2 item)
  {
		Add(item);
  }

  public new TextElement2 this[int index]
  {
		get
		{
				return base[index];
		}
		set
		{
				base[index] = value;
		}
  }

  public TextElement2[] ToItemArray()
  {
		return ToArray();
  }
}
