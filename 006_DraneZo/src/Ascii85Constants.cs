/// <summary>
/// Powers of 85: 85² = 7225, then 85³ and 85⁴, each built from the field before it.
/// </summary>
internal static class Ascii85Constants
{
    public static readonly long Base85Squared = 7225L;
    public static readonly long Base85Cubed = Base85Squared * 85L;
    public static readonly long Base85Fourth = Base85Cubed * 85L;
}
