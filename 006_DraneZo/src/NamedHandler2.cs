/*
 * Stores a name and a target element; its element override and Reset both do nothing.
 */
using System.Xml.Schema;
sealed class NamedHandler2 : ModelBase
{
    public NamedHandler2(string name, ReportElement element)
    {
        this.name = name;
        this.target = element;
    }
    public override void __nf63639a1497252807e5ada94(ReportElement a)
    {
    }
    public override void Reset()
    {
    }
}
