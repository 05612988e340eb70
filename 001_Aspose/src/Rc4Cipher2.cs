/// <summary>
/// RC4 stream-cipher helpers that work on a CipherState. CreateKeyIfEnabled makes the state.
/// Encrypt or Decrypt then runs a key schedule into state.KeyState and records a step. EncryptBlock
/// or DecryptBlock XORs data with the keystream and advances the two counters, so consecutive calls
/// continue one stream. Block calls made before a key schedule return InvalidState. Encrypt and
/// Decrypt use different schedules.
/// </summary>
internal sealed class Rc4Cipher2
{
    private Rc4Cipher2()
    {
    }

    /// <summary>
    /// Returns null unless the status is Enabled. CreateKey also returns null for any kind other
    /// than Rc4.
    /// </summary>
    public static CipherState CreateKeyIfEnabled(CipherStatus status, KeyKind kind)
    {
        CipherState result = null;
        if (status == CipherStatus.Enabled)
        {
            result = CreateKey(kind);
        }
        return result;
    }

    public static CryptoResult Encrypt(CipherState state, CryptoStep step, byte[] key, uint keyLength, byte[] output, uint outputOffset)
    {
        if (state == null)
        {
            return CryptoResult.NullArgument;
        }
        return BeginEncrypt(state, step, key, keyLength, output, outputOffset);
    }

    public static CryptoResult Decrypt(CipherState state, CryptoStep step, byte[] key, uint keyLength, byte[] output, uint outputOffset)
    {
        if (state == null)
        {
            return CryptoResult.NullArgument;
        }
        return BeginDecrypt(state, step, key, keyLength, output, outputOffset);
    }

    public static CryptoResult EncryptBlock(CipherState state, byte[] input, uint inputOffset, uint length, byte[] output, uint outputOffset, uint outputLength)
    {
        if (state == null)
        {
            return CryptoResult.NullArgument;
        }
        return EncryptCore(state, input, inputOffset, length, output, outputOffset, outputLength);
    }

    public static CryptoResult DecryptBlock(CipherState state, byte[] input, uint inputOffset, uint length, byte[] output, uint outputOffset, uint outputLength)
    {
        if (state == null)
        {
            return CryptoResult.NullArgument;
        }
        return DecryptCore(state, input, inputOffset, length, output, outputOffset, outputLength);
    }

    /// <summary>
    /// The state starts enabled with step None, so block calls fail until a key is scheduled.
    /// </summary>
    private static CipherState CreateKey(KeyKind kind)
    {
        if (kind != KeyKind.Rc4)
        {
            return null;
        }
        CipherState state = new CipherState();
        state.Parameters.Status = CipherStatus.Enabled;
        state.Parameters.Step = CryptoStep.None;
        state.Parameters.Kind = KeyKind.Rc4;
        return state;
    }

    private static CryptoResult BeginEncrypt(CipherState source, CryptoStep step, byte[] key, uint keyLength, byte[] output, uint outputOffset)
    {
        CipherState state = source;
        if (state == null || key == null)
        {
            return CryptoResult.NullArgument;
        }
        if (state.Parameters.Status != CipherStatus.Enabled)
        {
            return CryptoResult.UnsupportedAlgorithm;
        }
        // A None step is rejected before the table is touched, leaving any earlier key schedule in
        // place.
        if (step != CryptoStep.None)
        {
            state.Parameters.Step = step;
        }
        else
        {
            return CryptoResult.InvalidState;
        }
        return ScheduleKey(state.KeyState, key, keyLength, output, outputOffset);
    }

    private static CryptoResult BeginDecrypt(CipherState source, CryptoStep step, byte[] key, uint keyLength, byte[] output, uint outputOffset)
    {
        CipherState state = source;
        if (state == null || key == null)
        {
            return CryptoResult.NullArgument;
        }
        if (state.Parameters.Status != CipherStatus.Enabled)
        {
            return CryptoResult.UnsupportedAlgorithm;
        }
        if (step != CryptoStep.None)
        {
            state.Parameters.Step = step;
        }
        else
        {
            return CryptoResult.InvalidState;
        }
        return ScheduleKeyBlocks(state.KeyState, key, keyLength, output, outputOffset);
    }

    /// <summary>
    /// Starts the table as the identity, then mixes it in 16 groups of 16 entries. Every group
    /// reads key[0] to key[15], whatever keyLength is, so the key needs at least 16 bytes. j is a
    /// byte, so it wraps modulo 256.
    /// </summary>
    private static CryptoResult ScheduleKeyBlocks(Crc32State state, byte[] key, uint keyLength, byte[] output, uint outputOffset)
    {
        uint[] table = state.Table;
        for (uint i = 0u; i < 256; i++)
        {
            table[(int)i] = i;
        }
        byte j = 0;
        for (uint block = 0u; block < 256; block += 16)
        {
            for (uint k = 0u; k < 16; k++)
            {
                j += (byte)(table[(int)(block + k)] + key[(int)k]);
                uint swap = table[(int)(block + k)];
                table[(int)(block + k)] = table[(int)j];
                table[(int)j] = (byte)swap;
            }
        }
        // Resetting both counters makes the keystream start from the beginning of the new table.
        state.LowBits = 0u;
        state.HighBits = 0u;
        return CryptoResult.Success;
    }

    /// <summary>
    /// Standard RC4 key scheduling. The table starts as the identity, the key is repeated to fill
    /// 256 bytes, then one swap pass runs. It expects keyLength to be from 1 up to key.Length.
    /// </summary>
    private static CryptoResult ScheduleKey(Crc32State state, byte[] key, uint keyLength, byte[] output, uint outputOffset)
    {
        uint[] table = state.Table;
        uint[] expanded = new uint[256];
        for (uint i = 0u; i < 256; i++)
        {
            table[(int)i] = i;
        }
        uint offset = 0u;
        uint remaining;
        // Copies whole key repeats while more than keyLength bytes remain. For keyLength 5, that
        // is 51 copies (255 bytes), leaving 1 byte for the final loop.
        for (remaining = 256u; remaining > keyLength; remaining -= keyLength)
        {
            for (uint k = 0u; k < keyLength; k++)
            {
                expanded[(int)(offset + k)] = key[(int)k];
            }
            offset += keyLength;
        }
        for (uint k = 0u; k < remaining; k++)
        {
            expanded[(int)(offset + k)] = key[(int)k];
        }
        uint j = 0u;
        for (uint i = 0u; i < 256; i++)
        {
            // j accumulates modulo 256. For example, j=250 with table and key entries of 3 and 5
            // gives 2.
            j = ((j + table[(int)i] + expanded[(int)i]) & 255u);
            uint swap = table[(int)i];
            table[(int)i] = table[(int)j];
            table[(int)j] = swap;
        }
        // Resetting both counters makes the keystream start from the beginning of the new table.
        state.LowBits = 0u;
        state.HighBits = 0u;
        return CryptoResult.Success;
    }

    private static CryptoResult EncryptCore(CipherState source, byte[] input, uint inputOffset, uint length, byte[] output, uint outputOffset, uint outputLength)
    {
        CipherState state = source;
        if (state == null)
        {
            return CryptoResult.NullArgument;
        }
        if (state.Parameters.Status != CipherStatus.Enabled)
        {
            return CryptoResult.UnsupportedAlgorithm;
        }
        if (state.Parameters.Step == CryptoStep.None)
        {
            return CryptoResult.InvalidState;
        }
        return Process(state.KeyState, input, inputOffset, length, output, outputOffset, outputLength);
    }

    /// <summary>
    /// RC4 keystream generation. The counters are saved after every byte, so splitting data across
    /// calls gives the same output as one call. Each input byte is read before its output byte is
    /// written, so input and output can be the same buffer at the same offset.
    /// </summary>
    private static CryptoResult Process(Crc32State state, byte[] input, uint inputOffset, uint length, byte[] output, uint outputOffset, uint outputLength)
    {
        if (input == null || output == null)
        {
            return CryptoResult.NullArgument;
        }
        // Zero length, or a length above outputLength, is refused. outputLength is compared to
        // length only, not to the offset.
        if (0 >= length || length > outputLength)
        {
            return CryptoResult.InvalidLength;
        }
        uint[] table = state.Table;
        for (uint n = 0u; n < length; n++)
        {
            uint i = state.LowBits;
            uint j = state.HighBits;
            i = (i + 1) & 255u;
            j = ((j + table[(int)i]) & 255u);
            state.LowBits = i;
            state.HighBits = j;
            uint swap = table[(int)i];
            table[(int)i] = table[(int)j];
            table[(int)j] = swap;
            swap = ((table[(int)i] + table[(int)j]) & 255u);
            output[(int)(outputOffset + n)] = (byte)(input[(int)(inputOffset + n)] ^ (byte)table[(int)swap]);
        }
        return CryptoResult.Success;
    }

    /// <summary>
    /// Same path as EncryptCore, because XOR with the same keystream reverses itself.
    /// </summary>
    private static CryptoResult DecryptCore(CipherState source, byte[] input, uint inputOffset, uint length, byte[] output, uint outputOffset, uint outputLength)
    {
        CipherState state = source;
        if (state == null)
        {
            return CryptoResult.NullArgument;
        }
        if (state.Parameters.Status != CipherStatus.Enabled)
        {
            return CryptoResult.UnsupportedAlgorithm;
        }
        if (state.Parameters.Step == CryptoStep.None)
        {
            return CryptoResult.InvalidState;
        }
        return Process(state.KeyState, input, inputOffset, length, output, outputOffset, outputLength);
    }
}
