/// <summary>
/// COM-visible CSSKeyframeRule that exposes a keyframe's key text and style declaration.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[lda]
[odl("CSSKeyframeRule")]
[pmt(kar.All)]
internal interface ICssKeyframeRule : ICssRule2
{
    string KeyText { get; }
    ICssStyleDeclaration Style { get; }
}
