/// <summary>
/// Supplies a kgv renderer built from the first bavg entry.
/// </summary>
internal sealed class FirstItemProvider : SingleTypeProvider
{
    protected override PathPoint CreateRenderer() =>
        new kgv(bavg[0]);
}
