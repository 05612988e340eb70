/// <summary>
/// Three read-only members tagged with the ElementName names plugins, mimeTypes and javaEnabled.
/// </summary>
[global::nic]
internal interface IBrowserInfo
{
    [ElementName("plugins")]
    pwx Plugins { get; }

    [ElementName("mimeTypes")]
    IStyleRuleList MimeTypes { get; }

    [ElementName("javaEnabled")]
    bool JavaEnabled { get; }
}
