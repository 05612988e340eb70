/// <summary>
/// Runs a scaled render that can be cancelled, and exposes the job output.
/// </summary>
internal interface IRenderJob { aek GetOutput(); IHasType RunRender(IStateStack stack, IRenderContext context, float scale, System.Threading.CancellationToken cancellationToken); }
