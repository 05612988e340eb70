/*
 * Holds the running state for one read: header and text byte streams, a counter, a secondary byte,
 * a score and two ChunkedBuffer sources. The constructor seeds this from the header buffer, and
 * SetTargetSource must supply the second source before Flush reads its payload words.
 */
using GalnoRas.Merger.Exceptions;
using System.Linq;
using System.IO;
using System.Text;

internal sealed class ReaderState
{
	private MemoryStream _textStream = new MemoryStream();

	private byte _secondaryByte = 255;

	private byte _counter;

	private byte[] _headerFlags;

	private int _score;

	private MemoryStream _headerStream = new MemoryStream();

	private ChunkedBuffer _primarySource;

	private ChunkedBuffer _secondarySource;

	internal ReaderState(ChunkedBuffer encryptionTable, byte[] buffer, bool canDecrypt, bool doNotConvert)
	{
		// When the two flags differ, the first two header bytes seed the counter and the secondary
		// byte, so the buffer then needs at least two bytes.
		if (canDecrypt != doNotConvert)
		{
			_counter = buffer[0];
			_secondaryByte = buffer[1];
		}
		_headerStream.Write(buffer, 0, buffer.Length);
		if (TestHeaderFlag(buffer))
		{
			_score = 10;
		}

		if (!encryptionTable.GetFlag())
		{
			encryptionTable.ComputeChecksum(0);
		}

		_primarySource = encryptionTable;
	}

	internal bool TestHeaderFlag(byte[] buffer)
	{
		_headerFlags = new byte[buffer.Length];
		for (int i = 0; i < buffer.Length; i++)
		{
			// Each flag byte keeps only the top bit of its source byte and sets bit 1, so it is
			// either 2 or 130; an empty buffer makes the read at index 0 throw.
			_headerFlags[i] = (byte)(buffer[i] & 128u);
			_headerFlags[i] |= 2;
		}

		return (_headerFlags[0] & 8u) == 8;
	}

	internal bool AppendUnicodeText(byte[] buffer, string key)
	{
		buffer = new UnicodeEncoding().GetBytes(key);
		_textStream.Write(buffer, 0, buffer.Length);
		Advance();
		// Each key char adds two UTF-16 bytes, so this stays true until 8 chars have been written
		// in total; "abc" leaves 6 bytes and returns true.
		if (_textStream.Length < 16)
		{
			return true;
		}
		return false;
	}

	internal ChunkedBuffer SetTargetSource(int[] randomNumbers, ChunkedBuffer encryptionTable)
	{
		_secondarySource = encryptionTable;
		return _primarySource;
	}

	internal void Flush(bool isDecrypt)
	{
		if (isDecrypt)
		{
			_counter = 0;
		}
		if (_headerStream.Length > 0)
		{
			// Walks back from the last header byte over half the length plus one: 6 bytes check
			// indices 5 down to 2, and a single byte checks index 0.
			int num = (int)_headerStream.Length / 2 + 1;
			byte[] array = _headerStream.ToArray();
			if (RuntimeSettings.GetVersion() == byte.MaxValue)
			{
				RuntimeSettings.SetCounter(128);
			}

			int num2 = array.Length - 1;
			for (int i = 0; i < num; i++)
			{
				if (array[num2] == byte.MaxValue)
				{
					_score++;
				}
				if (array[num2] != (byte)_secondarySource.GetPayloadWords()[num2])
				{
					RuntimeSettings.Reset(128);
				}

				num2--;
			}
		}
	}

	internal void LoadSecondaryByte(string data, bool isDecrypt)
	{
		StreamKeyDeriver deriver = new StreamKeyDeriver(this);
		int[] array = deriver.Compute(5u, 5u);
		if (array.Length >= 10)
		{
			_secondaryByte = (byte)array[9];
		}
	}

	private void Advance()
	{
		if (_score != 10)
		{
			_score += 5;
		}

		// The byte decrement wraps from 0 to 255 in an unchecked context.
		_counter--;
	}

	internal MemoryStream GetHeaderStream()
	{
		return _headerStream;
	}

	internal byte GetCounter()
	{
		return _counter;
	}

	internal byte GetSecondaryByte()
	{
		return _secondaryByte;
	}

	internal MemoryStream GetTextStream()
	{
		return _textStream;
	}

	internal ChunkedBuffer GetPrimarySource()
	{
		return _primarySource;
	}

	internal ChunkedBuffer GetSecondarySource()
	{
		return _secondarySource;
	}
}
