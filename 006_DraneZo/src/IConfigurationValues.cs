/// <summary>
/// Five int values named left, top, right, bottom and depth, each with a getter and setter, plus a
/// caption string with its own getter and setter.
/// </summary>
internal interface IConfigurationValues
{
    int GetLeftValue();

    void SetLeftValue(int p0);

    int GetTopValue();

    void SetTopValue(int p0);

    int GetRightValue();

    void SetRightValue(int p0);

    int GetBottomValue();

    void SetBottomValue(int p0);

    int GetDepthValue();

    void SetDepthValue(int p0);

    string GetCaption();

    void SetCaption(string p0);
}
