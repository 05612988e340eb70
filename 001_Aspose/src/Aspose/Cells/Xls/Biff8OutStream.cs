using System;
#if NET35
#endif

namespace Aspose.Cells.Xls
{
	internal class Biff8OutStream
	{
		private DataOutStream _stream;
		private byte[] _data;
		private int _pos;
		private byte[] Reserved;


		internal Biff8OutStream(DataOutStream stream, int size)
		{
			_data = new byte[size + 4];
			_pos = 0;
			Reserved = new byte[8];
			_stream = stream;
		}

		internal void StartRecord(int id)
		{
			_data[0] = (byte)id;
			_data[1] = (byte)(id >> 8);
			_pos = 4;
		}

		internal void EndRecord()
		{
			int l, h;
			l = _pos - 4;
			h = (l >> 8);
			l &= 0xff;
			_data[2] = (byte)l;
			_data[3] = (byte)h;
			_stream.WriteData(_data, 0, _pos);
		}

		internal void WriteRef8U(Aspose.Cells.CellArea ca)
		{
			Write(ca.StartRow, 2);
			Write(ca.EndRow, 2);
			Write(ca.StartColumn, 2);
			Write(ca.EndColumn, 2);
		}

		internal void WriteReserved(int count)
		{
			Array.Copy(Reserved, 0, _data, _pos, count);
			_pos += count;
		}

		internal void Write(int v, int count)
		{
			Array.Copy(BitConverter.GetBytes(v), 0, _data, _pos, count);
			_pos += count;
		}

		internal void Write(double v)
		{
			Array.Copy(BitConverter.GetBytes(v), 0, _data, _pos, 8);
			_pos += 8;
		}

		internal void Write(byte[] v)
		{
			Array.Copy(v, 0, _data, _pos, v.Length);
			_pos +=v.Length;
		}

		internal void WriteRecord(byte[] v)
		{
			_stream.WriteData(v);
		}

		internal void Write(byte v)
		{
			_data[_pos] = v;
			_pos ++;
		}

		internal int WriteBiff8String(string str)
		{
			int i = BiffStringHelper.WriteString(_data, _pos, str);
				_pos += i;
      return i;
		}
	}
}
