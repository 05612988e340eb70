/// <summary>
/// Reads and sets an integer position, and reads a double factor.
/// </summary>
internal interface ICursorState
{
    int GetPosition();

    void SetPosition(int position);

    double GetFactor();
}
