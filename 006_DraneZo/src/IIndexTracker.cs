/// <summary>
/// Holds an integer index and an integer limit, each of which can be set.
/// </summary>
internal interface IIndexTracker
{
int GetIndex();
void SetIndex(int value);
int GetLimit();
void SetLimit(int value);
} // END interface
