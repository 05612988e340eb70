/*
 * Prints process output lines to the console: CallTwo unpacks its two dispatcher slots into a
 * sender and DataReceivedEventArgs, using the double value wherever the object is
 * StringOps.Missing, and passes both to WriteLine.
 */
using System;
using System.Diagnostics;

internal sealed class DataHandler : ArgumentDispatcher {
    public static DataHandler Instance;

    public override object CallTwo(double firstValue, object firstArgument, double secondValue, object secondArgument) {
        DataReceivedEventArgs e = secondArgument == StringOps.Missing ? (DataReceivedEventArgs)(object)secondValue : (DataReceivedEventArgs)secondArgument;
        object sender = firstArgument == StringOps.Missing ? (object)firstValue : firstArgument;
        this.WriteLine(sender, e);
        return null;
    }

    public void WriteLine(object sender, DataReceivedEventArgs args) {
        string text = args.Data;
        // Null Data, which marks the end of the stream, and empty lines are skipped.
        if (text != null && text != string.Empty) {
            Console.WriteLine(text);
        }
    }
}
