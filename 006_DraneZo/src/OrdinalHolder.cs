/// <summary>
/// Stores an integer ordinal and passes fixed values 5 and 21 to the base.
/// </summary>
internal sealed class OrdinalHolder : Pair6 {
    private int ordinal;

    public OrdinalHolder(int a)
        : base(5, 21) {
        ordinal = a;
    }
    public int GetOrdinal() => ordinal;
}
