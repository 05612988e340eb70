/*
 * Parse node that holds five output parts set at creation, sends visitors to VisitXzh and dumps
 * its parts in a fixed order. Instances are made only through Create, because the constructor is
 * private. The getters and setters let three parts be swapped after creation, while gbsn and gbso
 * stay fixed.
 */
using System.Runtime.InteropServices;

// ReSharper disable once CheckNamespace
[ComVisible(true)]
[Priority(PriorityLevel.Normal)]
internal sealed class SinkNode : ExcludingRuleBase
{
    private Filter3 gbsl;
    private EscapedNode gbsm;
    private readonly ParseNode gbsn;
    private readonly ParseNode gbso;
    private Converter gbsp;

    /// <summary>
    /// Each argument goes to one field: altNlsDefItFactory to gbso, outItFactory to gbsm,
    /// docItFactory to gbsn, dfltEvalIt to gbsl and param to gbsp.
    /// </summary>
    private SinkNode(DocumentSaver docLoc, ParseNode altNlsDefItFactory, EscapedNode outItFactory, ParseNode docItFactory, Filter3 dfltEvalIt, Converter param)
        : base(docLoc)
    {
        gbso = altNlsDefItFactory;
        gbsm = outItFactory;
        gbsn = docItFactory;
        gbsl = dfltEvalIt;
        gbsp = param;
    }

    internal override string KindName()
    {
        return StringTable5.Lookup(-845065894);
    }

    internal static SinkNode Create(DocumentSaver docLoc, ParseNode altNlsDefItFactory, EscapedNode outItFactory, ParseNode docItFactory, Filter3 dfltEvalIt,
        Converter param)
    {
        return new SinkNode(docLoc, altNlsDefItFactory, outItFactory, docItFactory, dfltEvalIt, param);
    }

    /// <summary>
    /// Accepts the visitor by delegating to the appropriate visit method.
    /// </summary>
    /// <param name="vis">The visitor object.</param>
    public override void Accept(IResultVisitor vis)
    {
        vis.VisitXzh(this);
    }

    /// <summary>
    /// Accepts a visitor.
    /// </summary>
    /// <param name="pv">The visitor.</param>
    protected override void DumpChildren(IndentWriter pv)
    {
        // Writes the parts in the order gbso, gbsm, gbsn, gbsl, gbsp; only gbsp may be null, and
        // it is then left out.
        gbso.Dump(pv);
        gbsm.Dump(pv);
        gbsn.Dump(pv);
        gbsl.Dump(pv);
        if (gbsp != null)
            gbsp.Dump(pv);
    }

    public EscapedNode GetSinkA()
    {
        return gbsm;
    }

    public void SetSinkA(EscapedNode value)
    {
        gbsm = value;
    }

    public Filter3 GetSinkB()
    {
        return gbsl;
    }

    public void SetSinkB(Filter3 value)
    {
        gbsl = value;
    }

    public Converter GetSinkC()
    {
        return gbsp;
    }

    public void SetSinkC(Converter value)
    {
        gbsp = value;
    }
}
