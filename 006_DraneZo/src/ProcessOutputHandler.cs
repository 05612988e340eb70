/*
 * Passes each non-empty line of process output to the host OutputStream, after StringOps.ahhf
 * joins it with a string from StringDecoder2.
 */
using System.Diagnostics;

internal sealed class ProcessOutputHandler : ArgumentDispatcher {
    public OutputStream Host;
    public ProcessOutputHandler(OutputStream host) : base(2, 0) {
        Host = host;
    }
    public override object CallTwo(double firstNumber, object firstArgument, double secondNumber, object secondArgument) {
        // When an object slot equals StringOps.ahgf, the value is taken from the paired number
        // slot instead.
        DataReceivedEventArgs eventArgs = secondArgument == StringOps.ahgf ? (DataReceivedEventArgs)(object)secondNumber : (DataReceivedEventArgs)secondArgument;
        object sender = firstArgument == StringOps.ahgf ? (object)firstNumber : firstArgument;
        HandleOutputLine(sender, eventArgs);
        return null;
    }
    public void HandleOutputLine(object sender, DataReceivedEventArgs args) {
        string line = args.Data;
        // Null and empty lines are dropped, so nothing reaches the host for them.
        if (line != null ? line != string.Empty : false) {
            Host.__nf4e16f0ff4fbfd2fb76da52e(StringOps.ahhf(line, StringDecoder2.GetString(1580706464)), null);
        }
    }
}
