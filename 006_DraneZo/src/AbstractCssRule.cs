/// <summary>
/// Re-declares the inherited method that takes a giu as abstract, so every concrete rule must
/// implement it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Internal)]
internal abstract class AbstractCssRule : aba
{
    public abstract override void __na97593e4e9edb3c473670d57(giu context);
}
