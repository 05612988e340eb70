/*
 * Binds a form field to the entry at the 1-based FieldIndex of the owner's field array, fetched
 * from FormFieldBinding3.GetFieldArray on every call. Values go through the first element of the
 * entry's Sdl list when it has one; caption and selection members are inert defaults for
 * subclasses.
 */
using DraneZo.Forms;

internal abstract class FormFieldBinding2
{
	protected INamedValueMap Owner;

	protected int FieldIndex;

	protected Field TargetField;

	internal FormFieldBinding2(INamedValueMap owner, int fieldIndex, Field targetField)
	{
		Owner = owner;
		FieldIndex = fieldIndex;
		TargetField = targetField;
	}

	public virtual string GetValue()
	{
		IMutableNodeList list = FormFieldBinding3.GetFieldArray(Owner);
		if (list != null)
		{
			// FieldIndex is 1-based, so it must lie between 1 and the array count.
			if (list[FieldIndex - 1].HasSdl())
			{
				return list[FieldIndex - 1].GetSdl()[0].GetEpg().ReadToken();
			}
			return list[FieldIndex - 1].GetEpg().ReadToken();
		}
		return null;
	}

	public virtual void SetValue(string value)
	{
		IMutableNodeList list = FormFieldBinding3.GetFieldArray(Owner);
		if (list == null)
		{
			return;
		}
		bool flag = false;
		// An entry without an Sdl list is replaced by a new JsonArrayNode, which then receives the
		// value at positions 0 and 1; an existing list only has its first element replaced.
		if (!list[FieldIndex - 1].HasSdl())
		{
			list.RemoveAt(FieldIndex - 1);
			list.Insert(new JsonArrayNode((DocumentContext)(list as IStreamSurface)), FieldIndex - 1);
			flag = true;
		}
		if (!flag)
		{
			list[FieldIndex - 1].GetSdl().RemoveAt(0);
		}
		list[FieldIndex - 1].GetSdl().Insert(new EncodedText2((DocumentContext)list, value), 0);
		if (flag)
		{
			list[FieldIndex - 1].GetSdl().Insert(new EncodedText2((DocumentContext)list, value), 1);
		}
	}

	public virtual string GetCaption()
	{
		return string.Empty;
	}

	public virtual void SetCaption(string value)
	{
	}

	public virtual bool IsSelected()
	{
		return false;
	}

	public virtual void SetSelected(bool value)
	{
	}

	public virtual int GetFieldIndex()
	{
		return FieldIndex;
	}

	public bool HasEntry()
	{
		IMutableNodeList list = FormFieldBinding3.GetFieldArray(Owner);
		if (list != null)
		{
			if (list[FieldIndex - 1] != null)
			{
				return list[FieldIndex - 1].HasSdl();
			}
		}
		return false;
	}
}
