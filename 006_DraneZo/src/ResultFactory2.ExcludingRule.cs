/*
 * Rule object created from a DocumentSaver through Create; it names its kind from the string
 * table, dispatches itself to the visitor's matching method and returns its child view as the
 * result list.
 */
using System.Runtime.InteropServices;


[ComVisible(true), Priority(PriorityLevel.Medium)]
internal sealed partial class ResultFactory2 : ExcludingRuleBase
{

    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetKindName()
    {
        return StringTable5.Lookup(-845063056);
    }


    internal static ResultFactory2 Create(DocumentSaver saver)
    {
        return new ResultFactory2(saver);
    }

    public override void Accept(IResultVisitor visitor)
    {
        visitor.__n0791e81260cda90e5a2cf2b0(this);
    }

    public NodeList3 ToResult()
    {
        return GetChildView();
    }
}
