/// <summary>
/// Abstract paint step applied to a uaq target, with a flag selecting fill.
/// </summary>
internal abstract class PaintOperation
{
    internal abstract void Paint(uaq target, bool fill);
}
