/// <summary>
/// COM-visible lookup whose script-callable getElementById maps a string id to an Element4.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::Bindable]
[global::ComInterfaceKind(global::VersionLevel.Level3)]
internal interface IDocumentLookup
{
    [global::JsName("getElementById")]
    [global::ScriptCallable]
    Element4 GetElementById(string p0);
}
