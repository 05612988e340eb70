/// <summary>
/// Counter contract exposing the current count and an Advance step that returns an int.
/// </summary>
internal interface ICounter
{
    int GetCount();
    int Advance(int step);
}
