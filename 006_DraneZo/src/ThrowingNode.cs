/*
 * Base operator that exposes a per-thread array of fifteen operator instances through GetItems. It
 * refuses direct execution: Execute always throws, with a looked-up message followed by the
 * runtime type name.
 */
using System;
using System.Linq;

[Serializable]
internal class ThrowingNode : ActionBase2
{
    /// <summary>
    /// ThreadLocal gives each thread its own set of instances, built the first time that thread
    /// reads Value.
    /// </summary>
    private static System.Threading.ThreadLocal<ActionBase2[]> operators = new System.Threading.ThreadLocal<ActionBase2[]>(() => new ActionBase2[]
    {
        new FlushRule(),
        new GraphicsOperator2(),
        new GraphicsOperator3(),
        new PathFillOperation(),

        new FillAlternateCommand(),
        new HitTestAction(),
        new GraphicsOperator7(),
        new GraphicsOperator8(),

        new MatrixRestoreCommand(),
        new CallStackRewriter(),
        new GraphicsOperator11(),
        new GraphicsOperator12(),

        new DefaultSerializer(),
        new NamedFilterComponent(),
        new GraphicsOperator15()
    });

    public override ActionBase2[] GetItems() => operators.Value;

    public override bool Execute(EvalStack a) => throw new Exception(StringTable5.Lookup(-845034711) + GetType()?.ToString());

    protected bool IsTerminal(EvalStack a) => a.GetDevice().GetContext() is ReportGraphicsContext;
}
