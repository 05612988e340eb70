/// <summary>
/// Block with a fixed element name that registers itself on Initialize and does nothing in its two
/// context callbacks.
/// </summary>
internal sealed class EmptyBlock : dur
{
	public override string GetElementName()
	{
		return StringDecoder.cnxq(-1297829439);
	}

	public override void Initialize()
	{
		bhwb(this);
	}

	public override void __nbeda0f795ee66363de669293(mau context)
	{
	}

	public override void __nbad6624dc628ddf9aed191e3(mau context)
	{
	}
}
