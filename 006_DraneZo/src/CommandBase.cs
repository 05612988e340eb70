internal abstract partial class CommandBase
{
  /// <summary>
  /// Runs the command against the supplied emb context.
  /// </summary>
  public abstract void Execute(emb context);

  /// <summary>
  /// Produces another CommandBase from this one.
  /// </summary>
  public abstract CommandBase Clone();
}
