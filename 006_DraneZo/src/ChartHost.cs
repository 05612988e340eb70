/*
 * Keeps one CodeMap2 that is handed out both as the parser and as the context, next to a list of
 * TwoByteRange subscribers.
 */
using System.Collections.Generic;

internal sealed class ChartHost : RuleSetBase
{
    protected CodeMap2 context;
    internal readonly List<RuleSetBase.TwoByteRange> Subscribers;
    public ChartHost()
    {
        // The map is given this host, so parser and context share one instance.
        context = new CodeMap2(this);
        Subscribers = new List<RuleSetBase.TwoByteRange>();
    }
    public override IObjectIdPool BuildParser()
    {
        return context;
    }
    public IUintConverter GetContext()
    {
        return context;
    }
    public override RuleSetBase.Builder2 CreateBuilder()
    {
        // The builder kind is always Chart.
        return RuleSetBase.Builder2.Chart;
    }
}
