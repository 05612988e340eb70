/// <summary>
/// Base class declaring value setters for long, double, text and flag inputs, plus reset, clear,
/// commit, rollback, naming and validation steps.
/// </summary>
internal abstract class AbstractValueSetter
{
	public abstract void Reset();

	public abstract void SetValue(long value);

	public abstract void SetValue(double value);

	public abstract void SetText(string text);

	public abstract void SetFlag(bool flag);

	public abstract void Clear();

	public abstract void Commit();

	public abstract void Rollback();

	public abstract void SetName(string name);

	public abstract void Validate();
}
