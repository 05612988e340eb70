/*
 * Handler named "FormatAsImmutable" that accepts only ElementNode6 nodes, adds nothing to the
 * response, and creates an empty ElementNode6 without reading from the reader.
 */
using System;

internal sealed class UrhSymbolRule : HttpMessageHandler
{
    [System.Runtime.CompilerServices.SpecialName]
    protected override string Name()
    {
        const string name = "FormatAsImmutable"; return name;
    }

    public override bool CanHandle(Node5 node)
    {
        return node is ElementNode6;
    }

    protected override void ConfigureResponse(Node5 node, StreamHandler handler)
    {
    }

    protected override Node5 CreateMessage(ScopedValueReader reader)
    {
        return new ElementNode6(Array.Empty<Node5>());
    }
}
