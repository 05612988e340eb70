/// <summary>
/// Defines a three-phase Begin/Update/End callback over Event2 values and two implementations. NoOp
/// is a shared instance that ignores every call. Create returns a visitor that passes each event,
/// in any phase, together with its IScheduler to LoggerExtensions.LogErrorDetail.
/// </summary>
internal abstract class NodeVisitor : FactoryBase
{
    public abstract void Begin(Event2 paintOperator);

    public abstract void Update(Event2 paintOperator);

    public abstract void End(Event2 paintOperator);

    /// <summary>
    /// A single shared instance; NullVisitor holds no state, so one object serves every caller.
    /// </summary>
    public static readonly NodeVisitor NoOp = new NullVisitor();

    public static NodeVisitor Create(IScheduler pattern)
    {
        return new ForwardingVisitor(pattern);
    }

    private sealed class ForwardingVisitor : NodeVisitor
    {
        private readonly IScheduler scheduler;

        public ForwardingVisitor(IScheduler pattern)
        {
            scheduler = pattern;
        }

        public override void Begin(Event2 paintOperator)
        {
            LoggerExtensions.LogErrorDetail(scheduler, paintOperator);
        }

        public override void Update(Event2 paintOperator)
        {
            LoggerExtensions.LogErrorDetail(scheduler, paintOperator);
        }

        public override void End(Event2 paintOperator)
        {
            LoggerExtensions.LogErrorDetail(scheduler, paintOperator);
        }
    }

    private sealed class NullVisitor : NodeVisitor
    {
        public override void Begin(Event2 paintOperator)
        {
        }

        public override void Update(Event2 paintOperator)
        {
        }

        public override void End(Event2 paintOperator)
        {
        }
    }
}
