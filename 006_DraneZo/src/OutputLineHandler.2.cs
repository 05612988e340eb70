/*
 * Receives process output through a delegate-style entry point, picks the real sender and event
 * arguments, and forwards each non-empty line to the stored ProcessLogger.
 */
using System.Diagnostics;

internal sealed class OutputLineHandler : DelegateBase
{
    public ProcessLogger Sink;

    public OutputLineHandler(ProcessLogger logger)
      : base(2, 0)
    {
        this.Sink = logger;
    }

    public override object InvokeOutputHandler(double senderValue, object sender, double argsValue, object args)
    {
        // Whenever an argument is the bmxv marker object, its paired double is boxed and used in
        // its place.
        DataReceivedEventArgs e = (DataReceivedEventArgs)((args == RuntimeHelpers.bmxv) ? ((object)argsValue) : args);
        object source = (sender == RuntimeHelpers.bmxv) ? ((object)senderValue) : sender;
        this.ForwardLine(source, e);
        return null;
    }

    public void ForwardLine(object sender, DataReceivedEventArgs e)
    {
        string data = e.Data;
        // Null and empty lines are dropped, so the logger only receives lines with text.
        if (data != null && data != string.Empty)
        {
            this.Sink.__ned89348cf8a323982d4aab70(RuntimeHelpers.bmyv(data, StringTable.bcuv(515997898)), null);
        }
    }
}
