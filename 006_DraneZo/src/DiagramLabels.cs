/// <summary>
/// Value type bundling five independent string fields, each null by default.
/// </summary>
struct DiagramLabels
{
    public string Label1;
    public string Label2;
    public string Label3;
    public string Label4;
    public string Label5;
}
