/// <summary>
/// Union returns an llr, while Combine takes a third llr argument instead of returning one.
/// </summary>
internal interface IRangeCombiner
{
    global::llr Union(global::llr first, global::llr second);
    void Combine(global::llr first, global::llr second, global::llr result);
}
