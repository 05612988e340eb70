/// <summary>
/// Holds a Dimension size that can be read and set, and exposes a RawValue.
/// </summary>
internal interface IChildrenSource
{
    void SetSize(Dimension size);

    Dimension GetSize();

    RawValue GetRawValue();
}
