/*
 * Console implementation that forwards each argument's ToString result to a log sink, making one
 * sink call per argument. A null or empty argument array produces no output. The unnamed method
 * routes to Warning, WriteInfo routes to Info, and WriteWarning routes to Debug.
 */
using System;

internal sealed class LogForwarder : ObservableModel, IConsole
{
    private readonly LogSinkBase sink;

    public void __ncd51168ddea2987534a18630(params object[] args)
    {
        if (args == null || args.Length < 1)
        {
            return;
        }

        foreach (object arg in args)
        {
            sink.Warning(arg.ToString());
        }
    }

    public void WriteInfo(params object[] args)
    {
        if (args == null || args.Length == 0)
        {
            return;
        }

        foreach (object arg in args)
        {
            // If ToString returns null, a decoded fallback string is logged instead.
            sink.Info(arg.ToString() ?? StringDecoder2.GetString(1580709356));
        }
    }

    public void WriteWarning(params object[] args)
    {
        if (args == null || args.Length == 0)
        {
            return;
        }

        foreach (object arg in args)
        {
            sink.Debug(arg.ToString() ?? StringDecoder2.GetString(1580709356));
        }
    }

    public override Type __n3f812deee7c3ee41e296e983()
    {
        return typeof(IConsole);
    }
}
