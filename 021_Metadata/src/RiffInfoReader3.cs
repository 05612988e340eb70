/*
 * Finds a chunk via BuildEntryPath and reads its sub-chunks (4-character id, 32-bit size, text
 * data) into a RiffInfoPackage tagged with the constructor's MetadataType.
 */
using System.IO;
using System.Text;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Riff;

internal class RiffInfoReader3 : RecordContainer
{
    private readonly MetadataType type;

    public RiffInfoReader3(Stream stream, Encoding encoding, ByteOrder byteOrder, string strId, MetadataType type)
        : base(stream, encoding, byteOrder, strId)
    {
        this.type = type;
    }

    /// <summary>
    /// Gets RiffInfoPackage
    /// </summary>
    /// <returns>RiffInfoPackage package</returns>
    public RiffInfoPackage LoadRiffInfo()
    {
        RiffInfoPackage package = new RiffInfoPackage(this.type);
        var stack = BuildEntryPath(StringTable.GetTagName(-510352947), 1, StringTable.GetTagName(-510353243));
        if (stack.Count > 0)
        {
            // Only the top chunk of the path is read; when the path is empty the package comes
            // back with no values.
            BinaryRecord chunk = stack.Pop();
            this.ActiveStream.Position = chunk.Position + chunk.GetHeaderSize();

            // Bound of the walk; it advances only by the id and size reads, CreateEntry and the
            // pad skip.
            long max = this.ActiveStream.Position + chunk.Length;
            while (this.ActiveStream.Position < max)
            {
                long start = this.ActiveStream.Position;
                string strId = GetConverter().GetString(this.ActiveStream, 4);
                uint size = GetConverter().GetUInt32(this.ActiveStream, 4);
                //get the sub block - name/value pair
                BinaryRecord nvChunk = CreateEntry(start, strId, size);
                if (nvChunk.Data != null && nvChunk.Data.Length > 0)
                {
                    // One trailing zero byte is dropped: six data bytes ending in 0 decode as five
                    // bytes of text.
                    int vlen = nvChunk.Data[nvChunk.Data.Length - 1] == 0
                                   ? nvChunk.Data.Length - 1
                                   : nvChunk.Data.Length;
                    package.SetValue(strId, (object)GetConverter().GetEncoding().GetString(nvChunk.Data, 0, vlen));
                }

                //the chunk (block) must be aligned at a word boundary
                if (!NumberMath.IsEven(size)) //make sure that the chunk sizes are always a multiple of 2
                {
                    // Sizes are padded to even: a size of 5 leaves one pad byte to skip so the
                    // next id starts on a word boundary.
                    this.ActiveStream.Position += 1; // skip Null
                }
            }
        }

        return package;
    }
}
