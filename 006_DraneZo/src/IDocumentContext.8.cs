/// <summary>
/// Context contract for a document part. It has an owner, a settable name, path and label,
/// settings, start and end wqf values, a count, root, content, fonts and a buffer, and it can
/// resolve against an owner.
/// </summary>
internal interface IDocumentContext
{
    aawk GetOwner();
    string GetName();
    void SetName(string name);
    tta GetSettings();
    string GetPath();
    void SetPath(string path);
    string GetLabel();
    void SetLabel(string label);
    wqf GetStart();
    wqf GetEnd();
    int GetCount();
    IGraphicsContext2 GetRoot();
    IObjectTable GetContent();
    IFontCollection GetFonts();
    ContentRef GetBuffer();
    jvj GetContext();
    pch Resolve(aawk owner);
}
