/// <summary>
/// Abstract source of log sinks; the shared Instance always hands back LogSinkBase.Default.
/// </summary>
internal abstract class ResultProvider
{
    public static readonly ResultProvider Instance = new EmptyResult();

    public abstract LogSinkBase CreateResult();

    private sealed class EmptyResult : ResultProvider
    {
        public override LogSinkBase CreateResult()
        {
            return LogSinkBase.Default;
        }
    }
}
