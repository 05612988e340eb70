/// <summary>
/// A default configuration node whose ParentNode returns a new instance and whose Clone returns
/// null. Its name and single child name come from decoded strings.
/// </summary>
internal sealed class DefaultTask : ContainerNode2
{
	internal override ConfigNode ParentNode()
	{
		return new DefaultTask();
	}

	internal override string GetName()
	{
		return StringDecoder2.GetString(1580375793);
	}

	internal override string[] GetChildNames()
	{
		return new string[] { StringDecoder2.GetString(1581164967) };
	}

	public override object Clone()
	{
		return null;
	}

	internal override bool IsDefault()
	{
		return true;
	}
}
