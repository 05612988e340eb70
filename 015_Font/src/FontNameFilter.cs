/*
 * Rejects a font unless it is enabled or its name begins with one of nameParts, reporting the
 * refusal through LicenseGuard with the font name and the joined parts.
 */
using System.Collections.Generic;
using System.Text;

internal class FontNameFilter : FontHandlerBase
{
    protected List<string> nameParts;

    protected string joinedName;

    protected virtual string BuildName()
    {
        // The joined text is cached on the first call, so later changes to nameParts are not
        // reflected.
        if (joinedName == null)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < nameParts.Count; i++)
            {
                builder.Append(nameParts[i]);
                if (i != nameParts.Count - 1)
                {
                    builder.Append(StringDecoder.GetString(1905222532));
                }
            }
            joinedName = builder.ToString();
        }
        return joinedName;
    }

    public override void ApplyFont(Aspose.Font.Font font)
    {
        CheckAndReport(font, font.FontName);
    }

    protected void CheckAndReport(Aspose.Font.Font font, string fontName)
    {
        if (IsFontEnabled(font))
        {
            return;
        }

        if (IsExcluded(fontName))
        {
            return;
        }

        LicenseGuard.ThrowRestrictionError(ErrorCodes.InvalidFontFormat, new object[] { fontName, BuildName() });
    }

    protected virtual bool IsExcluded(string fontName)
    {
        // A null or empty name never counts as excluded, so such a font is reported unless it is
        // enabled.
        if (string.IsNullOrEmpty(fontName))
        {
            return false;
        }

        foreach (string part in nameParts)
        {
            // StartsWith(string) compares case-sensitively using the current culture.
            if (fontName.StartsWith(part))
            {
                return true;
            }
        }
        return false;
    }
}
