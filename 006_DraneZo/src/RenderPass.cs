/// <summary>
/// Applies the position, size and alignment of the current item's bounds to the drawing target.
/// </summary>
internal sealed class RenderPass : PenStyleBase
{
    #region RenderPass_Methods
    protected override void ApplyBounds()
    {
        ItemBounds c = (this.eeod() as ItemBounds);
        // The final flag is true only when the item's alignment is Alignment.afi.aje.
        this.eeoe().cmpf(c.ajok(), c.ajol(), new System.Drawing.SizeF(c.bnfn(), c.bnfo()), c.ajom() == Alignment.afi.aje);
    }
    #endregion
}
