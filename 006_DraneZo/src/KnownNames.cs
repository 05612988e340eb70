/// <summary>
/// Nests a static table of four DefaultFont values, each built from a StringTable5 lookup when
/// KnownNameTable is statically initialized.
/// </summary>
internal sealed class KnownNames
{

    internal static class KnownNameTable
    {
        public static readonly DefaultFont KeyOne = new DefaultFont(StringTable5.Lookup(-843757327));

        public static readonly DefaultFont KeyTwo = new DefaultFont(StringTable5.Lookup(-843743851));

        public static readonly DefaultFont KeyThree = new DefaultFont(StringTable5.Lookup(-843743832));

        public static readonly DefaultFont KeyFour = new DefaultFont(StringTable5.Lookup(-843743668));
    }
}
