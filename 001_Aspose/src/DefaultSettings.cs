/*
 * Wraps the settings from ConfigSource.thz() as a KeyWrapper, optionally passing a banded flag.
 */
using Aspose.Cells;
using Aspose.Cells.Rendering;
using Aspose.Cells.Utility;

internal sealed class DefaultSettings : KeyWrapper
{
    public DefaultSettings() : base(ConfigSource.thz())
    {
    }
    public DefaultSettings(bool banded) : base(ConfigSource.thz(), banded)
    {
    }
}
