/// <summary>
/// An action type with a fixed type name that passes itself to cqmx on Initialize and does nothing
/// on load or save.
/// </summary>
internal sealed class KeywordToken70 : ActionBase3
{
    public override string GetTypeName() => StringTable5.Lookup(-844678529);

    public override void Initialize() => this.cqmx(this);

    public override void OnLoad(ChangeArgs args)
    {
    }

    public override void OnSave(ChangeArgs args)
    {
    }
}
