/// <summary>
/// Reads the margin style from fevj and stops when its margin is not a vdm. Otherwise it builds and
/// applies a layout through szv, then passes the layout's values to fevm. The helpers widen a char
/// range to include a value and overwrite or add a keyed node.
/// </summary>
internal sealed class TextOperationWriter : szv
{
	public override void __ne430304abfe00369aea92518()
	{
		IElementStyle2 style = fevj.gkpf.GetMargin();
		vdm margin = style.GetMargin() as vdm;
		if (margin == null)
		{
			return;
		}
		szv.szw layout = szv.fevk(style, margin, fevj);
		szv.fevl(layout, fevj);
		fevm(fevj.gkpf.fsjh().gplh(), layout.fevt, layout.fevs, style as nng);
	}

	private void ExpandRange(char value, ref char min, ref char max)
	{
		if (min > value)
		{
			min = value;
		}
		if (max < value)
		{
			max = value;
		}
	}

	private void SetEntry(lme owner, string key, IDocumentNode value)
	{
		if (owner.dbyl().Contains(key))
		{
			owner.dbyl().Set(key, value);
		}
		else
		{
			owner.dbyl().Put(key, value);
		}
	}
}
