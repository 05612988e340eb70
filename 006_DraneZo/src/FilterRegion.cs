/*
 * Exposes the x, y and z attributes of an SVG point light element as animated numbers, each backed
 * by a FloatTransition created eagerly in the constructor.
 */
using System.Text; 

[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[ScriptableAttribute()]
[TagAttribute("SVGFEPointLightElement")]
[ScopeAttribute(ElementKind.emj)]
sealed class FilterRegion : SvgElement { 

    private readonly FloatTransition xValue; 
    private readonly FloatTransition yValue; 
    private readonly FloatTransition zValue; 

    /// <summary>
    /// All three transitions are created here, so the getters never see null; each is bound to this
    /// element and to a decoded attribute name.
    /// </summary>
    internal FilterRegion(QualifiedName a, DomDocument b) : base(a, b) { 
        xValue = new FloatTransition(this, StringDecoder2.GetString(1580719855)); 
        yValue = new FloatTransition(this, StringDecoder2.GetString(1580719866)); 
        zValue = new FloatTransition(this, StringDecoder2.GetString(1580565699)); 
    } 

    [TagAttribute("x")] 
    public AnimatedNumber X { 
       get { return xValue.__ncb307a60288bfc4318d72642(); } 
    } 

    [TagAttribute("y")] 
    public AnimatedNumber Y { 
       get { return yValue.__ncb307a60288bfc4318d72642(); } 
    } 

    [TagAttribute("z")] 
    public AnimatedNumber Z { 
       get { return zValue.__ncb307a60288bfc4318d72642(); } 
    } 
} 
