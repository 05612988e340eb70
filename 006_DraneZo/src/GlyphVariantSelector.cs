internal sealed class GlyphVariantSelector : InternedKey.InternedKeyVisitor {
    private IBlendResult[] variants;
    public override IBlendResult Rewrite(IBlendResult value, ChainedScope scope, ElementBase4 element) {
        // Id 85 steps one entry back and id 160 one entry forward, starting from the value found
        // in the parent scope.
        if (value.GetId() == 85) {
            return SelectNeighbour(scope.LookupInParent(GetDepth()), -1);
        }
        if (value.GetId() == 160) {
            return SelectNeighbour(scope.LookupInParent(GetDepth()), 1);
        }
        return base.Rewrite(value, scope, element);
    }
    private IBlendResult SelectNeighbour(IBlendResult current, int offset) {
        // The nine variants are resolved once and cached. Their order defines which entry counts
        // as a neighbour.
        if (variants == null) {
            IBlendResult[] list = new IBlendResult[9];
            list[0] = Resolve(StringTable5.Lookup(-844673197));
            list[1] = Resolve(StringTable5.Lookup(-844673171));
            list[2] = Resolve(StringTable5.Lookup(-844673273));
            list[3] = Resolve(StringTable5.Lookup(-844673257));
            list[4] = Resolve(StringTable5.Lookup(-844725559));
            list[5] = Resolve(StringTable5.Lookup(-844673246));
            list[6] = Resolve(StringTable5.Lookup(-844673218));
            list[7] = Resolve(StringTable5.Lookup(-844673073));
            list[8] = Resolve(StringTable5.Lookup(-844673062));
            variants = list;
        }
        int id = current.GetId();
        for (int i = 0; i < variants.Length; i++) {
            if (id == variants[i].GetId()) {
                // Clamped to 0..8: index 0 with offset -1 stays at 0, and index 8 with offset +1
                // stays at 8.
                int target = System.Math.Min(System.Math.Max(0, i + offset), variants.Length - 1);
                return variants[target];
            }
        }
        // A current value not in the list falls back to the middle entry, index 4.
        return variants[4];
    }
}
