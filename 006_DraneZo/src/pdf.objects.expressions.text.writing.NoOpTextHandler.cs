/*
 * Model that stores the given name and element, marks itself active, and leaves both overridden
 * methods empty, so calls to them through the base type do nothing.
 */
using System.Xml.Serialization;

internal sealed class NoOpTextHandler
:
ModelBase
{
    public
    NoOpTextHandler(

    string name,
    ReportElement element)
    {
        this
        .eqwd =

        name;

        this
        .target =

        element;

        this
        .isActive =

        true;
    }

    public
    override
    void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public
    override
    void __nb8defe3c7382b964bf469f5e()
    {
    }
}
