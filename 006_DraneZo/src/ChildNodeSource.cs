/*
 * Builds this source's child items by passing the result of a call on cexv() to ChildBuilder.chmw,
 * and clones it with the same two held values.
 */
using System.Collections.Generic;

internal sealed partial class ChildNodeSource : ChildSource<DetailsNode> {
    protected override List<ChildItem> CreateChildren() {
        return ChildBuilder.chmw(cexv().__nc397cc29a98e56dc8088b716());
    }

    public override ChildCopy Clone() {
        return new ChildNodeSource(cexu(), cexv());
    }
}
