/// <summary>
/// Declares four parameterless float-returning methods, one for each side: left, top, right and
/// bottom.
/// </summary>
internal interface IBounds
{
    float Left();
    float Top();
    float Right();
    float Bottom();
}
