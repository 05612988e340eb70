/// <summary>
/// Maps two element reference types to 16-bit ids and exposes a 64-bit hash.
/// </summary>
internal interface IIdentifierResolver
{
	ushort GetNodeId(ElementRef element);

	ushort GetElementId(ElementRef2 element);

	ulong GetHashCode64();
}
