/// <summary>
/// A checkbox field whose transparent color override always returns
/// System.Drawing.Color.Transparent.
/// </summary>
internal sealed class TransparentCheckboxField : DraneZo.Forms.CheckboxField
{
    internal override System.Drawing.Color GetTransparentColor() 
    { 
        return System.Drawing.Color.Transparent; 
    }
}
