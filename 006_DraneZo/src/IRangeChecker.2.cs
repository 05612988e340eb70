/// <summary>
/// Overloads Equals with an int start and end, returning a bool.
/// </summary>
internal interface IRangeChecker
{
    bool Equals(int start, int end);
}
