/*
 * Chooses which margin placements serve as primary and secondary targets, then applies two
 * conditional updates before producing an ActionResult. Both Apply methods check aooh() first,
 * paired with the cfhs offset, and then aooj(), paired with the cfht offset. They then return
 * aoor() or aoos(). Margins are fetched anew from aoob on each use.
 */
#pragma warning disable 169

internal sealed class TargetResolver : TargetResolverBase
{
    protected override PagePlacement GetPrimaryTarget()
    {
        // The primary target is cfht, the same placement whose offset ApplyAndBuild pairs with
        // aooj().
        return this.aoob.GetMargins().cfht();
    }

    protected override PagePlacement GetSecondaryTarget()
    {
        return this.aoob.GetMargins().cfhs();
    }

    public override ActionResult ApplyAndBuild()
    {
        if (this.aooh().blwo())
        {
            // aooh() pairs with the secondary placement's offset, and this step runs before the
            // aooj() step.
            this.aooo(this.aoob.GetMargins().cfhs().Offset, this.aooh());
        }
        if (this.aooj().blwo())
        {
            this.aooo(this.aoob.GetMargins().cfht().Offset, this.aooj());
        }
        return this.aoor();
    }

    /// <summary>
    /// Same checks and pairing as ApplyAndBuild, but it calls aooq for each step and ends with aoos
    /// instead of aoor.
    /// </summary>
    public override ActionResult ApplyAndReset()
    {
        if (this.aooh().blwo())
        {
            this.aooq(this.aoob.GetMargins().cfhs().Offset, this.aooh());
        }
        if (this.aooj().blwo())
        {
            this.aooq(this.aoob.GetMargins().cfht().Offset, this.aooj());
        }
        return this.aoos();
    }
}
