/// <summary>
/// Single-call painter from an lbd source onto a wyf target.
/// </summary>
internal interface IPainter3
{
    void Paint(lbd source, wyf target);
}
