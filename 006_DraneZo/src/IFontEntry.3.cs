/// <summary>
/// Exposes a gjn.gjv kind and a settable btg value.
/// </summary>
internal interface IFontEntry
{
    gjn.gjv GetKind();

    btg GetValue();

    void SetValue(btg value);
}
