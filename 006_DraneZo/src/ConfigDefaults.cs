/*
 * Holds shared static defaults: a zero-valued Kind and a name list taken once from
 * CommonHelpers.GetFontFolders.
 */
using System.Collections.Generic;

#pragma warning disable CS1591

internal sealed partial class ConfigDefaults
{
    public static ConfigDefaults.Kind DefaultKind = default(ConfigDefaults.Kind);
    public static readonly System.Collections.Generic.IList<string> DefaultNames = CommonHelpers.GetFontFolders();
}
