/// <summary>
/// Gets and sets an int minimum and an int maximum.
/// </summary>
internal interface IRangeBounds
{
    int GetMinimum();
    void SetMinimum(int value);
    int GetMaximum();
    void SetMaximum(int value);
}
