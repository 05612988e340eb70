/// <summary>
/// Steps through oeg input from a position passed by reference, returning a bool result.
/// </summary>
internal interface IIndexedMatcher
{
    bool Step(oeg input, ref int position);
}
