/// <summary>
/// Cursor whose Enabled flag is isEmpty. When set, Current2 returns updater.CreateAt(0); otherwise
/// it returns updater after Update(location, 1).
/// </summary>
internal abstract class ToggleableLayer : Cursor
{
	protected bool isEmpty;

	public ToggleableLayer(EvalContext3 context, FormulaValue2 value) : base(context, value)
	{
	}

	public FormulaValue2 Current2()
	{
		if (this.isEmpty)
		{
			return this.updater.CreateAt(0);
		}
		this.updater.Update(this.location, 1);
		return this.updater;
	}

	public override bool Enabled()
	{
		return this.isEmpty;
	}

	public override void Enabled(bool value)
	{
		this.isEmpty = value;
	}
}
