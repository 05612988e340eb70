/// <summary>
/// Immutable triple of source, target and name, set through private setters only in the
/// constructor. Deconstruct lets callers unpack it positionally, for example var (s, t, n) =
/// binding, reading the same getters.
/// </summary>
internal sealed class Binding : INamedText
{
	private qlc source;

	private lhc target;

	private string name;

	public Binding(qlc source, lhc target, string name)
	{
		SetSource(source);
		SetTarget(target);
		SetName(name);
	}

	internal qlc GetSource()
	{
		return source;
	}

	private void SetSource(qlc value)
	{
		source = value;
	}

	internal lhc GetTarget()
	{
		return target;
	}

	private void SetTarget(lhc value)
	{
		target = value;
	}

	public string GetName()
	{
		return name;
	}

	private void SetName(string value)
	{
		name = value;
	}

	public void Deconstruct(out qlc source, out lhc target, out string name)
	{
		source = GetSource();
		target = GetTarget();
		name = GetName();
	}
}
