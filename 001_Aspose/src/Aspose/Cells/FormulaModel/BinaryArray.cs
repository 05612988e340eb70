/*
 * Growable byte buffer whose write position is also its length. Each write first calls Check to
 * reallocate, shorts are stored low byte first, and ToArray trims the buffer to the bytes written.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
	internal class BinaryArray
	{
		internal byte[] _data;

		private int _pos;

		/// <summary>
		/// Treats the given bytes as already written, so the next write grows into a copy.
		/// </summary>
		internal BinaryArray(byte[] data)
		{
			_data = data;
			_pos = data.Length;
		}

		internal BinaryArray(int length)
		{
			// Capacities below 16 are doubled: a request for 10 gives 20 bytes.
			if (length < 16)
			{
				length *= 2;
			}
			_data = new byte[length];
			_pos = 0;
		}

		internal void Write(byte value)
		{
			Check(1);
			_data[_pos++] = value;
		}

		internal void Write(short value)
		{
			Check(2);
			_data[_pos++] = (byte)(value & 0xFF);
			_data[_pos++] = (byte)((value >> 8) & 0xFF);
		}
		internal void Write(byte[] data, int offset, int length)
		{
			Check(length);
			Array.Copy(data, offset, _data, _pos, length);
			_pos += length;
		}

		internal void Set(int pos, byte[] data, int offset, int length)
		{
			Array.Copy(data, offset, _data, pos, length);
		}

		/// <summary>
		/// Shifts the bytes from pos onward right by length; the opened gap keeps its old contents.
		/// </summary>
		internal void Insert(int pos, int length)
		{
			Check(length);
			Array.Copy(_data, pos, _data, pos + length, _pos - pos);
			_pos += length;
		}

		internal void Seek(int length)
		{
			Check(length);
			_pos += length;
		}

		internal void Read(byte[] data, int offset)
		{
			Array.Copy(_data, 0, data, offset, _pos);
		}

		internal byte[] ToArray()
		{
			// When the buffer is exactly full, the internal array itself is returned, not a copy.
			if (_pos == _data.Length) return _data;
			byte[] array = new byte[_pos];
			Array.Copy(_data, 0, array, 0, _pos);
			return array;
		}

		private void Check(int length)
		{
			if (_pos + length > _data.Length)
			{
				// The new size is twice the capacity, or twice the needed size if that is larger:
				// capacity 20 at position 18 writing 30 bytes needs 48, so 96 is allocated.
				int num = _data.Length << 1;
				if (_pos + length > num)
				{
					num = (_pos + length << 1);
				}
				byte[] array = new byte[num];
				Array.Copy(_data, 0, array, 0, _pos);
				_data = array;
			}
		}

		internal int Length
		{
			get
			{
				return _pos;
			}
		}

		internal int Write8BitsUnicodeString(string str, bool is16bits)
		{
			// The header is the character count (one byte, or two when is16bits) then a flag byte:
			// 0 when the encoded data has one byte per character, else 1. The return value counts
			// both header and data.
			int num = is16bits ? 3 : 2;
			if (string.IsNullOrEmpty(str))
			{
				Check(num);
				_data[_pos] = 0;
				_data[_pos + 1] = 0;
				if (is16bits)
				{
					_data[_pos + 2] = 0;
				}
				_pos += num;
				return num;
			}
			byte[] stringData = BiffStringHelper.GetStringData(str);
			Check(num + stringData.Length);
			if (is16bits)
			{
				_data[_pos++] = (byte)(str.Length & 0xFF);
				_data[_pos++] = (byte)((str.Length >> 8) & 0xFF);
			}
			else
			{
				_data[_pos++] = (byte)str.Length;
			}
			bool flag = stringData.Length == str.Length;
			_data[_pos++] = (flag ? ((byte)0) : ((byte)1));
			Array.Copy(stringData, 0, _data, _pos, stringData.Length);
			_pos += stringData.Length;
			return num + stringData.Length;
		}
	}
}
