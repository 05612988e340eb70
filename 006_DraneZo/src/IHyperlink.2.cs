/// <summary>
/// COM-visible script contract that exposes one read-only href property of type ovg.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::DomAttribute]
[global::DefinitionAttribute]
[global::ComponentVersion(global::AttributeTarget.dw4)]
internal interface IHyperlink
{
    [global::ApiNameAttribute("href")]
    global::ovg Href { get; }
}
