/// <summary>
/// COM-visible, scriptable element class deriving from wci that holds a single private ymc field
/// named elements.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[ScriptableAttribute]
[SvgElementAttribute("HTMLFieldSetElement")]
[ElementKindAttribute(ApiLevel.Internal)]
internal sealed class HTMLFieldSetElement : wci
{
    private ymc elements;
}
