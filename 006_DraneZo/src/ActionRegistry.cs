/*
 * Keeps a table of action instances for each thread and hands it out through GetActions. The
 * registry itself is not meant to run, so Execute always throws.
 */
using System;
using System.Threading;

[Serializable()]
internal class ActionRegistry : ActionBase2
{
	/// <summary>
	/// ThreadLocal builds a fresh array of new instances the first time each thread reads Value, so
	/// no action object is shared between threads; the position of each entry is fixed by this
	/// initializer.
	/// </summary>
	private static ThreadLocal<ActionBase2[]> actions = new ThreadLocal<ActionBase2[]>(() => new ActionBase2[] {
						   new NoOpOperator(),
						   new PointFConverter(),
						   new SwapOperation2(),
						   new ContentOperator4(),
						   new TranslateCommand(),
						   new ContentOperator6(),
						   new ContentOperator7(),
						   new ContentOperator8(),
						   new KeywordOperator(),
						   new ArcShape(),
						   new ContentOperator11(),
						   new ContentOperator12(),
						   new ContentOperator13(),
						   new CurveToAction(),
						   new ContentOperator15(),
						   new HintingMarker(),
						   new ContentOperator17(),
						   new ContentOperator18(),
						   new CommitOperation(),
						   new MatrixTransformRecord(),
						   new TextRun(),
						   new ContentOperator22(),
						   new ContentOperator23(),
						   new ContentOperator24(),
						   new ContentOperator25(),
						   new GraphicsPathSurrogate(),
						   new GraphicsPathOperator(),
						   new PassThroughHandler(),
						   new ContentOperator29(),
						   new ContentOperator30(),
						   new ContentOperator31(),
						   new UnrestrictedFilter(),
						   new ContentOperator33(),
						   new ContentOperator34(),
						   new ContentOperator35(),
						   new TextPositionOperator(),
						   new ContentOperator37(),
						   new ContentOperator38(),
						   new ContentOperator39()
					   });

	/// <summary>
	/// Returns the same array on every call from one thread, so a caller that changes an element
	/// changes it for later callers on that thread.
	/// </summary>
	public override ActionBase2[] GetActions()
	{
		return actions.Value;
	}

	public override bool Execute(EvalStack sinkProvider)
	{
		// Reaching this means the registry was run as an ordinary action; the message names the
		// runtime type, which may be a subclass.
		throw new Exception("Type is mistaken. Actual type is " + this.GetType());
	}
}
