/// <summary>
/// Profile that exposes a header, a validity check, version, name, description, color space and
/// data.
/// </summary>
internal interface IProfile
{
    yci GetHeader();
    bool IsValid();
    string GetVersion();
    jtd GetData();
    string GetName();
    string GetDescription();
    string GetColorSpace();
}
