/// <summary>
/// Exposes a label string through GetLabel.
/// </summary>
internal interface ILabeled
{
    global::System.String GetLabel();
}
