/*
 * Abstract provider of a short value per IWritable2, with a shared Default instance whose answer
 * ignores the argument.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComPolicy(CompatibilityMode.Enabled)]
internal abstract class ValueProvider3
{
    public abstract short GetValue(IWritable2 writable);

    public static readonly ValueProvider3 Default = new DefaultValueProvider();

    private sealed class DefaultValueProvider : ValueProvider3
    {
        public override short GetValue(IWritable2 writable)
        {
            // Constant; writable is never read, so even null yields 1.
            return 1;
        }
    }
}
