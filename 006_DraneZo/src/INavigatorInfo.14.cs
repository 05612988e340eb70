/// <summary>
/// Navigator-style properties, each exposed under its odl name: plugins, mimeTypes and javaEnabled.
/// </summary>
[ptc]
interface INavigatorInfo
{
    [odl("plugins")]
    IStyleRuleList Plugins { get; }
    [odl("mimeTypes")]
    ICssRuleCollection MimeTypes { get; }
    [odl("javaEnabled")]
    bool JavaEnabled { get; }
}
