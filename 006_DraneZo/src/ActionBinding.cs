/*
 * Keeps the string and ReportElement given to the constructor in inherited fields. Both ModelBase
 * overrides have empty bodies, so calling them has no effect.
 */
using System.Xml.Serialization;

internal sealed class ActionBinding : ModelBase
{
    #region Constructors.

    public ActionBinding(string theXML, ReportElement objectSerializer)
    {
        this.eqwd = theXML;
        this.target = objectSerializer;
    }

    #endregion

    #region Methods of ModelBase
    public override void __nf63639a1497252807e5ada94(ReportElement objectSerializer)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
    }
    #endregion
}
