/// <summary>
/// Base font handler whose IsFontEnabled returns true when the license reports licensed, and
/// otherwise returns the font's IsUnrestricted value.
/// </summary>
internal abstract class FontHandlerBase : FontHandler2
{
    public virtual void ApplyFont(Aspose.Font.Font font)
    {
        AppConfig.GetInstance().GetLicense().IsLicensed();
    }

    protected bool IsFontEnabled(Aspose.Font.Font font)
    {
        if (AppConfig.GetInstance().GetLicense().IsLicensed())
        {
            return true;
        }

        return font.IsUnrestricted;
    }
}
