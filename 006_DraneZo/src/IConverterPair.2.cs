/// <summary>
/// Two conversions, each taking a ChildNode and returning a NativeNode.
/// </summary>
interface IConverterPair
{
    NativeNode ToNative(ChildNode node);
    NativeNode FromNative(ChildNode node);
}
