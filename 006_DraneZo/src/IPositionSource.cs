/// <summary>
/// INodeFilter that also reports a long position.
/// </summary>
internal interface IPositionSource : INodeFilter {
long GetPosition();
}
