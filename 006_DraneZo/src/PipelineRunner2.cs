/*
 * Runs a queue of header actions over a byte array, inflating the data once for each action whose
 * title matches one decoded string, and returns the last result.
 */
using System.Collections.Generic;

internal static class PipelineRunner2
{
    private static readonly object syncRoot = new();
    public static byte[] ApplyFilters(byte[] fileBytes, Queue<ResourceHeader> redactionActions)
    {
        byte[] result = fileBytes;
        // The caller's queue is drained completely; actions with other titles are dequeued and
        // ignored, and an empty queue returns the input array itself.
        while (redactionActions.Count != 0)
        {
            ResourceHeader action = redactionActions.Dequeue();
            if (action.Title == StringDecoder2.GetString(1580290762))
            {
                // The static syncRoot lets only one thread at a time run Inflate from this method.
                lock (PipelineRunner2.syncRoot)
                {
                    result = DeflateHelper.Inflate(result);
                }
            }
        }
        return result;
    }
}
