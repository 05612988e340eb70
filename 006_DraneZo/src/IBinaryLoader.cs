/// <summary>
/// TryLoad takes an int and a Stream and reports its success as a bool.
/// </summary>
internal interface IBinaryLoader
{
    bool TryLoad(int p0, System.IO.Stream p1);
}
