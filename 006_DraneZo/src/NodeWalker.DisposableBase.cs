internal sealed partial class NodeWalker : System.IDisposable
{
}
