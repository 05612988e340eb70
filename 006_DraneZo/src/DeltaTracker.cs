/*
 * Records command positions whose argument must be the distance to a later command count;
 * positions recorded before Flush are queued, and Flush reads the count and depth from a
 * CommandBuffer and patches them.
 */
using System.Collections.Generic;

internal sealed class DeltaTracker
{

    private List<int> pendingPositions;

    private int commandCount = int.MinValue;

    private int currentDepth = int.MinValue;

    public DeltaTracker()
    { 
    }

    internal int GetFirstValue() { return currentDepth; }

    public void Record(int a, CommandBuffer b)
    {
        // int.MinValue marks that Flush has not run yet; after Flush reads a count of 10,
        // recording position 4 writes 6 at once.
        if (commandCount == int.MinValue)
        {
            if (pendingPositions == null) { pendingPositions = new List<int>(); }
            pendingPositions.Add(a);
            return;
        }
        b.SetCommandArgument(a, commandCount - a); 
    }

    public void Flush(CommandBuffer a)
    { 
        currentDepth = a.GetCurrentDepth();
        commandCount = a.GetCommandCount();
        if (pendingPositions != null)
        {
            foreach (int i in pendingPositions)
            {
                a.SetCommandArgument(i, commandCount - i);
            }
            pendingPositions = null;
        }
    }
}
