/// <summary>
/// Supplies an IFrame through GetProcessor and a label string through GetLabelText.
/// </summary>
internal interface IDisplayProvider
{
    IFrame GetProcessor();
    string GetLabelText();
}
