using System;

internal sealed partial class NodeWalker : IDisposable
{
}
