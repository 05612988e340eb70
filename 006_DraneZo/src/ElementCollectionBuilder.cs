/*
 * Builds one MappedTokenFilter per item of Context.gdqd(), in order, and throws an
 * InvalidOperationException naming Context.gdpx() as soon as an item is not a MeshPart.
 */
using System;

internal sealed class ElementCollectionBuilder : MatchRuleBase {
    protected override void EnsureChildren() {
        Children = new IBoundsCheck[Context.gdqd().Count];
        for (int index = 0; index < Context.gdqd().Count; index++) {
            MeshPart part = (object)Context.gdqd()[index] as MeshPart;
            if (part == null) {
                throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580479960), (object)Context.gdpx()));
            }
            Children[index] = new MappedTokenFilter(part);
        }
    }
}
