/*
 * Holds a string built by joining three long values and hands equality to an invoker and stream
 * from ResourceStore.
 */
using System.IO;

internal struct SerializedKey {
    private string value;
    private SerializedKey(
        long first = 7223016174935324260L, long second = 8234333628743876016L, long third = 2706622024621293743L) {this.value = first.ToString() + second.ToString() + third.ToString();}
    public override bool Equals(object? obj)
    {
        object[] arguments = new object[2];
        arguments[0] = this;
        arguments[1] = obj;
        DynamicInvoker invoker = ResourceStore.ghtm();
        Stream stream = ResourceStore.ghtk();
        try
        {
            return (bool)invoker.adzt(stream, "i?'-_)&O<i", arguments);
        }
        finally
        {
            // Runs in finally, so the first argument is copied back into this after the call, even
            // if the call throws.
            this = (SerializedKey)arguments[0];
        }
    }
}
