/*
 * Handles one registered element kind by suppressing output inside it. Opening flushes the writer,
 * turns suppression on and raises the depth. Closing lowers the depth and turns suppression back
 * off once openCount is back to zero, so nested openings keep output suppressed.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class NullTransform : ResourceScope4
{
    private int openCount;
    internal override string BeginElement(string elementName, string content)
    {
        this.GetDepthTracker().SetSuppressed(true);
        this.GetWriter().Flush();
        this.GetDepthTracker().Increment();
        this.openCount++;
        return content;
    }
    internal override string EndElement(string elementName)
    {
        // Suppression is lifted only when the outermost of these elements closes.
        this.GetDepthTracker().Decrement();
        if (this.openCount > 0)
        {
            this.openCount--;
        }
        if (this.openCount == 0)
        {
            this.GetDepthTracker().SetSuppressed(false);
        }
        return null;
    }
    internal override void RegisterHandlers(System.Collections.Generic.Dictionary<string, ResourceScope4> handlers)
    {
        // Dictionary.Add throws if another handler already uses this key.
        handlers.Add(StringDecoder2.GetString(1580720089), this);
    }
}
