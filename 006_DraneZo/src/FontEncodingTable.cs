/// <summary>
/// Supplies a fixed, ordered table of bindings for its range base class, each tying an index, or in
/// one case a two-index range, to a flag. Mapped entries carry exactly one target value, and
/// Reserved entries carry none.
/// </summary>
internal sealed class FontEncodingTable : RangeTableBase<FontEncodingTable>
{
    /// <summary>
    /// A new array is built on every call. Indices climb without gaps from 119988 to 120088, and
    /// 120075 and 120076 are covered by a single range entry.
    /// </summary>
    protected override ResolvedBinding[] __n82bae9c6fbde1dd25cf41f2f()
    {
        // Mapped values cycle from 97 up to 122 and then restart, so 120015 gives 122 and 120016
        // gives 97. Reserved entries at 119994, 119996, 120004, 120070, 120075–120076 and 120085
        // take the slots where the cycle's next value would fall. For example, 120070 sits between
        // 98 at 120069 and 100 at 120071.
        return new ResolvedBinding[]
        {
            new ResolvedBinding(new IndexComparer(119988), EntryFlags.Mapped, new int[] { 121 }),
            new ResolvedBinding(new IndexComparer(119989), EntryFlags.Mapped, new int[] { 122 }),
            new ResolvedBinding(new IndexComparer(119990), EntryFlags.Mapped, new int[] { 97 }),
            new ResolvedBinding(new IndexComparer(119991), EntryFlags.Mapped, new int[] { 98 }),
            new ResolvedBinding(new IndexComparer(119992), EntryFlags.Mapped, new int[] { 99 }),
            new ResolvedBinding(new IndexComparer(119993), EntryFlags.Mapped, new int[] { 100 }),
            new ResolvedBinding(new IndexComparer(119994), EntryFlags.Reserved),
            new ResolvedBinding(new IndexComparer(119995), EntryFlags.Mapped, new int[] { 102 }),
            new ResolvedBinding(new IndexComparer(119996), EntryFlags.Reserved),
            new ResolvedBinding(new IndexComparer(119997), EntryFlags.Mapped, new int[] { 104 }),
            new ResolvedBinding(new IndexComparer(119998), EntryFlags.Mapped, new int[] { 105 }),
            new ResolvedBinding(new IndexComparer(119999), EntryFlags.Mapped, new int[] { 106 }),
            new ResolvedBinding(new IndexComparer(120000), EntryFlags.Mapped, new int[] { 107 }),
            new ResolvedBinding(new IndexComparer(120001), EntryFlags.Mapped, new int[] { 108 }),
            new ResolvedBinding(new IndexComparer(120002), EntryFlags.Mapped, new int[] { 109 }),
            new ResolvedBinding(new IndexComparer(120003), EntryFlags.Mapped, new int[] { 110 }),
            new ResolvedBinding(new IndexComparer(120004), EntryFlags.Reserved),
            new ResolvedBinding(new IndexComparer(120005), EntryFlags.Mapped, new int[] { 112 }),
            new ResolvedBinding(new IndexComparer(120006), EntryFlags.Mapped, new int[] { 113 }),
            new ResolvedBinding(new IndexComparer(120007), EntryFlags.Mapped, new int[] { 114 }),
            new ResolvedBinding(new IndexComparer(120008), EntryFlags.Mapped, new int[] { 115 }),
            new ResolvedBinding(new IndexComparer(120009), EntryFlags.Mapped, new int[] { 116 }),
            new ResolvedBinding(new IndexComparer(120010), EntryFlags.Mapped, new int[] { 117 }),
            new ResolvedBinding(new IndexComparer(120011), EntryFlags.Mapped, new int[] { 118 }),
            new ResolvedBinding(new IndexComparer(120012), EntryFlags.Mapped, new int[] { 119 }),
            new ResolvedBinding(new IndexComparer(120013), EntryFlags.Mapped, new int[] { 120 }),
            new ResolvedBinding(new IndexComparer(120014), EntryFlags.Mapped, new int[] { 121 }),
            new ResolvedBinding(new IndexComparer(120015), EntryFlags.Mapped, new int[] { 122 }),
            new ResolvedBinding(new IndexComparer(120016), EntryFlags.Mapped, new int[] { 97 }),
            new ResolvedBinding(new IndexComparer(120017), EntryFlags.Mapped, new int[] { 98 }),
            new ResolvedBinding(new IndexComparer(120018), EntryFlags.Mapped, new int[] { 99 }),
            new ResolvedBinding(new IndexComparer(120019), EntryFlags.Mapped, new int[] { 100 }),
            new ResolvedBinding(new IndexComparer(120020), EntryFlags.Mapped, new int[] { 101 }),
            new ResolvedBinding(new IndexComparer(120021), EntryFlags.Mapped, new int[] { 102 }),
            new ResolvedBinding(new IndexComparer(120022), EntryFlags.Mapped, new int[] { 103 }),
            new ResolvedBinding(new IndexComparer(120023), EntryFlags.Mapped, new int[] { 104 }),
            new ResolvedBinding(new IndexComparer(120024), EntryFlags.Mapped, new int[] { 105 }),
            new ResolvedBinding(new IndexComparer(120025), EntryFlags.Mapped, new int[] { 106 }),
            new ResolvedBinding(new IndexComparer(120026), EntryFlags.Mapped, new int[] { 107 }),
            new ResolvedBinding(new IndexComparer(120027), EntryFlags.Mapped, new int[] { 108 }),
            new ResolvedBinding(new IndexComparer(120028), EntryFlags.Mapped, new int[] { 109 }),
            new ResolvedBinding(new IndexComparer(120029), EntryFlags.Mapped, new int[] { 110 }),
            new ResolvedBinding(new IndexComparer(120030), EntryFlags.Mapped, new int[] { 111 }),
            new ResolvedBinding(new IndexComparer(120031), EntryFlags.Mapped, new int[] { 112 }),
            new ResolvedBinding(new IndexComparer(120032), EntryFlags.Mapped, new int[] { 113 }),
            new ResolvedBinding(new IndexComparer(120033), EntryFlags.Mapped, new int[] { 114 }),
            new ResolvedBinding(new IndexComparer(120034), EntryFlags.Mapped, new int[] { 115 }),
            new ResolvedBinding(new IndexComparer(120035), EntryFlags.Mapped, new int[] { 116 }),
            new ResolvedBinding(new IndexComparer(120036), EntryFlags.Mapped, new int[] { 117 }),
            new ResolvedBinding(new IndexComparer(120037), EntryFlags.Mapped, new int[] { 118 }),
            new ResolvedBinding(new IndexComparer(120038), EntryFlags.Mapped, new int[] { 119 }),
            new ResolvedBinding(new IndexComparer(120039), EntryFlags.Mapped, new int[] { 120 }),
            new ResolvedBinding(new IndexComparer(120040), EntryFlags.Mapped, new int[] { 121 }),
            new ResolvedBinding(new IndexComparer(120041), EntryFlags.Mapped, new int[] { 122 }),
            new ResolvedBinding(new IndexComparer(120042), EntryFlags.Mapped, new int[] { 97 }),
            new ResolvedBinding(new IndexComparer(120043), EntryFlags.Mapped, new int[] { 98 }),
            new ResolvedBinding(new IndexComparer(120044), EntryFlags.Mapped, new int[] { 99 }),
            new ResolvedBinding(new IndexComparer(120045), EntryFlags.Mapped, new int[] { 100 }),
            new ResolvedBinding(new IndexComparer(120046), EntryFlags.Mapped, new int[] { 101 }),
            new ResolvedBinding(new IndexComparer(120047), EntryFlags.Mapped, new int[] { 102 }),
            new ResolvedBinding(new IndexComparer(120048), EntryFlags.Mapped, new int[] { 103 }),
            new ResolvedBinding(new IndexComparer(120049), EntryFlags.Mapped, new int[] { 104 }),
            new ResolvedBinding(new IndexComparer(120050), EntryFlags.Mapped, new int[] { 105 }),
            new ResolvedBinding(new IndexComparer(120051), EntryFlags.Mapped, new int[] { 106 }),
            new ResolvedBinding(new IndexComparer(120052), EntryFlags.Mapped, new int[] { 107 }),
            new ResolvedBinding(new IndexComparer(120053), EntryFlags.Mapped, new int[] { 108 }),
            new ResolvedBinding(new IndexComparer(120054), EntryFlags.Mapped, new int[] { 109 }),
            new ResolvedBinding(new IndexComparer(120055), EntryFlags.Mapped, new int[] { 110 }),
            new ResolvedBinding(new IndexComparer(120056), EntryFlags.Mapped, new int[] { 111 }),
            new ResolvedBinding(new IndexComparer(120057), EntryFlags.Mapped, new int[] { 112 }),
            new ResolvedBinding(new IndexComparer(120058), EntryFlags.Mapped, new int[] { 113 }),
            new ResolvedBinding(new IndexComparer(120059), EntryFlags.Mapped, new int[] { 114 }),
            new ResolvedBinding(new IndexComparer(120060), EntryFlags.Mapped, new int[] { 115 }),
            new ResolvedBinding(new IndexComparer(120061), EntryFlags.Mapped, new int[] { 116 }),
            new ResolvedBinding(new IndexComparer(120062), EntryFlags.Mapped, new int[] { 117 }),
            new ResolvedBinding(new IndexComparer(120063), EntryFlags.Mapped, new int[] { 118 }),
            new ResolvedBinding(new IndexComparer(120064), EntryFlags.Mapped, new int[] { 119 }),
            new ResolvedBinding(new IndexComparer(120065), EntryFlags.Mapped, new int[] { 120 }),
            new ResolvedBinding(new IndexComparer(120066), EntryFlags.Mapped, new int[] { 121 }),
            new ResolvedBinding(new IndexComparer(120067), EntryFlags.Mapped, new int[] { 122 }),
            new ResolvedBinding(new IndexComparer(120068), EntryFlags.Mapped, new int[] { 97 }),
            new ResolvedBinding(new IndexComparer(120069), EntryFlags.Mapped, new int[] { 98 }),
            new ResolvedBinding(new IndexComparer(120070), EntryFlags.Reserved),
            new ResolvedBinding(new IndexComparer(120071), EntryFlags.Mapped, new int[] { 100 }),
            new ResolvedBinding(new IndexComparer(120072), EntryFlags.Mapped, new int[] { 101 }),
            new ResolvedBinding(new IndexComparer(120073), EntryFlags.Mapped, new int[] { 102 }),
            new ResolvedBinding(new IndexComparer(120074), EntryFlags.Mapped, new int[] { 103 }),
            new ResolvedBinding(new RangeValidator(120075, 120076), EntryFlags.Reserved),
            new ResolvedBinding(new IndexComparer(120077), EntryFlags.Mapped, new int[] { 106 }),
            new ResolvedBinding(new IndexComparer(120078), EntryFlags.Mapped, new int[] { 107 }),
            new ResolvedBinding(new IndexComparer(120079), EntryFlags.Mapped, new int[] { 108 }),
            new ResolvedBinding(new IndexComparer(120080), EntryFlags.Mapped, new int[] { 109 }),
            new ResolvedBinding(new IndexComparer(120081), EntryFlags.Mapped, new int[] { 110 }),
            new ResolvedBinding(new IndexComparer(120082), EntryFlags.Mapped, new int[] { 111 }),
            new ResolvedBinding(new IndexComparer(120083), EntryFlags.Mapped, new int[] { 112 }),
            new ResolvedBinding(new IndexComparer(120084), EntryFlags.Mapped, new int[] { 113 }),
            new ResolvedBinding(new IndexComparer(120085), EntryFlags.Reserved),
            new ResolvedBinding(new IndexComparer(120086), EntryFlags.Mapped, new int[] { 115 }),
            new ResolvedBinding(new IndexComparer(120087), EntryFlags.Mapped, new int[] { 116 }),
            new ResolvedBinding(new IndexComparer(120088), EntryFlags.Mapped, new int[] { 117 })
        };
    }
}
