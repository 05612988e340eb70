/*
 * Serializable descriptor returning a fixed string decoded from a numeric key.
 */
using System;

[Serializable]
internal sealed class DescribedItem3 : DescriptorBase3
{
	public override string GetDescription()
	{
		return StringDecoder2.GetString(1580222678);
	}
}
