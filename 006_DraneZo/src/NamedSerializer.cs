using System;

[Serializable]
internal sealed class NamedSerializer : DescriptorBase3
{
	/// <summary>
	/// Supplies only the kind name; all other behaviour comes from DescriptorBase3.
	/// </summary>
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580235411);
	}
}
