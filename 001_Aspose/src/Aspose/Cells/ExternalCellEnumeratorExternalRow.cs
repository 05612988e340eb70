/*
 * Reads the cells of one ExternalRow from its packed byte buffer, decoding each into a single
 * reused CellData. _pos is the byte offset of the next cell; MoveNext decodes one cell and reports
 * false once the decoded column passes _endColumn. MoveTo seeks forward to a column and rewinds
 * with Reset when the target lies behind.
 */
namespace Aspose.Cells
{
	internal class ExternalCellEnumeratorExternalRow : CellDataEnumerator
	{
		/// <summary>
		/// Every step overwrites this single instance, so callers that keep a cell must copy it.
		/// </summary>
		private readonly global::Aspose.Cells.CellsSs.CellData _data = new global::Aspose.Cells.CellsSs.CellData();

		private readonly ExternalRow _parent;

		private readonly short _startColumn;

		private readonly short _endColumn;

		private readonly int _startPos;

		private readonly int _lengthOfBytes;

		private int _pos;

		internal ExternalCellEnumeratorExternalRow(ExternalRow parent, int startColumn, int endColumn)
		{
			_parent = parent;
			_lengthOfBytes = parent.LengthOfBytes;
			if (startColumn < 0)
			{
				_data.Column = -1;
				_pos = 10;
				_startPos = _pos;
				_startColumn = _data.Column;
				_endColumn = (short)endColumn;
				return;
			}
			_data.Column = (short)startColumn;
			_pos = parent.GetPosition(_data, -1, -1, false, false);
			// When there is no position for the start column, _pos is set to the end, so MoveNext
			// returns false at once.
			if (_pos < 0)
			{
				_pos = _lengthOfBytes;
				_startPos = _pos;
				_startColumn = -1;
				_endColumn = -1;
				return;
			}
			_startPos = _pos;
			// After Reset, the current column reads one below the first requested column.
			_data.Column--;
			_startColumn = _data.Column;
			_endColumn = (short)endColumn;
		}

		public override bool MoveNext()
		{
			if (_pos < _lengthOfBytes)
			{
				_pos = _parent.ToCellData(_pos, _data);
				return _data.Column <= _endColumn;
			}
			_data.Column = -1;
			return false;
		}

		public override int CurrentRowIndex => _parent.Index;

		public override int CurrentCellPosition => _pos;

		public override global::Aspose.Cells.CellsSs.CellData CurrentCellData => _data;

		public override object Current => _data;

		public override void Reset()
		{
			base.Reset();
			_pos = _startPos;
			_data.Column = _startColumn;
		}

		public bool MoveTo(int column)
		{
			// With cells at columns 2, 5 and 9, MoveTo(4) decodes 2 and then 5, and returns true
			// on column 5 if it is within _endColumn.
			if (_data.Column == column)
			{
				return true;
			}
			if (column < _startColumn)
			{
				Reset();
				return MoveNext();
			}
			if (column > _endColumn)
			{
				return false;
			}
			if (_data.Column > column || _data.Column < 0)
			{
				Reset();
			}
			if (_pos == _lengthOfBytes)
			{
				return false;
			}
			_pos = _parent.ToCellData(_pos, _data);
			if (_data.Column >= column)
			{
				return _data.Column <= _endColumn;
			}
			while (_pos < _lengthOfBytes)
			{
				_pos = _parent.ToCellData(_pos, _data);
				if (_data.Column >= column)
				{
					return _data.Column <= _endColumn;
				}
			}
			return false;
		}
	}
}
