/*
 * Stream node over a FileStream: the base gets 0, then bpvz receives this node and the stream.
 */
using System.IO;

internal sealed class FileStreamNode : StreamWrapper3

{

    public FileStreamNode(FileStream fileStream)

        : base(0)

    {

        InitializeStream(this, fileStream);

    }

    protected static void InitializeStream(FileStreamNode node, FileStream fileStream)

    {

        bpvz(node, fileStream);

    }

}
