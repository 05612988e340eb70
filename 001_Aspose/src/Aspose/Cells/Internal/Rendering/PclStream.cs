/*
 * Buffers PCL output in memory under a name, so it can be defined once and run later by that name.
 * The constructor writes the stream header into the buffer before anything else, and operators
 * written to the stream afterwards are appended to it. Write copies the whole buffer to another
 * writer wrapped in BeginStream with the name, ReadStream with the byte length, the raw data and
 * EndStream.
 */
using System;
using System.Collections.Generic;

using System.IO;

namespace Aspose.Cells.Internal.Rendering
{
    /// <summary>
    /// Represents a named PCL stream held in memory.
    /// </summary>
    internal class PclStream : PclWriter
    {
        private MemoryStream mInnerStream;
        private byte[] mBytesName;

        internal PclStream(String name)
        {
            this.mBytesName = PclUtil.StringToBytes(name);
            this.mInnerStream = new MemoryStream();
            // The inherited binary writer targets the memory buffer, so everything written to this
            // PclStream lands there.
            this.mBinarywriter = new BinaryWriter(this.mInnerStream);
            this.Prepare();
        }

        private void Prepare()
        {
            PclStreamHeader streamHeader = new PclStreamHeader();
            streamHeader.Write(this);
        }

        internal byte[] BytesName
        {
            get { return this.mBytesName; }
        }

        internal void Write(PclWriter outWriter)
        {
            byte[] content = this.mInnerStream.ToArray();
			PclOperator beginStreamOperator = new PclOperator(PclOperatorType.BeginStream, new System.Collections.Generic.List<PclAttribute>());
            beginStreamOperator.AddAttribute(new PclAttribute(PclAttributeType.StreamName, this.mBytesName));
            beginStreamOperator.Write(outWriter);

            PclOperator readStreamOperator = new PclOperator(PclOperatorType.ReadStream, new System.Collections.Generic.List<PclAttribute>());
            // The length counts every buffered byte, header included.
            readStreamOperator.AddAttribute(new PclAttribute(PclAttributeType.StreamDataLength, content.Length));
            readStreamOperator.Write(outWriter);

            PclEmbeddedData streamContent = new PclEmbeddedData(content);
            streamContent.Write(outWriter);

            PclOperator endStreamOperator = new PclOperator(PclOperatorType.EndStream, null);
            endStreamOperator.Write(outWriter);
        }
    }

}
