/*
 * Descriptor whose type name is a fixed string taken from StringDecoder2 on each call.
 */
using System;

[Serializable]
internal sealed class TypeNameProvider3 : DescriptorBase3
{
	public override string GetTypeName()
	{
		return StringDecoder2.GetString(1580225890);
	}
}
