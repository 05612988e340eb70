/// <summary>
/// Options contract: CreateFormatter takes four bool flags, ApplyOptions takes a name-keyed Options
/// dictionary and returns a bool, and Apply, SetHandler and several bool status checks complete it.
/// </summary>
internal interface IExportOptions
{
    fzi CreateFormatter(bool p0, bool p1, bool p2, bool p3);
    void Apply();
    bool IsEnabled();
    bool IsValid();
    bool HasChanges();
    void SetHandler(huu p0);
    bool ApplyOptions(System.Collections.Generic.Dictionary<string, Options> p0);
    bool IsReady();
    bool IsComplete();
}
