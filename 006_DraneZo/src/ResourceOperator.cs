using System.Collections.Generic;

internal sealed class ResourceOperator : AttributeValue2
{
    protected internal override void VisitNode(Attribute3 painter)
    {
    }

    /// <summary>
    /// Builds a new one-rule list on every call, so callers may change it freely.
    /// </summary>
    public override IList<IByteBuffer> GetNodeChain()
    {
        IList<IByteBuffer> rules = new List<IByteBuffer>();
        MarkerCntrExcludingRule rule = new MarkerCntrExcludingRule();
        rule.SetExcludedMarkerCategory(1);
        rules.Add(rule);
        return rules;
    }

    public override string OperatorName
    {
        get { return ToHexString(132); }
    }

    /// <summary>
    /// Writes only its own operator code, since VisitNode keeps no attributes.
    /// </summary>
    public override void WriteTo(Emitter4 emitter)
    {
        emitter.Emit(132);
    }
}
