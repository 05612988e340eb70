/// <summary>
/// Pairs a fixed name with a replaceable PointCoord owner and passes itself to an IFontVisitor on
/// Accept.
/// </summary>
internal sealed class NamedReference2 : CommandResult
{
	private readonly string _name;

	private PointCoord _owner;

	public NamedReference2(PointCoord owner, string name)
	{
		_name = name;
		_owner = owner;
	}

	public PointCoord GetOwner()
	{
		return _owner;
	}

	public void SetOwner(PointCoord owner)
	{
		_owner = owner;
	}

	public string GetName()
	{
		return _name;
	}

	public override void Accept(IFontVisitor visitor)
	{
		visitor.Visit(this);
	}
}
