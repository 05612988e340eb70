/*
 * Builds a static table of resource entries covering every code from 70413 to 71913. Each entry is
 * a single id or a range, tagged with flags and sometimes a category. The entries are built once
 * as an array. Most of them are listed literally. One block of 32 single-code entries is generated
 * in a loop, and each of those maps to the code 32 places higher.
 */
using System.Collections.Generic;

internal sealed class ResourceRangeTable : ComponentBase<ResourceRangeTable>
{
    /// <summary>
    /// Each entry starts one past where the previous one ends, so entries are in ascending order
    /// with no gaps and no overlaps. Keep that order when editing, and split or merge neighbours
    /// rather than adding codes out of place.
    /// </summary>
    protected override ResourceEntry4[] CreateEntries()
    {
        // The capacity of 100 matches the final size exactly: 67 entries listed here, 32 added by
        // the loop and one final range. Entries marked Unassigned cover stretches with no assigned
        // use. Some None entries also carry EntryCategory.Default, which sets them apart from
        // their neighbours. Adjacent entries can share the same flags and category and still be
        // listed separately.
        List<ResourceEntry4> entries = new List<ResourceEntry4>(100)
        {
            new ResourceEntry4(new ResourceRange(70413, 70414), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(70415, 70416), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(70417, 70418), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(70419, 70440), ResourceFlags.None),
            new ResourceEntry4(new ResourceId(70441), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(70442, 70448), ResourceFlags.None),
            new ResourceEntry4(new ResourceId(70449), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(70450, 70451), ResourceFlags.None),
            new ResourceEntry4(new ResourceId(70452), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(70453, 70457), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(70458, 70459), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(70460, 70468), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(70469, 70470), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(70471, 70472), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(70473, 70474), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(70475, 70477), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(70478, 70479), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceId(70480), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(70481, 70486), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceId(70487), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(70488, 70492), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(70493, 70499), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(70500, 70501), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(70502, 70508), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(70509, 70511), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(70512, 70516), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(70517, 70655), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(70656, 70730), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(70731, 70735), ResourceFlags.None, EntryCategory.Default),
            new ResourceEntry4(new ResourceRange(70736, 70745), ResourceFlags.None),
            new ResourceEntry4(new ResourceId(70746), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceId(70747), ResourceFlags.None, EntryCategory.Default),
            new ResourceEntry4(new ResourceId(70748), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceId(70749), ResourceFlags.None, EntryCategory.Default),
            new ResourceEntry4(new ResourceRange(70750, 70783), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(70784, 70853), ResourceFlags.None),
            new ResourceEntry4(new ResourceId(70854), ResourceFlags.None, EntryCategory.Default),
            new ResourceEntry4(new ResourceId(70855), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(70856, 70863), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(70864, 70873), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(70874, 71039), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(71040, 71093), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(71094, 71095), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(71096, 71104), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(71105, 71113), ResourceFlags.None, EntryCategory.Default),
            new ResourceEntry4(new ResourceRange(71114, 71127), ResourceFlags.None, EntryCategory.Default),
            new ResourceEntry4(new ResourceRange(71128, 71133), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(71134, 71167), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(71168, 71232), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(71233, 71235), ResourceFlags.None, EntryCategory.Default),
            new ResourceEntry4(new ResourceId(71236), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(71237, 71247), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(71248, 71257), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(71258, 71263), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(71264, 71276), ResourceFlags.None, EntryCategory.Default),
            new ResourceEntry4(new ResourceRange(71277, 71295), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(71296, 71351), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(71352, 71359), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(71360, 71369), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(71370, 71423), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(71424, 71449), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(71450, 71452), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(71453, 71467), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(71468, 71471), ResourceFlags.Unassigned),
            new ResourceEntry4(new ResourceRange(71472, 71481), ResourceFlags.None),
            new ResourceEntry4(new ResourceRange(71482, 71487), ResourceFlags.None, EntryCategory.Default),
            new ResourceEntry4(new ResourceRange(71488, 71839), ResourceFlags.Unassigned)
        };

        // The loop covers 71840 through 71871 inclusive, 32 codes, and follows on directly from
        // the range that ends at 71839.
        for (int code = 71840; code <= 71871; code++)
        {
            // Each code gets the CaseMapped flag and a one-element mapping to code + 32. For
            // example, 71840 maps to 71872 and 71871 maps to 71903, and both targets fall in the
            // final range added below.
            entries.Add(new ResourceEntry4(new ResourceId(code), ResourceFlags.CaseMapped, new int[] { code + 32 }));
        }

        // Added after the loop so the array stays in ascending order. The range runs from 71872 to
        // the table's last code, 71913.
        entries.Add(new ResourceEntry4(new ResourceRange(71872, 71913), ResourceFlags.None));
        // Returns a fresh array on each call.
        return entries.ToArray();
    }
}
