/// <summary>
/// Applies the context's format to the current handler. It passes ccdz() when cceb() is true, the
/// palette colour for ccea() when the handler reports hdc, and ccea() through caez otherwise.
/// </summary>
internal sealed class FormattingApplier : GuardedOperation
{
    protected override void Execute()
    {
        wpy format = GetContext() as wpy;
        if (format.cceb())
        {
            GetCurrentHandler().clhd().cafg(format.ccdz());
        }
        else if (GetCurrentHandler().clhu(PropertyKey3.hdc))
        {
            GetCurrentHandler().clhd().cafg(ColorPalette4.GetColor(format.ccea()));
        }
        else
        {
            GetCurrentHandler().clhd().caez(format.ccea());
        }
    }
}
