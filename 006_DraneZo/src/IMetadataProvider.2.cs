/*
 * Container node that also gives an snw script, its name, version, namespace, prefix, URI, locale
 * and title, its template, config, data and form names, and nested style sections looked up by
 * packet name.
 */
#pragma warning disable
internal interface IMetadataProvider : IContainerNode, cbz
{
    snw GetScript();
    string GetName();
    string GetVersion();
    FontEntryMap<string, FontEntryMap<string, IStyleContext2>> GetSections();
    string GetNamespace();
    string GetPrefix();
    string GetUri();
    string GetLocale();
    string GetTemplateName();
    string GetConfigName();
    string GetDataName();
    string GetFormName();
    string GetTitle();
    FontEntryMap<string, IStyleContext2> GetSection(string packetName);
}
