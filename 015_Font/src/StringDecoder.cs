/*
 * Returns strings by integer id from a manifest resource stream, caching every decoded result in a
 * concurrent dictionary. The first miss opens the resource and derives streamKey. Every later miss
 * reuses the open reader under a lock on the cache: it seeks to a position derived from the id and
 * key, then reads a key block, a length word and the payload. Decoding then runs outside the lock
 * on local arrays. It XORs the payload with a byte-chained generator, optionally with the rotated
 * public key token, optionally decompresses, and reads the text as one-byte characters or as
 * UTF-16.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

internal static partial class StringDecoder {
    /// <summary>
    /// A mode value set during initialization. One value makes DecodeString return a fixed
    /// three-character string, and it also feeds the check that can replace the result with a
    /// number.
    /// </summary>
    static int state;

    static ConcurrentDictionary<Int32, String> cache;

    /// <summary>
    /// Used only when the stream header gives no shared key block. A value of -1 means each record
    /// carries its own block length.
    /// </summary>
    static Int16 defaultKeyLength;

    /// <summary>
    /// Null until the first miss and null again after eviction, so a non-null reader means the
    /// stream header has been read.
    /// </summary>
    static BinaryStreamReader reader;

    static RuntimeFlags flags;

    static int streamKey;

    static int entropy;

    /// <summary>
    /// Set when the header supplies one key block for all records. Per-record blocks are read
    /// otherwise.
    /// </summary>
    static Byte[] sharedKeyBlock;

    static Byte[] publicKeyToken;

    [MethodImpl(MethodImplOptions.NoInlining)]
    static StringDecoder() {
        int mixed;
        int seed = 1269161398;
        mixed = 760651633 + seed;
        cache = new ConcurrentDictionary<Int32, String>();
        flags |= RuntimeFlags.Initialized;
        entropy += -~-~-~~-~(-1711597587 - seed ^ mixed);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static System.String GetString(System.Int32 id) {
        System.String value;
        if (cache.TryGetValue(id, out value)) {
            return value;
        }

        return DecodeString(id, true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static System.String DecodeString(System.Int32 id, System.Boolean storeInCache) {
        int seed = 1185020175;
        int offset = -1299627812 + seed;
        string result = null;
        bool redirected = false;
        while (true) {
            if (redirected && cache.TryGetValue(id, out result)) {
                return result;
            }

            byte[] payload;
            byte[] keyBlock;
            byte[] tokenKey;
            int key;
            int length;
            int header;
            int marker;
            int classCode;
            int adjusted;
            // Every stream access and every change to the shared key state happens under this
            // lock. The work after the block only touches local arrays.
            lock (cache) {
                if (reader == null) {
                    Assembly executingAssembly = Assembly.GetExecutingAssembly();
                    state = state | 1301238182 - seed + offset;
                    StringBuilder nameBuilder = new StringBuilder();
                    int value = seed ^ -1618288402 ^ offset;
                    nameBuilder.Append((Char) (value >> 16)).Append((Char) value);
                    value = 1836703534 - seed + offset;
                    nameBuilder.Append((Char) value).Append((Char) (value >> 16));
                    value = -1836441379 + seed ^ offset;
                    nameBuilder.Append((Char) value).Append((Char) (value >> 16));
                    value = 1608012540 - seed - offset;
                    nameBuilder.Append((Char) (value >> 16)).Append((Char) value);
                    value = -1618747154 ^ seed ^ offset;
                    nameBuilder.Append((Char) (value >> 16)).Append((Char) value);
                    value = -762027807 + seed - offset;
                    nameBuilder.Append((Char) (value >> 16)).Append((Char) value);
                    // The resource name is built from character codes derived from constants.
                    Stream stream = executingAssembly.GetManifestResourceStream(nameBuilder.ToString());
                    reader = new BinaryStreamReader(stream);
                    // The 16-bit value in the stream header selects how keys are stored. Non-zero
                    // is the length of one shared key block that follows. Zero means a second
                    // 16-bit value gives defaultKeyLength.
                    short keyLength = (short) (reader.ReadInt16() ^ (short) (-~~-(-~~-(-~~((seed ^ 1081436507) + offset)))));
                    if (keyLength != 0) {
                        sharedKeyBlock = reader.ReadBytes(keyLength);
                    } else {
                        defaultKeyLength = (short) (reader.ReadInt16() ^ (short) (-~-~-~~-~(seed + -1299611711 ^ offset)));
                    }

                    AssemblyName assemblyName = GetAssemblyName(executingAssembly);
                    // A null token, which GetPublicKeyToken returns for an empty token, switches
                    // off the token pass during decoding.
                    publicKeyToken = GetPublicKeyToken(assemblyName);
                    key = entropy;
                    key ^= (seed ^ 697607603) - offset;
                    // entropy is consumed once into the key and then cleared, so a later
                    // reinitialization starts from zero.
                    entropy = 0;
                    long timestamp = TimeSource.cuj();
                    key ^= (int) (uint) timestamp;
                    key ^= -384207130 - seed ^ offset;
                    key ^= (1506914506 ^ seed) + offset;
                    int scrambled = (1070417831 - seed - offset) * key % (seed ^ -1104311031 ^ offset);
                    int previous = 0;
                    int accumulator = -1101169596 + seed - offset ^ scrambled;
                    ud.ValueEnumerable sequence = new ud.ValueEnumerable((1081425692 ^ seed) + offset);
                    sequence.gca = accumulator;
                    ValueCursor<int> cursor = ((ValueSequence<int>) sequence).GetEnumerator();
                    try {
                        // Each sequence value is folded into accumulator, and the result is added
                        // to key before key is stored as streamKey.
                        while (cursor.gcc()) {
                            int item = cursor.fgr();
                            accumulator ^= item - previous;
                            previous += accumulator >> 1;
                        }
                    } finally {
                        if (cursor != null) {
                            cursor.eow();
                        }
                    }

                    key ^= -~~-(-~-~~-~(103719809 + seed - offset));
                    key += accumulator;
                    streamKey = key;
                    state = state & 1568063126 - seed + offset ^ (seed + -1299633568 ^ offset);
                    if (((int) flags & -~~-(-~-~~-~((seed ^ -1081425708) - offset))) == 0) {
                        state = -1299605182 + seed ^ offset;
                    }
                } else {
                    key = streamKey;
                }

                if (state == (1081379008 ^ seed) + offset) {
                    char[] fallback = new char[3];
                    fallback[0] = (char) (-1299627724 + seed - offset);
                    fallback[1] = '0';
                    fallback[2] = (char) (1070412482 - seed ^ offset);
                    return new string(fallback);
                }

                // The stream position depends on both id and key, so a different streamKey reads a
                // different record for the same id.
                int position = id ^ (-1708497570 ^ seed) + offset ^ key;
                position ^= 517899014 + seed - offset;
                reader.GetStream().Position = position;
                if (sharedKeyBlock != null) {
                    keyBlock = sharedKeyBlock;
                } else {
                    short blockLength;
                    // With no shared block, the record either carries its own length before its
                    // key bytes, or uses defaultKeyLength.
                    if (defaultKeyLength == -1) {
                        blockLength = (short) (reader.ReadInt16() ^ (seed ^ 1081416117) + offset ^ position);
                    } else {
                        blockLength = defaultKeyLength;
                    }

                    if (blockLength == 0) {
                        keyBlock = null;
                    } else {
                        keyBlock = reader.ReadBytes(blockLength);
                        for (int i = 0; i != keyBlock.Length; i++) {
                            // The i&3 index shifted left by 3 gives shifts of 0, 8, 16 and 24. Key
                            // byte i is therefore XORed with the low-to-high bytes of streamKey in
                            // turn, and byte 4 starts over with the lowest.
                            keyBlock[i] ^= (Byte) (streamKey >> ((i & 3) << 3));
                        }
                    }
                }

                length = reader.ReadInt32() ^ position ^ ~-(-~-~~-~-~(1142166214 + seed ^ offset)) ^ key;
                // A sentinel length means the next four bytes hold another id. The bytes are
                // assembled in the order [2], [0], [3], [1] from lowest to highest, then XORed
                // with -id.
                if (length == (seed ^ -1081425690) - offset) {
                    Byte[] redirect = reader.ReadBytes(4);
                    id = -640054044 - seed + offset ^ key;
                    id = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -id;
                    redirected = true;
                    continue;
                }

                marker = -1080932254 ^ seed ^ offset;
                classCode = state;
                adjusted = classCode - 12;
                header = length;
                // header keeps the unmasked word for the flag tests below, while length keeps only
                // the masked byte count.
                length &= seed + -801977083 + offset;
                payload = reader.ReadBytes(length);
                tokenKey = publicKeyToken;
            }

            bool isAnsi = (header & (-7683868 ^ seed ^ offset)) != 0;
            bool isCompressed = (header & -847855836 - seed + offset) != 0;
            bool skipCache = (header & -762756900 + seed - offset) != 0;
            Byte salt = keyBlock[1];
            int count = payload.Length;
            // Worked case: with count 5 and salt 2 the seed byte is (11+5) ^ (7+2) = 16 ^ 9 = 25.
            Byte previousByte = (Byte) (11 + count ^ 7 + salt);
            System.UInt32 generator = (keyBlock[0] | (System.UInt32) keyBlock[2] << 8) + ((System.UInt32) previousByte << 3);
            ushort mask = 0;
            // The generator steps once every two bytes. The even index uses the low byte of its
            // upper half, and the odd index uses the byte above it.
            for (int i = 0; i < count; i++) {
                if ((1 & i) == 0) {
                    generator = generator * (System.UInt32) (seed ^ -1081507047 ^ offset) +
                                (System.UInt32) (1302158823 - seed + offset);
                    mask = (ushort) (generator >> 16);
                }

                Byte low = (Byte) mask;
                mask >>= 8;
                Byte current = payload[i];
                // Each output depends on the previous encrypted byte plus 3, so the bytes must be
                // processed in order from the start.
                payload[i] = (Byte) (salt ^ current ^ previousByte + 3 ^ low);
                previousByte = current;
            }

            // The token pass applies only when a public key token exists and state matches marker.
            // Each token byte, cycled every 8 positions, is rotated left by 3 bits: 0x81 becomes
            // 0x0C.
            if (tokenKey != null && marker == classCode) {
                for (int i = 0; i < length; i++) {
                    Byte rotated = tokenKey[7 & i];
                    rotated = (Byte) (rotated << 3 | rotated >> 5);
                    payload[i] = (Byte) (payload[i] ^ rotated);
                }
            }

            Byte[] text;
            int textLength;
            if (!isCompressed) {
                text = payload;
                textLength = length;
            } else {
                // A compressed payload starts with a 4-byte output length assembled in the order
                // [2], [3], [0], [1] from lowest to highest byte, and the compressed data starts
                // at index 4.
                textLength = payload[2] | payload[0] << 16 | payload[3] << 8 | payload[1] << 24;
                text = new Byte[textLength];
                Decompress(payload, 4, text);
            }

            // One-byte text widens each byte to a character. All other text is read as
            // little-endian UTF-16, two bytes per character.
            if (isAnsi && adjusted == marker - 12) {
                char[] chars = new char[textLength];
                for (int i = 0; i < textLength; i++) {
                    chars[i] = (char) text[i];
                }

                result = new String(chars);
            } else {
                result = Encoding.Unicode.GetString(text, 0, text.Length);
            }

            adjusted += (-1081425765 ^ seed ^ offset) + (adjusted & 3) << 5;
            // When the state-derived check differs from the one derived from marker, the decoded
            // text is replaced by a number formatted with a one-character format string.
            if (adjusted != marker - 12 + (1299627939 - seed + offset + (marker - 12 & 3) << 5)) {
                int number = id + length ^ (-1080525460 ^ seed) - offset ^ adjusted & (-1299627049 + seed ^ offset);
                StringBuilder formatBuilder = new StringBuilder();
                int formatChar = (seed ^ 1081425762) + offset;
                formatBuilder.Append((System.Char) (System.Byte) formatChar);
                result = number.ToString(formatBuilder.ToString());
            }

            // The non-short-circuit & evaluates both flags. The interned result is stored under
            // the final id, which is the redirect target if one was followed.
            if (!skipCache & storeInCache) {
                result = string.Intern(result);
                cache[id] = result;
                // At a fixed cache size the stream is closed and the key material dropped. A later
                // miss finds reader null and reinitializes.
                if (cache.Count == (seed + -1299630582 ^ offset)) {
                    lock (cache) {
                        if (reader != null) {
                            reader.Close();
                            reader = null;
                            sharedKeyBlock = null;
                            publicKeyToken = null;
                        }
                    }
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Falls back to parsing FullName when GetName throws.
    /// </summary>
    static AssemblyName GetAssemblyName(Assembly assembly) {
        AssemblyName name;
        try {
            name = assembly.GetName();
        } catch {
            name = new AssemblyName(assembly.FullName);
        }

        return name;
    }

    /// <summary>
    /// An empty token is turned into null, so callers need only a null check.
    /// </summary>
    static Byte[] GetPublicKeyToken(AssemblyName assemblyName) {
        Byte[] token;
        token = assemblyName.GetPublicKeyToken();
        if (token != null) {
            Int32 tokenLength = token.Length;
            if (tokenLength == 0) {
                token = null;
            }
        }

        return token;
    }

    /// <summary>
    /// Each flag byte controls the next 8 items, lowest bit first. A clear bit copies one literal
    /// byte. A set bit reads two bytes: the top 6 bits of the first plus 3 give the count (3 to
    /// 66), and the low 10 bits of the pair give the back distance. Example: 0x0C, 0x05 copies 6
    /// bytes from 5 back.
    /// </summary>
    static void Decompress(Byte[] source, System.Int32 sourceIndex, Byte[] target) {
        int targetIndex = 0;
        int flagBit = 128;
        int flagByte = 0;
        int end = target.Length;
        while (targetIndex < end) {
            // flagBit starts at 128, so the first pass shifts it to 256 and loads a flag byte
            // before any item is read.
            if ((flagBit = flagBit << 1) == 256) {
                flagBit = 1;
                flagByte = source[sourceIndex++];
            }

            if ((flagByte & flagBit) != 0) {
                System.Int32 copyCount = (source[sourceIndex] >> 2) + 3;
                System.Int32 distance = (source[sourceIndex] << 8 | source[sourceIndex + 1]) & 1023;
                sourceIndex = sourceIndex + 2;
                int copyIndex = targetIndex - distance;
                // A distance reaching before the start of the output stops decompression, and the
                // rest of target stays zero.
                if (copyIndex < 0) {
                    return;
                }

                // Copying byte by byte lets a back reference overlap the bytes it is writing,
                // which repeats short runs. The copy also stops at the end of target.
                while ((copyCount = copyCount - 1) >= 0 && targetIndex < end) {
                    target[targetIndex++] = target[copyIndex++];
                }
            } else {
                target[targetIndex++] = source[sourceIndex++];
            }
        }
    }

    /// <summary>
    /// Reads little-endian integers through a reusable 4-byte buffer. It must not be used after
    /// Close, because Close nulls both the stream and the buffer.
    /// </summary>
    sealed class BinaryStreamReader {
        Stream stream;

        Byte[] buffer;

        public BinaryStreamReader(Stream source) {
            stream = source;
            buffer = new Byte[4];
        }

        public Stream GetStream() {
            return stream;
        }

        public Int16 ReadInt16() {
            FillBuffer(2);
            return (Int16) (buffer[0] | buffer[1] << 8);
        }

        public int ReadInt32() {
            FillBuffer(4);
            return buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24;
        }

        static void ThrowEndOfStream() {
            throw new EndOfStreamException();
        }

        /// <summary>
        /// Loops until count bytes arrive and throws EndOfStreamException if the stream ends first.
        /// A single byte goes through ReadByte instead.
        /// </summary>
        void FillBuffer(System.Int32 count) {
            System.Int32 filled = 0;
            System.Int32 read = 0;
            if (count == 1) {
                read = stream.ReadByte();
                if (read == -1) {
                    ThrowEndOfStream();
                }

                buffer[0] = (System.Byte) read;
                return;
            }

            do {
                read = stream.Read(buffer, filled, count - filled);
                if (read == 0) {
                    ThrowEndOfStream();
                }

                filled += read;
            } while (filled < count);
        }

        public void Close() {
            Stream current;
            current = stream;
            stream = null;
            if (current != null) {
                current.Close();
            }

            buffer = null;
        }

        /// <summary>
        /// Unlike FillBuffer, this returns a shorter array at end of stream instead of throwing.
        /// Passing the remaining count as the length keeps each read inside the array.
        /// </summary>
        public Byte[] ReadBytes(System.Int32 count) {
            if (count < 0) {
                throw new ArgumentOutOfRangeException();
            }

            Byte[] result = new Byte[count];
            int total = 0;
            do {
                int read = stream.Read(result, total, count);
                if (read == 0) {
                    break;
                }

                total += read;
                count -= read;
            } while (count > 0);

            if (total != result.Length) {
                Byte[] trimmed = new Byte[total];
                System.Buffer.BlockCopy(result, 0, trimmed, 0, total);
                result = trimmed;
            }

            return result;
        }
    }
}
