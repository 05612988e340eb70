/*
 * Sends an array of utk items along with a mur and an IGraphicsSession, and takes a
 * CancellationToken so a caller can stop the send.
 */
using System.Threading;

internal interface IBatchSender
{
    void SendBatch(mur p0, utk[] p1, IGraphicsSession p2, CancellationToken p3);
}
