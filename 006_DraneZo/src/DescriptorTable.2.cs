/*
 * Holds six shared, read-only descriptors created once with the class. All six take the same first
 * and second table strings and differ only in the third, so code that needs one of these variants
 * refers to the matching static field.
 */
using System.Runtime.CompilerServices;

internal sealed class DescriptorTable
{
    /// <summary>
    /// The two leading arguments repeat in every field below; only the last argument tells them
    /// apart.
    /// </summary>
    internal static readonly Descriptor Primary = new Descriptor(StringTable.GetString(517196860), StringTable.GetString(515978665), StringTable.GetString(515993455));

    internal static readonly Descriptor Secondary = new Descriptor(StringTable.GetString(517196860), StringTable.GetString(515978665), StringTable.GetString(515993347));

    internal static readonly Descriptor Tertiary = new Descriptor(StringTable.GetString(517196860), StringTable.GetString(515978665), StringTable.GetString(517196867));

    internal static readonly Descriptor Quaternary = new Descriptor(StringTable.GetString(517196860), StringTable.GetString(515978665), StringTable.GetString(515976266));

    internal static readonly Descriptor Quinary = new Descriptor(StringTable.GetString(517196860), StringTable.GetString(515978665), StringTable.GetString(517196891));

    internal static readonly Descriptor Senary = new Descriptor(StringTable.GetString(517196860), StringTable.GetString(515978665), StringTable.GetString(517196973));
}
