/// <summary>
/// Scriptable DOM interface exposing points and animatedPoints as read-only aajk values.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[ScriptableAttribute]
[DomAttribute]
[ElementKindAttribute(ApiLevel.Public)]
internal interface IPointCollection
{
    [SvgElementAttribute("points")]
    aajk Points { get; }

    [SvgElementAttribute("animatedPoints")]
    aajk AnimatedPoints { get; }
}
