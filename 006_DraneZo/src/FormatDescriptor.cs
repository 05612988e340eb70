/*
 * Describes a format whose name comes from the string table; its applicability check calls into
 * the buffer, then always accepts.
 */
using System;

[Serializable]
internal sealed class FormatDescriptor : mfg
{
    /// <inheritdoc/>
    public override string GetFormatName()
    {
        return StringTable2.GetString2(2121813510);
    }

    /// <inheritdoc/>
    public override bool IsApplicable(Container buffer)
    {
        buffer.__nc0c9449ad67b969f3c551434().__n2161f4a0465933a0408f3c2d();
        return true;
    }
}
