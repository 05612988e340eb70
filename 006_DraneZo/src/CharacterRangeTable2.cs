/*
 * Builds a fixed lookup table of code ranges and their attributes, and returns it as an array to
 * the RangeTableBase machinery. Each ResolvedBinding pairs a matcher with EntryFlags, and may also
 * carry a JoiningType2 or a mapped-value array. The matcher is either IndexComparer for one value
 * or RangeValidator for an inclusive span. The literal list covers 67644 through 68735 in
 * ascending order with no gaps or overlaps. A loop then appends 22 single-value entries flagged
 * Uppercase. The method is a protected override, so the base type decides when it runs and what it
 * does with the result.
 */
using System.Collections.Generic;

/// <summary>
/// Passes itself as the type argument to RangeTableBase and holds no state, so the class consists
/// entirely of the table returned below.
/// </summary>
internal sealed class CharacterRangeTable2 : RangeTableBase<CharacterRangeTable2>
{
	/// <summary>
	/// Returns a fresh array on every call; each entry begins exactly one past the previous entry's
	/// end, e.g. the span 67645-67646 is followed by the single value 67647.
	/// </summary>
	protected override ResolvedBinding[] __n82bae9c6fbde1dd25cf41f2f()
	{
		// Entries marked EntryFlags.Unassigned fill the holes between other spans, so every value
		// in the covered stretch matches exactly one entry; entries with JoiningType2.NonJoining
		// carry that extra attribute while the rest omit it. Keep starts and ends ascending and
		// contiguous when editing, and note that adjacent spans with identical flags, such as
		// 67862-67865 and 67866-67867, are kept as separate entries.
		List<ResolvedBinding> entries = new List<ResolvedBinding>
		{
			new ResolvedBinding(new IndexComparer(67644), EntryFlags.None),
			new ResolvedBinding(new RangeValidator(67645, 67646), EntryFlags.Unassigned),
			new ResolvedBinding(new IndexComparer(67647), EntryFlags.None),
			new ResolvedBinding(new RangeValidator(67648, 67669), EntryFlags.None),
			new ResolvedBinding(new IndexComparer(67670), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(67671, 67679), EntryFlags.None, JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(67680, 67702), EntryFlags.None),
			new ResolvedBinding(new RangeValidator(67703, 67711), EntryFlags.None, JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(67712, 67742), EntryFlags.None),
			new ResolvedBinding(new RangeValidator(67743, 67750), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(67751, 67759), EntryFlags.None, JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(67760, 67807), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(67808, 67826), EntryFlags.None),
			new ResolvedBinding(new IndexComparer(67827), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(67828, 67829), EntryFlags.None),
			new ResolvedBinding(new RangeValidator(67830, 67834), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(67835, 67839), EntryFlags.None, JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(67840, 67861), EntryFlags.None),
			new ResolvedBinding(new RangeValidator(67862, 67865), EntryFlags.None, JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(67866, 67867), EntryFlags.None, JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(67868, 67870), EntryFlags.Unassigned),
			new ResolvedBinding(new IndexComparer(67871), EntryFlags.None, JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(67872, 67897), EntryFlags.None),
			new ResolvedBinding(new RangeValidator(67898, 67902), EntryFlags.Unassigned),
			new ResolvedBinding(new IndexComparer(67903), EntryFlags.None, JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(67904, 67967), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(67968, 68023), EntryFlags.None),
			new ResolvedBinding(new RangeValidator(68024, 68027), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(68028, 68029), EntryFlags.None, JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(68030, 68031), EntryFlags.None),
			new ResolvedBinding(new RangeValidator(68032, 68047), EntryFlags.None, JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(68048, 68049), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(68050, 68095), EntryFlags.None, JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(68096, 68099), EntryFlags.None),
			new ResolvedBinding(new IndexComparer(68100), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(68101, 68102), EntryFlags.None),
			new ResolvedBinding(new RangeValidator(68103, 68107), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(68108, 68115), EntryFlags.None),
			new ResolvedBinding(new IndexComparer(68116), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(68117, 68119), EntryFlags.None),
			new ResolvedBinding(new IndexComparer(68120), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(68121, 68147), EntryFlags.None),
			new ResolvedBinding(new RangeValidator(68148, 68151), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(68152, 68154), EntryFlags.None),
			new ResolvedBinding(new RangeValidator(68155, 68158), EntryFlags.Unassigned),
			new ResolvedBinding(new IndexComparer(68159), EntryFlags.None),
			new ResolvedBinding(new RangeValidator(68160, 68167), EntryFlags.None, JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(68168, 68175), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(68176, 68184), EntryFlags.None, JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(68185, 68191), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(68192, 68220), EntryFlags.None),
			new ResolvedBinding(new RangeValidator(68221, 68223), EntryFlags.None, JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(68224, 68252), EntryFlags.None),
			new ResolvedBinding(new RangeValidator(68253, 68255), EntryFlags.None, JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(68256, 68287), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(68288, 68295), EntryFlags.None),
			new ResolvedBinding(new IndexComparer(68296), EntryFlags.None, JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(68297, 68326), EntryFlags.None),
			new ResolvedBinding(new RangeValidator(68327, 68330), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(68331, 68342), EntryFlags.None, JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(68343, 68351), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(68352, 68405), EntryFlags.None),
			new ResolvedBinding(new RangeValidator(68406, 68408), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(68409, 68415), EntryFlags.None, JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(68416, 68437), EntryFlags.None),
			new ResolvedBinding(new RangeValidator(68438, 68439), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(68440, 68447), EntryFlags.None, JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(68448, 68466), EntryFlags.None),
			new ResolvedBinding(new RangeValidator(68467, 68471), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(68472, 68479), EntryFlags.None, JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(68480, 68497), EntryFlags.None),
			new ResolvedBinding(new RangeValidator(68498, 68504), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(68505, 68508), EntryFlags.None, JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(68509, 68520), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(68521, 68527), EntryFlags.None, JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(68528, 68607), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(68608, 68680), EntryFlags.None),
			new ResolvedBinding(new RangeValidator(68681, 68735), EntryFlags.Unassigned)
		};
		// Generates 68736 through 68757, starting directly after the last literal span ends at
		// 68735, so coverage stays contiguous.
		for (int offset = 0; offset < 22; offset++)
		{
			// Each value is paired with the value 64 higher through the int array: offset 0 pairs
			// 68736 with 68800, and offset 21 pairs 68757 with 68821; only these generated entries
			// carry EntryFlags.Uppercase and a mapping array.
			entries.Add(new ResolvedBinding(new IndexComparer(68736 + offset), EntryFlags.Uppercase, new int[] { 68800 + offset }));
		}
		// ToArray snapshots the list into 100 entries, 78 literal and 22 generated.
		return entries.ToArray();
	}
}
