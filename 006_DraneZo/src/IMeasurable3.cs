/// <summary>
/// Named measurable with a default size, a factory that takes a size, and offset and spacing
/// between two indices.
/// </summary>
internal interface IMeasurable3 {
    string GetName();
    IMeasurable3 CreateNew(float size);
    float GetDefaultSize();
    float GetOffset(int first, int second);
    float GetSpacing(int first, int second);
}
