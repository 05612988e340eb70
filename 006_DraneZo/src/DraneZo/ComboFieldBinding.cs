/*
 * Field binding for combo fields that maps a count, a position or a name onto ComboFieldWidget
 * objects over the underlying field array.
 */
using System.Collections.Generic;

namespace DraneZo;

internal sealed class ComboFieldBinding : FormFieldBinding3
{
	public override int GetIndex()
	{
		// The count is the number of array entries, or 0 when there is no field array.
		IMutableNodeList fields = GetFieldArray();
		if (fields != null)
		{
			return fields.GetCount();
		}
		return 0;
	}

	public override FormFieldBinding2 __nb628b753315a74a64dabc464(int index)
	{
		return new ComboFieldWidget(cfse, index, formField);
	}

	/// <summary>
	/// Positions are 1-based and count every entry, null ones included, so the third entry gives 3.
	/// An entry matches by its own name, or, when its Sdl list has exactly one or two items, by the
	/// name of either item; lists of other sizes are not checked. Returns null when nothing
	/// matches.
	/// </summary>
	public override FormFieldBinding2 __nb628b753315a74a64dabc464(string name)
	{
		int num = 1;
		if (GetFieldArray() != null)
		{
			using (IEnumerator<IStreamObject> enumerator = GetFieldArray().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					IStreamObject current = enumerator.Current;
					if (current != null)
					{
						if (current.HasEpg() && current.GetEpg().__n6297f837a6e8f7eac15a8e66() == name)
						{
							return new ComboFieldWidget(cfse, num, formField);
						}
						if (current.HasSdl())
						{
							if (current.GetSdl().GetCount() == 1)
							{
								if (current.GetSdl()[0] != null && current.GetSdl()[0].GetEpg().__n6297f837a6e8f7eac15a8e66() == name)
								{
									return new ComboFieldWidget(cfse, num, formField);
								}
							}
							else if (current.GetSdl().GetCount() == 2 && ((current.GetSdl()[0] != null && current.GetSdl()[0].GetEpg().__n6297f837a6e8f7eac15a8e66() == name) || (current.GetSdl()[1] != null && current.GetSdl()[1].GetEpg().__n6297f837a6e8f7eac15a8e66() == name)))
							{
								return new ComboFieldWidget(cfse, num, formField);
							}
						}
					}
					num++;
				}
				return null;
			}
		}
		return null;
	}
}
