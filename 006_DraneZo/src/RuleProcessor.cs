/// <summary>
/// Accepts messages whose gfnr() is an aajz; on release it forwards only when the aopx check
/// passes, otherwise it calls efft and stops.
/// </summary>
internal sealed class RuleProcessor : MessageDispatcher
{
    public override bool HandleMessage(ActionArgs cssRule)
    {
        return cssRule.gfnr() is aajz;
    }

    public override void HandleRelease(ActionArgs cssRule)
    {
        if (!cssRule.gfnt().bqqb().aopx().__nd51c291022cb5f2c876a81ad(cssRule.gfnr().eloi()))
        {
            cssRule.gfnr().eloq().efft();
            return;
        }
        Forward(cssRule);
    }
}
