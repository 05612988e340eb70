using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using Aspose.Cells;
using Aspose;

internal sealed partial class BoxSpacing2 : PrioritizedNode
{
    private byte mode;

    private StateHolder primary;

    private StateHolder[] firstItems = Array.Empty<StateHolder>();

    private StateHolder[] secondItems = Array.Empty<StateHolder>();

    private string name;

    private StateHolder secondary;

    public BoxSpacing2()
    {
    }
}
