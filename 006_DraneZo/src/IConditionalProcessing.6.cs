/// <summary>
/// Scriptable DOM interface exposing the SVG conditional-processing attributes requiredFeatures,
/// requiredExtensions and systemLanguage as read-only iiv values.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[ScriptableAttribute]
[DomAttribute]
[ElementKindAttribute(ApiLevel.Public)]
internal interface IConditionalProcessing
{
    [SvgElementAttribute("requiredFeatures")]
    iiv RequiredFeatures { get; }

    [SvgElementAttribute("requiredExtensions")]
    iiv RequiredExtensions { get; }

    [SvgElementAttribute("systemLanguage")]
    iiv SystemLanguage { get; }
}
