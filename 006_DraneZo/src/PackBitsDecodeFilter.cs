using System.IO;

#nullable disable

/// <summary>
/// Stream filter for producing data from a run-length encoded stream.
/// </summary>
internal sealed class PackBitsDecodeFilter : IStreamFilter2
{
    /// <summary>
    /// Returns the kind of this filter.
    /// </summary>
    public ObjectKind3 CreateContext => ObjectKind3.RunLengthDecode;

    /// <summary>
    /// Apply RunLenghtDecode filter on input and place the decoded data in output.
    /// </summary>
    /// <param name="input">The stream consisting of encoded data.</param>
    /// <param name="output">The stream to contain the decoded data.</param>
    /// <param name="parameters"></param>
    public void Transform(Stream input, Stream output, int chainPosition, params object[] parameters)
    {
        // положение на начало
        input.Seek(0, SeekOrigin.Begin);
        // Both streams are rewound, so decoding always starts from the first input byte and
        // overwrites the output from its start, whatever their positions were.
        output.Seek(0, SeekOrigin.Begin);

        int length = input.ReadByte();
        // A length byte of 0x80 ends the data, as does end of input; anything after either is
        // ignored.
        while (length != -1 /* eof */ && length != 0x80)
        {
            // Values 0 to 127 announce a literal run of length+1 bytes, so 0 copies one byte and
            // 127 copies 128, which is why the buffer holds 128.
            if (length <= 127)
            {
                byte[] data = new byte[128];
                length++;

                // copy a series of bytes
                int len = length;
                int n = 0;
                while (len > 0)
                {
                    // Read may return fewer bytes than asked, so the loop keeps reading until the
                    // run is complete.
                    n = input.Read(data, 0, len);
                    if (n > 0)
                    {
                        output.Write(data, 0, n);
                        len -= n;
                    }
                    else
                    {
                        // A short input stops the run here instead of spinning; the bytes already
                        // read are still written.
                        len = 0;
                    }
                }
            }
            else
            {
                // copy next byte 257–length times
                int data = input.ReadByte();
                // Values 129 to 255 repeat the next byte 257-length times, so 255 gives 2 copies
                // and 129 gives 128.
                for (int i = 0; i < 257 - length; i++)
                {
                    // If the input ends right after a repeat length, ReadByte returned -1 and the
                    // cast writes 0xFF bytes.
                    output.WriteByte((byte)data);
                }
            }

            length = input.ReadByte();
        }
    }

    /// <summary>
    /// Gets a value indicating whether the filter for performing encoding.
    /// </summary>
    public bool IsReversible => false;
}
