/// <summary>
/// Tracks an integer count that can be set, typed by a reference-type parameter, and can be reset.
/// </summary>
internal interface ICounter4<T> where T : class
{
int GetCount();
void SetCount(int count);
void Reset();
} // END interface
