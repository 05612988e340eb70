/// <summary>
/// COM-visible pair of read-only Element4 properties for the previous and next element sibling,
/// each given its script name.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::DomInterface]
[global::Bindable]
[global::ComInterfaceKind(global::VersionLevel.Level3)]
internal interface IElementSiblings
{
    [global::JsName("previousElementSibling")]
    Element4 PreviousElementSibling { get; }

    [global::JsName("nextElementSibling")]
    Element4 NextElementSibling { get; }
}
