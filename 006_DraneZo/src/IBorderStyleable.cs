/// <summary>
/// Sets a border on an element, with or without an explicit width.
/// </summary>
internal interface IBorderStyleable
{
    void SetBorder(BorderSpec border);
    void SetBorder(BorderSpec border, float width);
}
