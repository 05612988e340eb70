/// <summary>
/// Element with a settable name that starts as a fixed string. Render passes the name, wrapped
/// between two fixed strings, to ewkk before the base rendering runs, and Kind reports 4.
/// </summary>
internal sealed class NamedElement : kkk
{
	private string name = StringDecoder.cnxq(-1297914208);

	public NamedElement(bbn parent, int index, int count, float[] values, float[] offsets) : base(parent, index, count, values, offsets)
	{
	}

	public string GetName()
	{
		return this.name;
	}

	public void SetName(string value)
	{
		this.name = value;
	}

	public override void Render(seb target)
	{
		ewkk(StringDecoder.cnxq(-1297914215) + this.name + StringDecoder.cnxq(-1297722012));
		base.Render(target);
	}

	protected override int Kind()
	{
		return 4;
	}
}
