/*
 * Holds one IConverter for IEditOptions through a getter and setter pair. It does no validation,
 * and null is stored as given.
 */
#nullable disable
using GalnoRas.Editor.Options;

internal sealed class EditOptionsHolder : IEditOptions
{
    private IConverter options;

    public IConverter Options() => this.options;

    public void Options(IConverter value) => this.options = value;
}
