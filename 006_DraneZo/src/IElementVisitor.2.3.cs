/// <summary>
/// Visitor contract with one Visit overload per element type, thirty-six in all, the last taking a
/// SettingsObject. C# picks the overload from the argument's static type at compile time, so a new
/// element type needs a new overload here and in every implementer.
/// </summary>
interface IElementVisitor
{
    void Visit(zqk p0);
    void Visit(jsq p0);
    void Visit(rsw p0);
    void Visit(aht p0);
    void Visit(xcs p0);
    void Visit(jkm p0);
    void Visit(yxy p0);
    void Visit(psf p0);
    void Visit(aart p0);
    void Visit(aapw p0);
    void Visit(cew p0);
    void Visit(kdx p0);
    void Visit(ksv p0);
    void Visit(mhi p0);
    void Visit(hha p0);
    void Visit(hk p0);
    void Visit(yvx p0);
    void Visit(wdp p0);
    void Visit(dlm p0);
    void Visit(pkh p0);
    void Visit(der p0);
    void Visit(gdn p0);
    void Visit(dwf p0);
    void Visit(ecu p0);
    void Visit(boy p0);
    void Visit(hmb p0);
    void Visit(zgu p0);
    void Visit(ray p0);
    void Visit(wtg p0);
    void Visit(qqk p0);
    void Visit(hqj p0);
    void Visit(msb p0);
    void Visit(bnl p0);
    void Visit(gjh p0);
    void Visit(apl p0);
    void Visit(SettingsObject p0);
}
