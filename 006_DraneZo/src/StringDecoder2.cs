/*
 * Returns strings by integer id from an embedded resource, decrypting each one on first use and
 * caching it. GetString checks the cache first. DecodeString opens the resource once, derives a
 * key, seeks to an offset computed from the id, and reads key bytes plus a length word whose high
 * bits carry flags. The bytes are then unscrambled with a byte-chained stream cipher, optionally
 * XORed with the public key token, optionally expanded by Decompress, and turned into characters.
 * Stream access and shared setup run under a lock on the cache.
 */
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

internal static partial class StringDecoder2
{
	/// <summary>
	/// Holds decoded strings by id and also serves as the lock object that serializes all resource
	/// reads.
	/// </summary>
	private static ConcurrentDictionary<int, string> cache;
	/// <summary>
	/// Set when the resource header gives one key table for every string; otherwise each string
	/// reads its own key bytes.
	/// </summary>
	private static byte[] sharedKey;
	private static int state;
	private static int seed;
	private static DecoderFlags flags;
	private static ResourceStreamReader reader;
	private static byte[] publicKeyToken;
	private static int key;
	/// <summary>
	/// Key length used for every string when no shared table exists; -1 means each string carries
	/// its own length prefix.
	/// </summary>
	private static short fixedKeyLength;

	[MethodImpl(MethodImplOptions.NoInlining)]
	static StringDecoder2()
	{
		int q = -867128271;
		int n = -421345352 - q;
		cache = new ConcurrentDictionary<int, string>();
		seed += -~-~~-(-~~(q ^ -440521054 ^ n));
		flags |= DecoderFlags.Enabled;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static string GetString(int a)
	{
		// A cache hit skips the lock entirely; passing true lets the decoded result be cached.
		return (!cache.TryGetValue(a, out string z)) ? DecodeString(a, true) : z;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static string DecodeString(int a, bool b)
	{
		int q = 1936428296;
		int n = 1473989370 - q;
		bool checkCache = false;
		while (true)
		{
			if (checkCache && cache.TryGetValue(a, out string cached))
			{
				return cached;
			}
			int e;
			int length;
			int flagsWord;
			int stateSnapshot;
			int expected;
			int marker;
			byte[] keyBytes;
			byte[] data;
			byte[] token;
			lock (cache)
			{
				// Runs on the first call only: opens the resource, reads its header and derives
				// key; later calls reuse key.
				if (reader == null)
				{
					Assembly assembly = Assembly.GetExecutingAssembly();
					state = state | -1759731080 ^ q ^ n;
					StringBuilder nameBuilder = new StringBuilder();
					int nameCode = -648221608 + q + n;
					nameBuilder.Append((char)(byte)(nameCode >> 24)).Append((char)(byte)(nameCode >> 16)).Append((char)(byte)nameCode).Append((char)(byte)(nameCode >> 8));
					nameCode = -1371635920 - q - n;
					nameBuilder.Append((char)(byte)nameCode).Append((char)(byte)(nameCode >> 8)).Append((char)(byte)(nameCode >> 24)).Append((char)(byte)(nameCode >> 16));
					nameCode = -1761333089 ^ q ^ n;
					nameBuilder.Append((char)(byte)nameCode);
					Stream stream = assembly.GetManifestResourceStream(nameBuilder.ToString());
					reader = new ResourceStreamReader(stream);
					short tableLength = (short)(reader.ReadInt16() ^ (short)(-~~-(-~-~~(1473985149 - q - n))));
					if (tableLength != 0)
					{
						sharedKey = reader.ReadBytes(tableLength);
					}
					else
					{
						fixedKeyLength = (short)(reader.ReadInt16() ^ (short)(-~~-(-~-~~(-1473991524 + q ^ n))));
					}
					publicKeyToken = GetPublicKeyToken(GetAssemblyName(assembly));
					e = seed;
					seed = 0;
					e ^= (1388007826 ^ q) - n;
					e ^= 1435833929 - q ^ n;
					int sum = (-2067116001 ^ q) + n ^ e;
					int mix = sum * (q + 1896105367 - n) % (-1868358397 - q + n);
					int step = 1896100191 + q - n;
					Sequences.TransformedSequence sequence = new Sequences.TransformedSequence(-1896100076 - q | n);
					sequence.ftce = mix;
					IValueProvider<int> enumerator = ((IElementSequence<int>)sequence).GetEnumerator();
					try
					{
						while (enumerator.__n0c21dc0636e3912efd536715())
						{
							int value = enumerator.Value();
							mix ^= value - step;
							step -= 3 + mix >> 8;
						}
					}
					finally
					{
						if (enumerator != null)
						{
							enumerator.Flush();
						}
					}
					e ^= ~-~-(-~~-~(2001913857 ^ q ^ n));
					e = mix + e;
					key = e;
					state = state & -2130431908 + q - n ^ (1761333658 ^ q) + n;
					if (((int)flags & -~~-~-~-~(1473989351 - q - n)) == 0)
					{
						state = q + -1473945408 + n;
					}
				}
				else
				{
					e = key;
				}
				// In this state nothing is decoded and a fixed three-character string is returned.
				if (state == (q ^ -1761305792 ^ n))
				{
					char[] chars = new char[3];
					chars[0] = (char)(1473989458 - q - n);
					chars[1] = '0';
					chars[2] = (char)(-1473989282 + q + n);
					return new string(chars);
				}
				// The id, mixed with key, gives the absolute stream offset of the entry.
				int position = a ^ (q ^ -1173834817 ^ n) ^ e;
				position ^= q + -731424621 + n;
				reader.GetStream().Position = position;
				if (sharedKey != null)
				{
					keyBytes = sharedKey;
				}
				else
				{
					short keyLength;
					if (fixedKeyLength == -1)
					{
						keyLength = (short)(reader.ReadInt16() ^ 1474007257 - q - n ^ position);
					}
					else
					{
						keyLength = fixedKeyLength;
					}
					if (keyLength == 0)
					{
						keyBytes = null;
					}
					else
					{
						keyBytes = reader.ReadBytes(keyLength);
						for (int y = 0; y != keyBytes.Length; y++)
						{
							// Each key byte is XORed with byte y mod 4 of key, cycling through its
							// four bytes.
							keyBytes[y] ^= (byte)(key >> ((3 & y) << 3));
						}
					}
				}
				length = reader.ReadInt32() ^ position ^ -~-~-~~-~((-178113095 ^ q) + n) ^ e;
				// A sentinel length marks a redirect: the next four bytes give another id, and the
				// loop restarts with it so a cached entry can be returned.
				if (length == (-1896100076 - q | n))
				{
					byte[] redirect = reader.ReadBytes(4);
					a = 42121636 ^ q ^ n ^ e;
					a = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -a;
					checkCache = true;
					continue;
				}
				stateSnapshot = state;
				marker = 1475597184 - q - n;
				flagsWord = length;
				expected = stateSnapshot - 12;
				// Masking keeps only the byte count; the unmasked value stays in flagsWord for the
				// flag tests below.
				length &= -1205553915 + q + n;
				data = reader.ReadBytes(length);
				token = publicKeyToken;
			}
			// Decryption from here on works on local copies, so it runs outside the lock.
			bool singleByteChars = (flagsWord & (937118458 - q ^ n)) != 0;
			bool compressed = (flagsWord & q + -400247546 + n) != 0;
			bool noCache = (flagsWord & (-673494278 - q ^ n)) != 0;
			byte first = keyBytes[1];
			int count = data.Length;
			byte previous = (byte)(count + 11 ^ first + 7);
			// The cipher chains on the previous ciphertext byte; previous starts from the data
			// length and key byte 1.
			uint generator = (keyBytes[0] | (uint)keyBytes[2] << 8) + ((uint)previous << 3);
			ushort bits = 0;
			for (int j = 0; j < count; j++)
			{
				// A linear congruential generator advances every second byte, and each 16-bit
				// output supplies two key bytes, low then high.
				if ((1 & j) == 0)
				{
					generator = generator * (uint)((q ^ -1759998745) - n) + (uint)(-1893569063 - q + n);
					bits = (ushort)(generator >> 16);
				}
				byte low = (byte)bits;
				bits >>= 8;
				byte current = data[j];
				data[j] = (byte)(first ^ current ^ previous + 3 ^ low);
				previous = current;
			}
			if (token != null != !(marker == stateSnapshot))
			{
				for (int k = 0; k < length; k++)
				{
					byte rotated = token[k & 7];
					rotated = (byte)(rotated << 3 | rotated >> 5);
					data[k] = (byte)(data[k] ^ rotated);
				}
			}
			int charCount;
			byte[] raw;
			if (!compressed)
			{
				charCount = length;
				raw = data;
			}
			else
			{
				// Compressed data starts with the expanded size in four bytes ordered 2, 0, 3, 1
				// from low to high; decompression starts after them.
				charCount = data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24;
				raw = new byte[charCount];
				Decompress(data, 4, raw);
			}
			string result;
			if (singleByteChars && expected == marker - 12)
			{
				char[] chars = new char[charCount];
				for (int v = 0; v < charCount; v++)
				{
					chars[v] = (char)raw[v];
				}
				result = new string(chars);
			}
			else
			{
				char[] chars = new char[charCount / 2];
				int sh = 0;
				for (int z = 0; z < charCount; z += 2)
				{
					chars[sh++] = (char)(raw[z] | raw[z + 1] << 8);
				}
				result = new string(chars);
			}
			expected += (-1761333115 ^ q ^ n) + (3 & expected) << 5;
			// If the check value does not come out as expected, the result is replaced by a number
			// derived from the id and length, formatted with a one-character format string.
			if (expected != marker - 12 + (1896100201 + q - n + (marker - 12 & 3) << 5))
			{
				int number = a + length ^ -1895163506 - q + n ^ expected & 1896101367 + q - n;
				StringBuilder formatBuilder = new StringBuilder();
				int formatCode = -1761333086 ^ q ^ n;
				formatBuilder.Append((char)(byte)formatCode);
				result = number.ToString(formatBuilder.ToString());
			}
			// Interning and caching happen only when the entry lacks the no-cache flag and the
			// caller asked for caching.
			if (!noCache & b)
			{
				result = string.Intern(result);
				cache[a] = result;
			}
			return result;
		}
	}

	private static AssemblyName GetAssemblyName(Assembly a)
	{
		try
		{
			// If GetName throws, the name is rebuilt by parsing FullName.
			return a.GetName();
		}
		catch
		{
			return new AssemblyName(a.FullName);
		}
	}

	private static byte[] GetPublicKeyToken(AssemblyName a)
	{
		byte[] publicKeyToken = a.GetPublicKeyToken();
		if (publicKeyToken != null && publicKeyToken.Length == 0)
		{
			return null;
		}
		return publicKeyToken;
	}

	/// <summary>
	/// Expands an LZ-style stream from a, starting at offset b, until c is full.
	/// </summary>
	private static void Decompress(byte[] a, int b, byte[] c)
	{
		int i = 0;
		int num = 128;
		int num2 = 0;
		int num5 = 0;
		int num6 = c.Length;
		while (i < num6)
		{
			// The flag mask starts at 128, so the first pass reads a control byte; its bits are
			// then tested from lowest to highest, one per item.
			if ((num <<= 1) == 256)
			{
				num = 1;
				num2 = a[b++];
			}
			if ((num2 & num) != 0)
			{
				int num7 = (a[b] >> 2) + 3;
				// A back-reference takes two bytes: the top 6 bits of the first byte plus 3 give
				// the length, and the low 10 bits give the distance. For example, bytes 0x08 0x05
				// copy 5 bytes from 5 back.
				int num8 = ((a[b] << 8) | a[b + 1]) & 0x3FF;
				b += 2;
				num5 = i - num8;
				// A distance reaching before the start of the output ends decoding early, leaving
				// the rest of c unchanged.
				if (num5 < 0)
				{
					break;
				}
				while (--num7 >= 0 && i < num6)
				{
					c[i++] = c[num5++];
				}
			}
			else
			{
				c[i++] = a[b++];
			}
		}
	}

	private sealed class ResourceStreamReader
	{
		private Stream stream;
		private byte[] buffer;

		public ResourceStreamReader(Stream a)
		{
			stream = a;
			buffer = new byte[4];
		}

		public Stream GetStream()
		{
			return stream;
		}

		public short ReadInt16()
		{
			FillBuffer(2);
			return (short)(buffer[0] | (buffer[1] << 8));
		}

		public int ReadInt32()
		{
			FillBuffer(4);
			return (buffer[0] | (buffer[1] << 8) | (buffer[2] << 16) | (buffer[3] << 24));
		}

		private static void ThrowEndOfStream()
		{
			throw new EndOfStreamException();
		}

		private void FillBuffer(int a)
		{
			int num = 0;
			int num2 = 0;
			if (a == 1)
			{
				num2 = stream.ReadByte();
				if (num2 == -1)
				{
					ThrowEndOfStream();
				}
				buffer[0] = (byte)num2;
			}
			else
			{
				// Loops because Read may return fewer bytes than asked for; a zero-byte read
				// throws EndOfStreamException.
				do
				{
					num2 = stream.Read(buffer, num, a - num);
					if (num2 == 0)
					{
						ThrowEndOfStream();
					}
					num += num2;
				}
				while (num < a);
			}
		}

		public void Close()
		{
			Stream current = stream;
			stream = null;
			current?.Close();
			buffer = null;
		}

		public byte[] ReadBytes(int a)
		{
			if (a < 0)
			{
				throw new System.ArgumentOutOfRangeException();
			}
			byte[] array = new byte[a];
			int num = 0;
			do
			{
				int num2 = stream.Read(array, num, a);
				if (num2 == 0)
				{
					break;
				}
				num += num2;
				a -= num2;
			}
			while (a > 0);
			// Unlike FillBuffer, a short stream is not an error here: the array is trimmed to the
			// bytes actually read.
			if (num != array.Length)
			{
				byte[] array2 = new byte[num];
				System.Buffer.BlockCopy(array, 0, array2, 0, num);
				array = array2;
			}
			return array;
		}
	}
}
