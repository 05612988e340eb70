/// <summary>
/// Counter read by GetValue and changed through Increment, which takes and returns an int.
/// </summary>
internal interface ICounter4
{
    int GetValue();
    int Increment(int p0);
}
