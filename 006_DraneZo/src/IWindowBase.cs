/// <summary>
/// COM-visible contract that exposes a read-only document property typed IDocumentWindow.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::DefinitionAttribute]
[global::ComponentVersion(global::AttributeTarget.dw4)]
internal interface IWindowBase
{
    [global::ApiNameAttribute("document")]
    global::IDocumentWindow Document { get; }

}
