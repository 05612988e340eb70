/// <summary>
/// Doubly linked settings node with gettable and settable Next and Previous, plus Attach.
/// </summary>
interface ISettingsBase
{
    ISettingsBase Next();
    void Next(ISettingsBase p0);
    ISettingsBase Previous();
    void Previous(ISettingsBase p0);
    void Attach(ILayoutApplier p0);
}
