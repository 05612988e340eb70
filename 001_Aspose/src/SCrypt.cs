/*
 * Derives a keyLength-byte key from a password and salt using the scrypt construction. An
 * expanding PBKDF2 pass comes first, then one SMix per parallel lane, then a final PBKDF2 pass
 * salted with the mixed data. DeriveKey checks the parameters and DeriveKeyCore does the work.
 * SMix fills split lookup tables and reads from them, and BlockMix applies 8 rounds through
 * BlockCipherBase2.ApplyRounds to each 16-word sub-block. Working buffers are zeroed in finally
 * blocks, even when an exception is thrown.
 */
using System;

internal sealed class SCrypt {

  public static byte[] DeriveKey(byte[] password, byte[] salt, int cost, int blockSize, int parallelism, int keyLength) {
    if (password == null) {
      throw new ArgumentNullException(StringTable.GetString(-301806843));
    }
    if (salt == null) {
      throw new ArgumentNullException(StringTable.GetString(-301806760));
    }
    // Cost must be a power of two above 1, such as 16384. The <= 1 test is needed because
    // IsPowerOfTwo also returns true for 0 and 1.
    if (cost <= 1 || !IsPowerOfTwo(cost)) {
      throw new ArgumentException(StringTable.GetString(-301807431));
    }
    if (blockSize == 1 && cost >= 65536) {
      throw new ArgumentException(StringTable.GetString(-301807476));
    }
    if (blockSize < 1) {
      throw new ArgumentException(StringTable.GetString(-301807396));
    }
    // Bounds parallelism so that the lane bytes fit in an int. For example, blockSize 8 gives
    // int.MaxValue / 8192 = 262143. blockSize was checked to be at least 1 just above, so the
    // division can't be by zero.
    int maxParallelism = int.MaxValue / (128 * blockSize * 8);
    if (parallelism < 1 || parallelism > maxParallelism) {
      throw new ArgumentException(StringTable.GetString(-301807565) + maxParallelism.ToString() + StringTable.GetString(-301807612) + blockSize.ToString() + StringTable.GetString(-301355198));
    }
    if (keyLength < 1) {
      throw new ArgumentException(StringTable.GetString(-301807526));
    }
    return DeriveKeyCore(password, salt, cost, blockSize, parallelism, keyLength);
  }

  private static byte[] DeriveKeyCore(byte[] password, byte[] salt, int cost, int blockSize, int parallelism, int keyLength) {
    byte[] bytes;
    uint[]? words;
    int costShift;
    int chunkStart;
    int remaining;
    int blockLength = blockSize * 128;
    // The first pass yields parallelism * 128 * blockSize bytes: one lane of 128 * blockSize bytes
    // per SMix call.
    bytes = Pbkdf2(password, salt, parallelism * blockLength);
    words = null;
    try {
      int wordCount = bytes.Length >> 2;
      words = new uint[wordCount];
      ByteConverter2.ConvertLittleEndian(bytes, 0, words);
      costShift = 0;
      // Halves a rows-times-blockSize measure until it is at most 1024, counting the halvings in
      // costShift. With cost 16384 and blockSize 8, it starts at 131072 and stops after 7
      // halvings. SMix then uses 128 tables of 128 rows instead of one 16384-row array.
      for (remaining = cost * blockSize; cost - costShift > 2 && remaining > 1024; costShift++, remaining >>= 1) {
      }
      int blockWords = blockLength >> 2;
      chunkStart = 0;
      while (chunkStart < wordCount) {
        SMix(words, chunkStart, cost, costShift, blockSize);
        chunkStart += blockWords;
      }
      // The mixed lanes become the salt of the second PBKDF2 pass, which produces the final key.
      ByteConverter2.ConvertLittleEndian(words, bytes, 0);
      return Pbkdf2(password, bytes, keyLength);
    }
    finally {
      ClearArrays(new Array?[] {
        bytes,
        words
      });
    }
  }

  /// <summary>
  /// Runs with an iteration count of 1. CreateRandomKey takes a size in bits, hence length * 8.
  /// </summary>
  private static byte[] Pbkdf2(byte[] password, byte[] salt, int length) {
    CounterModeDeriver deriver = new CounterModeDeriver(new CipherTwo());
    deriver.Init(password, salt, 1);
    return ((ByteBuffer9) deriver.CreateRandomKey(length * 8)).GetKey();
  }

  private static void SMix(uint[] block, int offset, int cost, int costShift, int blockSize) {
    int costLog = BitOperations.TrailingZeroCount(cost);
    int blockWords;
    uint[] x;
    uint[] y;
    int position;
    uint[] scratch;
    int tableIndex;
    int rowsPerTable;
    int tableCount;
    int index;
    int rowMask;
    int tableShift;
    // Splits a row index between table and row. With cost 16384 (log 14) and costShift 7,
    // tableShift is 7 and rowMask is 127, so index 5000 selects table 39, row 8.
    rowsPerTable = cost >> costShift;
    rowMask = rowsPerTable - 1;
    tableShift = costLog - costShift;
    blockWords = blockSize * 32;
    scratch = new uint[16];
    y = new uint[blockWords];
    x = new uint[blockWords];
    tableCount = 1 << costShift;
    uint[][] tables = new uint[tableCount][];
    uint[] table;
    try {
      Array.Copy(block, offset, x, 0, blockWords);
      for (tableIndex = 0; tableIndex < tableCount; tableIndex++) {
        table = new uint[rowsPerTable * blockWords];
        tables[tableIndex] = table;
        position = 0;
        // Each step stores x, mixes it into y, stores y, then mixes y back into x, so rows are
        // filled two at a time.
        for (int row = 0; row < rowsPerTable; row += 2) {
          Array.Copy(x, 0, table, position, blockWords);
          position += blockWords;
          BlockMix(x, scratch, y, blockSize);
          Array.Copy(y, 0, table, position, blockWords);
          position += blockWords;
          BlockMix(y, scratch, x, blockSize);
        }
      }
      uint mask = (uint) cost - 1;
      for (int iteration = 0; iteration < cost; iteration++) {
        // Takes the first word of the last 16-word sub-block of x and masks it to 0..cost-1 to
        // choose a stored row.
        index = (int) (x[blockWords - 16] & mask);
        uint[] selected = tables[index >> tableShift];
        int selectedOffset = (index & rowMask) * blockWords;
        // Sets y to x XOR the selected row, then mixes y back into x for the next iteration.
        BinaryArrayEncoder.Xor(blockWords, selected, selectedOffset, x, 0, y, 0);
        BlockMix(y, scratch, x, blockSize);
      }
      Array.Copy(x, 0, block, offset, blockWords);
    }
    finally {
      Array?[] allTables = tables;
      ClearArrays(allTables);
      ClearArrays(new Array?[] {
        x,
        scratch,
        y
      });
    }
  }

  /// <summary>
  /// Scratch starts as the last 16-word sub-block of the input. Each of the 2 * blockSize
  /// sub-blocks is XORed into it, run through 8 rounds and written out. The output offset
  /// alternates halves: with blockSize 1, half is 16, so the results land at 0 and then 16. For
  /// larger blocks, even-numbered results fill the front half and odd-numbered ones the back half.
  /// </summary>
  private static void BlockMix(uint[] input, uint[] scratch, uint[] output, int blockSize) {
    Array.Copy(input, input.Length - 16, scratch, 0, 16);
    int inputOffset = 0;
    int outputOffset = 0;
    int half = input.Length >> 1;
    for (int count = 2 * blockSize; count > 0; count--) {
      WordArrayOps.XorInPlaceAt(input, inputOffset, scratch, 0);
      BlockCipherBase2.ApplyRounds(8, scratch, scratch);
      Array.Copy(scratch, 0, output, outputOffset, 16);
      outputOffset = half + inputOffset - outputOffset;
      inputOffset += 16;
    }
  }

  private static void ClearArray(Array? array) {
    if (array != null) {
      Array.Clear(array, 0, array.Length);
    }
  }

  private static void ClearArrays(Array?[] arrays) {
    foreach (Array? array in arrays) {
      ClearArray(array);
    }
  }

  private static bool IsPowerOfTwo(int value) {
    return (value & value - 1) == 0;
  }
}
