/// <summary>
/// Maps uint color codes to names and indexes and back, with overloads taking a delta or an
/// opacity.
/// </summary>
internal interface ICodeMap
{
    int GetIndex(uint hexColor);


    string GetName(uint hexColor,
        int delta);

    string GetName(uint color);


    uint GetCode(
        string name, int opacity);

    int GetIndex(string name);


    uint GetCode(string name);
}
