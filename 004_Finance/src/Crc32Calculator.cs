/*
 * Computes a 32-bit table-driven CRC over single bytes, byte runs, blocks or a whole stream, and
 * can copy the stream to another one while reading it. The constructors store the polynomial and
 * bit order and build a 256-entry table once. Every update method then folds bytes into the shared
 * register, which starts all-ones and is complemented on output. ResetChecksum has to be called
 * between independent checksums, because the stream methods carry on from whatever the register
 * already holds. AdvanceCrc merges a second checksum into the register through GF(2) matrix
 * powers, without touching any data.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true), Guid("ebc25cf6-9120-4283-b972-0e5520d0000C"), ClassInterface(ClassInterfaceType.AutoDispatch)]
internal sealed class Crc32Calculator {
    /// <summary>
    /// Holds the unsigned bit pattern of the signed constructor argument. BuildTable and AdvanceCrc
    /// both use it in right-shifting form.
    /// </summary>
    private uint polynomial;
    internal long totalLength;
    /// <summary>
    /// True selects the left-shifting update, which indexes the table with the register's top byte.
    /// False selects the right-shifting update on the low byte.
    /// </summary>
    private bool msbFirst;
    private uint[] table;
    public Crc32Calculator() : this(false) {
    }
    public Crc32Calculator(bool msbFirst) : this(-306674912, msbFirst) {
    }
    /// <summary>
    /// Starts as all ones. ResetChecksum restores this value.
    /// </summary>
    private uint register = 4294967295u;
    public Crc32Calculator(int polynomial, bool msbFirst) {
        this.msbFirst = msbFirst;
        this.polynomial = (uint)polynomial;
        BuildTable();
    }
    public long GetTotalLength() {
        return totalLength;
    }
    /// <summary>
    /// Returns the complement of the register, so a fresh calculator reports 0.
    /// </summary>
    public int GetChecksum() {
        return ~(int)register;
    }
    public int ComputeChecksum(System.IO.Stream input) {
        return this.ComputeChecksumCopy(input, null);
    }
    /// <summary>
    /// Reads 8192-byte chunks until Read returns 0 and writes each chunk to output when one is
    /// given, so output receives exactly the bytes that were read. A null input throws
    /// ProcessingException. The register is not reset here.
    /// </summary>
    public int ComputeChecksumCopy(System.IO.Stream input, System.IO.Stream output) {
        if (input == null) {
            throw new ProcessingException(ErrorCode.InvalidData, StringTable2.fmp(1901452343));
        }
        byte[] buffer = new byte[8192];
        int readSize = 8192;
        totalLength = 0L;
        int count = input.Read(buffer, 0, readSize);
        if (output != null) {
            output.Write(buffer, 0, count);
        }
        totalLength += count;
        while (count > 0) {
            this.UpdateBlock(buffer, 0, count);
            count = input.Read(buffer, 0, readSize);
            if (output != null) {
                output.Write(buffer, 0, count);
            }
            totalLength += count;
        }
        return ~(int)register;
    }
    public int UpdateByteCount(int crc, byte value) {
        return this.UpdateTableEntry((uint)crc, value);
    }
    /// <summary>
    /// Runs one right-shifting step on a CRC held by the caller. The low byte of crc XOR value
    /// picks the entry, which is then XORed with crc shifted right by 8. It never changes the
    /// register and ignores msbFirst.
    /// </summary>
    internal int UpdateTableEntry(uint crc, byte value) {
        return (int)table[(crc ^ value) & 255u] ^ (int)(crc >> 8);
    }
    /// <summary>
    /// The caller must keep offset + count inside block, or indexing throws. A count of 0 leaves
    /// the register unchanged.
    /// </summary>
    public void UpdateBlock(byte[] block, int offset, int count) {
        if (block == null) {
            throw new ProcessingException(ErrorCode.InvalidData, StringTable2.fmp(1901452254));
        }
        for (int i = 0; i < count; i++) {
            int position = offset + i;
            byte value = block[position];
            if (msbFirst) {
                uint index = register >> 24 ^ value;
                register = register << 8 ^ table[index];
            } else {
                uint index = register & 255u ^ value;
                register = register >> 8 ^ table[index];
            }
        }
        totalLength += count;
    }
    public void UpdateSingle(byte value) {
        uint index;
        if (msbFirst) {
            index = register >> 24 ^ value;
            register = register << 8 ^ table[index];
            return;
        }
        uint lowIndex = register & 255u ^ value;
        register = register >> 8 ^ table[lowIndex];
    }
    /// <summary>
    /// A repeat count of 0 or less updates nothing.
    /// </summary>
    public void UpdateRepeated(byte value, int repeat) {
        while (repeat-- > 0) {
            if (msbFirst) {
                uint index = register >> 24 ^ value;
                register = register << 8 ^ table[index];
            } else {
                uint index = register & 255u ^ value;
                register = register >> 8 ^ table[index];
            }
        }
    }
    /// <summary>
    /// Reverses all 32 bits in four stages: it swaps neighbouring bits, then bit pairs, then
    /// nibbles, using alternating masks, and finally reverses the byte order.
    /// </summary>
    private static uint ReverseBits(uint data) {
        uint result = data;
        result = (result & 1431655765u) << 1 | result >> 1 & 1431655765u;
        result = (result & 858993459u) << 2 | result >> 2 & 858993459u;
        result = (result & 252645135u) << 4 | result >> 4 & 252645135u;
        result = result << 24 | (result & 65280u) << 8 | result >> 8 & 65280u | result >> 24;
        return result;
    }
    /// <summary>
    /// Spreads the byte's bits with one multiply and keeps selected bits with the mask. A second
    /// multiply then gathers them into the top byte, whose value becomes the table slot in
    /// MSB-first mode.
    /// </summary>
    private static byte ReverseByte(byte data) {
        uint spread = data * 131586u;
        uint mask = 17055760u;
        uint low = spread & mask;
        uint high = spread << 2 & mask << 1;
        return (byte)(16781313u * (low + high) >> 24);
    }
    /// <summary>
    /// Each entry runs its byte through eight right-shifting polynomial steps. The byte counter
    /// wraps from 255 to 0, which ends the do-while after exactly 256 entries. In MSB-first mode
    /// the entry's bits are reversed and it is stored at the transformed slot.
    /// </summary>
    private void BuildTable() {
        table = new uint[256];
        uint entry;
        byte index = 0;
        do {
            entry = index;
            for (byte bit = 8; bit > 0; bit--) {
                if ((entry & 1u) == 1u) {
                    entry = entry >> 1 ^ polynomial;
                } else {
                    entry >>= 1;
                }
            }
            if (msbFirst) {
                table[ReverseByte(index)] = ReverseBits(entry);
            } else {
                table[index] = entry;
            }
            index++;
        } while (index != 0);
    }
    /// <summary>
    /// Multiplies a 32-column GF(2) matrix by a vector: each set bit i of the vector XORs in
    /// matrix[i]. The loop stops as soon as no set bits remain.
    /// </summary>
    private uint MultiplyMatrix(uint[] matrix, uint vector) {
        uint sum = 0u;
        int i = 0;
        while (vector != 0u) {
            if ((vector & 1u) == 1u) {
                sum ^= matrix[i];
            }
            vector >>= 1;
            i++;
        }
        return sum;
    }
    /// <summary>
    /// Writes the product of matrix with itself into square. The two arrays must differ, because
    /// rows of matrix are still being read while square is filled.
    /// </summary>
    private void SquareMatrix(uint[] square, uint[] matrix) {
        for (int i = 0; i < 32; i++) {
            square[i] = this.MultiplyMatrix(matrix, matrix[i]);
        }
    }
    /// <summary>
    /// Replaces the register with the checksum of the current data followed by length more bytes
    /// whose own checksum is crc. odd starts as the operator for one zero bit; two squarings raise
    /// it to four bits, and each loop squaring doubles again, so the first operator applied covers
    /// one byte. The set bits of length choose which powers to apply: length 5 (binary 101) applies
    /// the 1-byte and 4-byte operators. A length of 0 returns early and leaves the register
    /// unchanged.
    /// </summary>
    public void AdvanceCrc(int crc, int length) {
        uint bits;
        uint[] odd;
        uint combined;
        uint[] even = new uint[32];
        odd = new uint[32];
        if (length == 0) {
            return;
        }
        combined = ~register;
        int i;
        uint row;
        uint otherCrc = (uint)crc;
        odd[0] = polynomial;
        row = 1u;
        for (i = 1; i < 32; i++) {
            odd[i] = row;
            row <<= 1;
        }
        this.SquareMatrix(even, odd);
        this.SquareMatrix(odd, even);
        bits = (uint)length;
        do {
            this.SquareMatrix(even, odd);
            if ((bits & 1u) == 1u) {
                combined = this.MultiplyMatrix(even, combined);
            }
            bits >>= 1;
            if (bits == 0u) {
                break;
            }
            this.SquareMatrix(odd, even);
            if ((bits & 1u) == 1u) {
                combined = this.MultiplyMatrix(odd, combined);
            }
            bits >>= 1;
        } while (bits != 0u);
        // XORs the shifted first checksum with the second. Storing the complement makes
        // GetChecksum return this merged value.
        combined ^= otherCrc;
        register = ~combined;
    }
    public void ResetChecksum() {
        register = uint.MaxValue;
    }
}
