using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Keeps a running CRC-32 register and a byte count for one instance. Both are mutable per-instance
/// state, so each concurrent stream needs its own instance.
/// </summary>
internal sealed class Crc32Stream {
    long byteCount;
    
    public Crc32Stream() {}

    /// <summary>
    /// Builds the 256-entry lookup table for the reflected polynomial 0xEDB88320 once per type.
    /// Each entry is its byte index shifted right eight times. For example, entry 1 comes out as
    /// 0x77073096.
    /// </summary>
    static Crc32Stream() {
        uint dwPolynomial = 0xedb88320;
        crcTable= new uint[256];
        for (uint i = 0; i < 256; i++) {
            uint crc= i;
            for (uint j = 8; j > 0; j--) {
                // If the low bit is set, shift and fold in the polynomial; otherwise only shift.
                if ((crc& 1) == 1)
                    crc= (crc>> 1) ^ dwPolynomial;
                else
                    crc>>= 1;
            }
            crcTable[i] = crc;
        }
    }

    /// <summary>
    /// Returns the total number of bytes processed by this instance.
    /// </summary>
    public long GetByteCount() { return  byteCount; }
    

    /// <summary>
    /// Returns the current CRC32 calculation of this instance.
    /// </summary>
    public int GetCrcValue() { return  (int) ~(register); }


    /// <summary>
    /// Submit the entire contents of a stream to the CRC32 calculation.
    /// </summary>
    /// <remarks>
    /// This method is not thread-safe with respect to CRC calculation. If
    /// you need to compute CRCs on multiple streams in parallel, you
    /// will need to instantiate a <c>CRC32</c> instance for each stream,
    /// and run the process sequentially.
    /// </remarks>
    /// <param name="stream">The stream to process.</param>
    public int ComputeCrc(System.IO.Stream  stream) 
    {
        // A null target means the stream is only read, with nothing copied.
        return CopyAndComputeCrc(stream, null);
    }


    /// <summary>
    /// Submit the entire contents of a stream to the CRC32 calculation.
    /// </summary>
    /// <remarks>
    /// This method is not thread-safe with respect to CRC calculation. If
    /// you need to compute CRCs on multiple streams in parallel, you
    /// will need to instantiate a <c>CRC32</c> instance for each stream,
    /// and run the process sequentially.
    /// </remarks>
    /// <param name="stream">The stream to process.</param>
    /// <param name="cancellationToken">Cancellation token</param>
    public System.Threading.Tasks.Task<int> ComputeCrcAsync(System.IO.Stream  stream, System.Threading.CancellationToken cancellationToken) 
    {
        // This is the async counterpart of ComputeCrc, again with no copy target.
        return CopyToAsync(stream, null, cancellationToken);
    }


    /// <summary>
    /// Get the CRC32 for the given (word,byte) combination.
    /// This is a computation defined by PKzip.
    /// </summary>
    /// <param name="i">The word value to use in the calculation.</param>
    /// <param name="b">The byte value to use in the calculation.</param>
    /// <returns>The CRC32 for the combination.</returns>
    public int UpdateCrc(int i, byte b) 
    {
        return Crc32Stream.UpdateCrcByte((uint)i, b);
    }

    internal static int  UpdateCrcByte(uint a, byte b)
    {
        // One table step: the low byte of a XOR b picks the entry, and the remaining 24 bits of a
        // shift down into it. No inversion happens here, so callers must apply the starting and
        // final complements themselves.
        return (int)(crcTable[(a ^ b) & 0xFF] ^ (a >> 8));
    }


    /// <summary>
    /// Process a block of bytes through the CRC calculation.
    /// </summary>
    /// <remarks>
    /// This method is not thread-safe. If you need to compute CRCs on
    /// multiple streams in parallel, you will need to instantiate a
    /// <c>CRC32</c> instance for each stream, and run the process
    /// sequentially.
    /// </remarks>
    /// <param name="buf">The block of bytes to process.</param>
    /// <param name="offset">The point in the array to start processing.</param>
    /// <param name="length">How many bytes are to be processed.</param>
    public void UpdateCrcBuffer(byte[] buf, int offset, int length) {
        if (buf == null) throw new CompressionException2(StringDecoder2.GetString(1580253684));

        // A length of zero leaves both the register and the byte count unchanged.
        for (int i = 0; i < length; i++) {
            int x = offset + i;
            // The incoming byte XOR the register's low byte indexes the table, then the register
            // shifts right by one byte.
            register= (register>> 8) ^ crcTable[(buf[x]) ^ ((int) register& 0x000000FF)];
        }
        byteCount += length;
    }

    /// <summary>
    /// Process a stream through the CRC calculation, optionally copying it to another stream.
    /// </summary>
    public int CopyAndComputeCrc(System.IO.Stream  s, System.IO.Stream   w)
    {
        if (s == null) throw new CompressionException2(StringDecoder2.GetString(1580253661));

        var buffer = new byte[8192];
        const int bufferSize = 8192;
        // Only the byte count is reset. The register carries over from earlier calls, so the
        // returned value covers everything this instance has seen.
        byteCount = 0;

        int count = s.Read(buffer, 0, bufferSize);
        // The copy happens before the loop test, so the final zero-length read still issues a
        // zero-byte write to w.
        if (w != null) w.Write(buffer, 0, count);

        while (count > 0) {
            UpdateCrcBuffer(buffer, 0, count);

            count = s.Read(buffer, 0, bufferSize);
            if (w != null) w.Write(buffer, 0, count);
        }

        // The register starts as all ones and the result is its complement, matching GetCrcValue.
        return ~(int) register;
    }

    /// <summary>
    /// Follows the same read, write, update order as CopyAndComputeCrc. ConfigureAwait(false) keeps
    /// continuations off any captured context.
    /// </summary>
    public async Task<int> CopyToAsync(System.IO.Stream  s, System.IO.Stream   w, System.Threading.CancellationToken cancellationToken)
    {
        if (s == null) throw new CompressionException2(StringDecoder2.GetString(1580253661));
        const int bufferSize = 8192;
        var buffer = new byte[bufferSize];
        byteCount = 0;

        int count = await s.ReadAsync(buffer, 0, bufferSize, cancellationToken).ConfigureAwait(false);
        if (w != null) await w.WriteAsync(buffer, 0, count, cancellationToken).ConfigureAwait(false);

        while (count > 0) {
            UpdateCrcBuffer(buffer, 0, count);
            count = await s.ReadAsync(buffer, 0, bufferSize, cancellationToken).ConfigureAwait(false);
            if (w != null) await w.WriteAsync(buffer, 0, count, cancellationToken).ConfigureAwait(false);
        }

        return ~(int) register;
    }

    /// <summary>
    /// The all-ones starting value is the standard CRC-32 preset, undone by the final complement.
    /// </summary>
    uint  register= 0xffffffff;
    static uint[] crcTable;
}
