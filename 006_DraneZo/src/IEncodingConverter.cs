/// <summary>
/// Maps between uint codes, int values and string names, with extra int arguments on one overload
/// each of GetName and GetCode.
/// </summary>
internal interface IEncodingConverter
{
    int ToCode(uint p0);

    string GetName(uint p0, int p1);

    string GetName(uint p0);

    uint GetCode(string p0, int p1);

    int FromCode(string p0);

    uint GetCode(string p0);
}
