/// <summary>
/// Accessor contract for an image-like object that exposes text metadata, creator and document
/// info, edge and position integers, size and layout numbers, a scale, state flags, raw bytes,
/// short values and keyed float lookups. Every float lookup carries its own default.
/// </summary>
internal interface IImageProperties
{
    string GetText();
    string GetTitle();
    string GetAuthor();
    string GetSubject();
    string GetKeywords();
    IItemCollection3 GetCreatorInfo();
    IDocumentInfo GetDocumentInfo();
    int GetVersion();
    IBorderInfo GetBorder();
    IPaddingInfo GetPadding();
    int GetLeft();
    int GetTop();
    int GetRight();
    int GetBottom();
    int GetWidth();
    int GetHeight();
    int GetX();
    int GetY();
    int GetZ();
    int GetIndex();
    int GetCount();
    int GetDepth();
    int GetRank();
    int GetSize();
    int GetOffset();
    int GetStride();
    float GetScale();
    bool IsEnabled();
    bool IsVisible();
    bool IsLocked();
    IStreamSource3 GetColor();
    bool IsDirty();
    byte[] GetBytes();
    short GetShort();
    /// <summary>
    /// Two nullable-short getters sit beside GetShort, so an implementation can report an absent
    /// value as null rather than as a number.
    /// </summary>
    short? GetNullableShort();
    short? GetOptionalShort();
    /// <summary>
    /// The four float lookups each take a defaultValue. They differ only in the key form: a whole
    /// string, a string with a start and a length, a single char, or an integer index.
    /// </summary>
    float GetFloat(string key, float defaultValue);
    float GetFloat(string key, int start, int length, float defaultValue);
    float GetCharFloat(char key, float defaultValue);
    float GetIndexedFloat(int index, float defaultValue);
    float Lerp(float from, float to);
    bool HasKey(string key);
    /// <summary>
    /// GetFlags is overloaded on one or two bool arguments and returns an IStreamLoader either way.
    /// </summary>
    IStreamLoader GetFlags(bool first, bool second);
    IStreamLoader GetFlags(bool first);
    IStyleApplier GetItemAt(int index);
}
