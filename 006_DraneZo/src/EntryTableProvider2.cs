/// <summary>
/// Supplies a fixed table of entries keyed by integers, covering every key from 194999 through
/// 195099. Each entry pairs a key matcher with a flag and, for mapped entries, a target integer.
/// Single keys use IndexComparer. The one two-key span, 195070 to 195071, uses RangeValidator, so
/// both keys share the target 38923. That merge is why 101 keys fit in 100 entries. The class is
/// sealed and passes itself as the base's type argument. It adds only this override, so any
/// behaviour beyond the data comes from RangeTableBase.
/// </summary>
internal sealed class EntryTableProvider2 : RangeTableBase<EntryTableProvider2> {
    /// <summary>
    /// Builds a new array on every call, so changes a caller makes to one returned array never
    /// reach later calls. Keys run in strictly ascending order with no gaps or overlaps: each entry
    /// starts one past the end of the one before it. For example, the span ends at 195071 and the
    /// next entry is 195072. The mapped targets follow no such order, since 34473 is followed by
    /// 34440. A key's target therefore can't be worked out from its position and must be read from
    /// its own row.
    /// </summary>
    protected override ResolvedBinding[] __n82bae9c6fbde1dd25cf41f2f() {
        // The only Disallowed entry is 195007. It is built with the two-argument constructor and
        // carries no target, while every other entry is Mapped with a target. Targets span 13499
        // (key 195018) to 172689 (key 195092). To change one key's result, edit its row in place.
        // Inserting a row, or widening the span without narrowing its neighbours, would make two
        // entries cover one key or leave a key uncovered, which breaks the contiguous layout
        // above.
        return new ResolvedBinding[]{
  new ResolvedBinding(new IndexComparer(194999), EntryFlags.Mapped, 34473),
  new ResolvedBinding(new IndexComparer(195000), EntryFlags.Mapped, 34440),
  new ResolvedBinding(new IndexComparer(195001), EntryFlags.Mapped, 34574),
  new ResolvedBinding(new IndexComparer(195002), EntryFlags.Mapped, 34530),
  new ResolvedBinding(new IndexComparer(195003), EntryFlags.Mapped, 34681),
  new ResolvedBinding(new IndexComparer(195004), EntryFlags.Mapped, 34600),
  new ResolvedBinding(new IndexComparer(195005), EntryFlags.Mapped, 34667),
  new ResolvedBinding(new IndexComparer(195006), EntryFlags.Mapped, 34694),
  new ResolvedBinding(new IndexComparer(195007), EntryFlags.Disallowed),
  new ResolvedBinding(new IndexComparer(195008), EntryFlags.Mapped, 34785),
  new ResolvedBinding(new IndexComparer(195009), EntryFlags.Mapped, 34817),
  new ResolvedBinding(new IndexComparer(195010), EntryFlags.Mapped, 17913),
  new ResolvedBinding(new IndexComparer(195011), EntryFlags.Mapped, 34912),
  new ResolvedBinding(new IndexComparer(195012), EntryFlags.Mapped, 34915),
  new ResolvedBinding(new IndexComparer(195013), EntryFlags.Mapped, 161383),
  new ResolvedBinding(new IndexComparer(195014), EntryFlags.Mapped, 35031),
  new ResolvedBinding(new IndexComparer(195015), EntryFlags.Mapped, 35038),
  new ResolvedBinding(new IndexComparer(195016), EntryFlags.Mapped, 17973),
  new ResolvedBinding(new IndexComparer(195017), EntryFlags.Mapped, 35066),
  new ResolvedBinding(new IndexComparer(195018), EntryFlags.Mapped, 13499),
  new ResolvedBinding(new IndexComparer(195019), EntryFlags.Mapped, 161966),
  new ResolvedBinding(new IndexComparer(195020), EntryFlags.Mapped, 162150),
  new ResolvedBinding(new IndexComparer(195021), EntryFlags.Mapped, 18110),
  new ResolvedBinding(new IndexComparer(195022), EntryFlags.Mapped, 18119),
  new ResolvedBinding(new IndexComparer(195023), EntryFlags.Mapped, 35488),
  new ResolvedBinding(new IndexComparer(195024), EntryFlags.Mapped, 35565),
  new ResolvedBinding(new IndexComparer(195025), EntryFlags.Mapped, 35722),
  new ResolvedBinding(new IndexComparer(195026), EntryFlags.Mapped, 35925),
  new ResolvedBinding(new IndexComparer(195027), EntryFlags.Mapped, 162984),
  new ResolvedBinding(new IndexComparer(195028), EntryFlags.Mapped, 36011),
  new ResolvedBinding(new IndexComparer(195029), EntryFlags.Mapped, 36033),
  new ResolvedBinding(new IndexComparer(195030), EntryFlags.Mapped, 36123),
  new ResolvedBinding(new IndexComparer(195031), EntryFlags.Mapped, 36215),
  new ResolvedBinding(new IndexComparer(195032), EntryFlags.Mapped, 163631),
  new ResolvedBinding(new IndexComparer(195033), EntryFlags.Mapped, 133124),
  new ResolvedBinding(new IndexComparer(195034), EntryFlags.Mapped, 36299),
  new ResolvedBinding(new IndexComparer(195035), EntryFlags.Mapped, 36284),
  new ResolvedBinding(new IndexComparer(195036), EntryFlags.Mapped, 36336),
  new ResolvedBinding(new IndexComparer(195037), EntryFlags.Mapped, 133342),
  new ResolvedBinding(new IndexComparer(195038), EntryFlags.Mapped, 36564),
  new ResolvedBinding(new IndexComparer(195039), EntryFlags.Mapped, 36664),
  new ResolvedBinding(new IndexComparer(195040), EntryFlags.Mapped, 165330),
  new ResolvedBinding(new IndexComparer(195041), EntryFlags.Mapped, 165357),
  new ResolvedBinding(new IndexComparer(195042), EntryFlags.Mapped, 37012),
  new ResolvedBinding(new IndexComparer(195043), EntryFlags.Mapped, 37105),
  new ResolvedBinding(new IndexComparer(195044), EntryFlags.Mapped, 37137),
  new ResolvedBinding(new IndexComparer(195045), EntryFlags.Mapped, 165678),
  new ResolvedBinding(new IndexComparer(195046), EntryFlags.Mapped, 37147),
  new ResolvedBinding(new IndexComparer(195047), EntryFlags.Mapped, 37432),
  new ResolvedBinding(new IndexComparer(195048), EntryFlags.Mapped, 37591),
  new ResolvedBinding(new IndexComparer(195049), EntryFlags.Mapped, 37592),
  new ResolvedBinding(new IndexComparer(195050), EntryFlags.Mapped, 37500),
  new ResolvedBinding(new IndexComparer(195051), EntryFlags.Mapped, 37881),
  new ResolvedBinding(new IndexComparer(195052), EntryFlags.Mapped, 37909),
  new ResolvedBinding(new IndexComparer(195053), EntryFlags.Mapped, 166906),
  new ResolvedBinding(new IndexComparer(195054), EntryFlags.Mapped, 38283),
  new ResolvedBinding(new IndexComparer(195055), EntryFlags.Mapped, 18837),
  new ResolvedBinding(new IndexComparer(195056), EntryFlags.Mapped, 38327),
  new ResolvedBinding(new IndexComparer(195057), EntryFlags.Mapped, 167287),
  new ResolvedBinding(new IndexComparer(195058), EntryFlags.Mapped, 18918),
  new ResolvedBinding(new IndexComparer(195059), EntryFlags.Mapped, 38595),
  new ResolvedBinding(new IndexComparer(195060), EntryFlags.Mapped, 23986),
  new ResolvedBinding(new IndexComparer(195061), EntryFlags.Mapped, 38691),
  new ResolvedBinding(new IndexComparer(195062), EntryFlags.Mapped, 168261),
  new ResolvedBinding(new IndexComparer(195063), EntryFlags.Mapped, 168474),
  new ResolvedBinding(new IndexComparer(195064), EntryFlags.Mapped, 19054),
  new ResolvedBinding(new IndexComparer(195065), EntryFlags.Mapped, 19062),
  new ResolvedBinding(new IndexComparer(195066), EntryFlags.Mapped, 38880),
  new ResolvedBinding(new IndexComparer(195067), EntryFlags.Mapped, 168970),
  new ResolvedBinding(new IndexComparer(195068), EntryFlags.Mapped, 19122),
  new ResolvedBinding(new IndexComparer(195069), EntryFlags.Mapped, 169110),
  new ResolvedBinding(new RangeValidator(195070, 195071), EntryFlags.Mapped, 38923),
  new ResolvedBinding(new IndexComparer(195072), EntryFlags.Mapped, 38953),
  new ResolvedBinding(new IndexComparer(195073), EntryFlags.Mapped, 169398),
  new ResolvedBinding(new IndexComparer(195074), EntryFlags.Mapped, 39138),
  new ResolvedBinding(new IndexComparer(195075), EntryFlags.Mapped, 19251),
  new ResolvedBinding(new IndexComparer(195076), EntryFlags.Mapped, 39209),
  new ResolvedBinding(new IndexComparer(195077), EntryFlags.Mapped, 39335),
  new ResolvedBinding(new IndexComparer(195078), EntryFlags.Mapped, 39362),
  new ResolvedBinding(new IndexComparer(195079), EntryFlags.Mapped, 39422),
  new ResolvedBinding(new IndexComparer(195080), EntryFlags.Mapped, 19406),
  new ResolvedBinding(new IndexComparer(195081), EntryFlags.Mapped, 170800),
  new ResolvedBinding(new IndexComparer(195082), EntryFlags.Mapped, 39698),
  new ResolvedBinding(new IndexComparer(195083), EntryFlags.Mapped, 40000),
  new ResolvedBinding(new IndexComparer(195084), EntryFlags.Mapped, 40189),
  new ResolvedBinding(new IndexComparer(195085), EntryFlags.Mapped, 19662),
  new ResolvedBinding(new IndexComparer(195086), EntryFlags.Mapped, 19693),
  new ResolvedBinding(new IndexComparer(195087), EntryFlags.Mapped, 40295),
  new ResolvedBinding(new IndexComparer(195088), EntryFlags.Mapped, 172238),
  new ResolvedBinding(new IndexComparer(195089), EntryFlags.Mapped, 19704),
  new ResolvedBinding(new IndexComparer(195090), EntryFlags.Mapped, 172293),
  new ResolvedBinding(new IndexComparer(195091), EntryFlags.Mapped, 172558),
  new ResolvedBinding(new IndexComparer(195092), EntryFlags.Mapped, 172689),
  new ResolvedBinding(new IndexComparer(195093), EntryFlags.Mapped, 40635),
  new ResolvedBinding(new IndexComparer(195094), EntryFlags.Mapped, 19798),
  new ResolvedBinding(new IndexComparer(195095), EntryFlags.Mapped, 40697),
  new ResolvedBinding(new IndexComparer(195096), EntryFlags.Mapped, 40702),
  new ResolvedBinding(new IndexComparer(195097), EntryFlags.Mapped, 40709),
  new ResolvedBinding(new IndexComparer(195098), EntryFlags.Mapped, 40719),
  new ResolvedBinding(new IndexComparer(195099), EntryFlags.Mapped, 40726)
 };
    }
}
