/*
 * Presents a stack of equally tall tiles as one 2-D array. Tile j holds rows j*rowsPerTile through
 * j*rowsPerTile + rowsPerTile - 1, and a null slot stands for an empty band. The constructor
 * derives the occupied bounds from the non-empty tiles. Lookups, row extraction and the cursor
 * divide a global row by rowsPerTile to pick a tile and use the remainder inside it. Iteration
 * shares tileIndex and currentTile: Reset must run before MoveNext, and HasElement also
 * repositions them.
 */
using System;


internal sealed class StridedTileGrid : ArrayView
{
	private readonly Cursor2[] tiles;

	private readonly int rowsPerTile;

	private readonly int columnCount;

	private readonly int firstRow;

	private readonly int lastRow;

	private readonly int firstColumn;

	private readonly int lastColumn;

	private int tileIndex;

	private Cursor2 currentTile;

	public StridedTileGrid(ValueKind6 layout, ValueKind4 order, Cursor2[] tiles, int rowsPerTile, int columnCount) : base(layout, order)
	{
		this.tiles = tiles;
		this.rowsPerTile = rowsPerTile;
		this.columnCount = columnCount;
		int first = -1;
		int last = -1;
		int minColumn = 2147483647;
		int maxColumn = -1;
		// From here the local columnCount is the last column index, so maxColumn stops updating
		// once it reaches that edge, just as minColumn stops at 0.
		columnCount--;
		for (int j = 0; j < tiles.Length; j++)
		{
			Cursor2 tile = tiles[j];
			if (tile != null)
			{
				int tileLastRow = tile.LastRow();
				if (tileLastRow > -1)
				{
					// Tile rows are offset by the tile's band, so with rowsPerTile 100, row 30 of
					// tile 2 becomes row 230. last ends with the last non-empty tile's value and
					// first with the first one's.
					last = j * rowsPerTile + tileLastRow;
					if (first < 0)
					{
						first = j * rowsPerTile + tile.FirstRow();
					}
					if (minColumn > 0)
					{
						minColumn = Math.Min(tile.FirstColumn(), minColumn);
					}
					if (maxColumn < columnCount)
					{
						maxColumn = Math.Max(tile.LastColumn(), maxColumn);
					}
				}
				else
				{
					// Empty tiles are set to null in the array passed in, so the caller's array
					// changes as well.
					tiles[j] = null;
				}
			}
		}
		// With no non-empty tile all four bounds are -1, and Reset checks for that before touching
		// any tile.
		if (last < 0)
		{
			this.lastRow = -1;
			this.firstRow = -1;
			this.lastColumn = -1;
			this.firstColumn = -1;
		}
		else
		{
			this.lastRow = last;
			this.firstRow = first;
			this.lastColumn = maxColumn;
			this.firstColumn = minColumn;
		}
		// Starting at tiles.Length makes MoveNext return false until Reset has been called.
		this.tileIndex = tiles.Length;
	}

	internal Cursor2[] GetTiles()
	{
		return this.tiles;
	}

	public override int Rows()
	{
		return this.rowsPerTile * this.tiles.Length;
	}

	public override int Columns()
	{
		return this.columnCount;
	}

	public override int Count()
	{
		return this.Rows() * this.columnCount;
	}

	public override bool IsScalar()
	{
		return false;
	}

	public override bool IsColumnVector()
	{
		return false;
	}

	public override bool IsRowVector()
	{
		return this.columnCount < 2;
	}

	public override FormulaValue2 GetElement(int row, int column)
	{
		int index = row / this.rowsPerTile;
		Cursor2 tile = this.tiles[index];
		FormulaValue2 result;
		if (tile == null)
		{
			result = null;
		}
		else
		{
			// The remainder gives the row inside the tile; a null slot yields null rather than
			// throwing.
			result = tile.GetElement(row % this.rowsPerTile, column);
		}
		return result;
	}

	public override void Reset()
	{
		if (this.lastRow >= 0)
		{
			// Since lastRow is at least 0, some tile is non-null, so the scan below stops on a
			// tile.
			this.tileIndex = 0;
			this.currentTile = this.tiles[this.tileIndex];
			if (this.currentTile != null)
			{
				this.currentTile.Reset();
			}
			else
			{
				do
				{
					this.tileIndex++;
					if (this.tileIndex == this.tiles.Length)
					{
						break;
					}
					this.currentTile = this.tiles[this.tileIndex];
				}
				while (this.currentTile == null);
				if (this.currentTile != null)
				{
					this.currentTile.Reset();
				}
			}
		}
	}

	public override bool HasElement(int row, int column)
	{
		this.tileIndex = row / this.rowsPerTile;
		this.currentTile = this.tiles[this.tileIndex];
		// On a miss this falls through to AdvanceTile, which moves the cursor to the first element
		// of the next non-empty tile and returns true if one exists.
		return (this.currentTile != null && this.currentTile.HasElement(row % this.rowsPerTile, column)) || this.AdvanceTile();
	}

	public override bool HasIndex(int index)
	{
		// Indexes are row-major: with columnCount 3, index 7 is row 2, column 1.
		int column = index % this.columnCount;
		int row = index / this.columnCount;
		return this.HasElement(row, column);
	}

	public override bool MoveNext()
	{
		if (this.tileIndex < this.tiles.Length)
		{
			if (this.currentTile.MoveNext())
			{
				return true;
			}
			if (this.AdvanceTile())
			{
				return true;
			}
		}
		return false;
	}

	private bool AdvanceTile()
	{
		while (true)
		{
			this.tileIndex++;
			if (this.tileIndex == this.tiles.Length)
			{
				return false;
			}
			this.currentTile = this.tiles[this.tileIndex];
			if (this.currentTile != null)
			{
				// Each newly entered tile is reset before its first MoveNext, so it starts from
				// its own beginning.
				this.currentTile.Reset();
				if (this.currentTile.MoveNext())
				{
					return true;
				}
			}
		}
	}

	public override FormulaValue2 CurrentElement()
	{
		return this.currentTile.CurrentElement();
	}

	public override int CurrentRow()
	{
		// With rowsPerTile 100, tileIndex 2 and tile row 5, the grid row is 205.
		return this.rowsPerTile * this.tileIndex + this.currentTile.CurrentRow();
	}

	public override int CurrentColumn()
	{
		return this.currentTile.CurrentColumn();
	}

	public override int LinearIndex()
	{
		return (this.rowsPerTile * this.tileIndex + this.currentTile.CurrentRow()) * this.columnCount + this.currentTile.CurrentColumn();
	}

	public override Cursor2 Row(int row)
	{
		Cursor2 tile = this.tiles[row / this.rowsPerTile];
		Cursor2 result;
		if (tile == null)
		{
			// A missing tile becomes a 1 by columnCount array of null references.
			result = new BroadcastArray(NullTypeMarker.NullRef, this.Layout(), this.Order(), 1, this.columnCount);
		}
		else
		{
			result = tile.Row(row % this.rowsPerTile);
		}
		return result;
	}

	public override Cursor2 RowRangeWith(int row, int start, int count, ValueKind6 layout, ValueKind4 order)
	{
		Cursor2 tile = this.tiles[row / this.rowsPerTile];
		Cursor2 result;
		if (tile == null)
		{
			result = new BroadcastArray(NullTypeMarker.NullRef, layout, order, 1, count);
		}
		else
		{
			result = tile.RowRangeWith(row % this.rowsPerTile, start, count, layout, order);
		}
		return result;
	}

	public override Cursor2 Column(int column)
	{
		Cursor2[] columnTiles = new Cursor2[this.tiles.Length];
		for (int i = 0; i < columnTiles.Length; i++)
		{
			if (this.tiles[i] != null)
			{
				columnTiles[i] = this.tiles[i].Column(column);
			}
		}
		// Going through the public constructor recomputes the bounds and nulls tiles whose column
		// is empty.
		return new StridedTileGrid(this.Layout(), this.Order(), columnTiles, this.rowsPerTile, 1);
	}

	public override Cursor2 ColumnRangeWith(int column, int start, int count, ValueKind6 layout, ValueKind4 order)
	{
		Cursor2[] columnTiles = new Cursor2[this.tiles.Length];
		for (int j = 0; j < columnTiles.Length; j++)
		{
			if (this.tiles[j] != null)
			{
				columnTiles[j] = this.tiles[j].ColumnRange(column, start, count);
			}
		}
		return new StridedTileGrid(layout, order, columnTiles, this.rowsPerTile, 1);
	}

	public override Cursor2 Slice(EvalContext3 context)
	{
		Cursor2[] sliced = null;
		for (int i = 0; i < this.tiles.Length; i++)
		{
			if (this.tiles[i] != null)
			{
				Cursor2 tile = ((ArrayRangeView2)this.tiles[i]).Slice(context);
				// While every tile's Slice returns the same object, this instance is returned. At
				// the first changed tile, earlier tiles are copied and every later tile is sliced.
				if (!object.ReferenceEquals(tile, this.tiles[i]))
				{
					sliced = new Cursor2[this.tiles.Length];
					Array.Copy(this.tiles, 0, sliced, 0, i);
					sliced[i] = tile;
					for (i++; i < this.tiles.Length; i++)
					{
						if (this.tiles[i] != null)
						{
							sliced[i] = ((ArrayRangeView2)this.tiles[i]).Slice(context);
						}
					}
					return new StridedTileGrid(this.Layout(), this.Order(), sliced, this.rowsPerTile, this.columnCount);
				}
			}
		}
		return this;
	}

	public override bool IsReversed()
	{
		for (int i = 0; i < this.tiles.Length; i++)
		{
			// True only when every non-null tile reports reversed, including when no tile is
			// present.
			if (this.tiles[i] != null && !((ArgumentBase)this.tiles[i]).IsReversed())
			{
				return false;
			}
		}
		return true;
	}

	public override void IsReversed(bool value)
	{
		for (int i = 0; i < this.tiles.Length; i++)
		{
			if (this.tiles[i] != null)
			{
				((ArgumentBase)this.tiles[i]).IsReversed(value);
			}
		}
	}

	public override bool IsSparse()
	{
		for (int i = 0; i < this.tiles.Length; i++)
		{
			if (this.tiles[i] != null && !this.tiles[i].IsSparse())
			{
				return true;
			}
		}
		return false;
	}

	public override bool IsDense()
	{
		for (int i = 0; i < this.tiles.Length; i++)
		{
			if (this.tiles[i] != null && !this.tiles[i].IsDense())
			{
				return true;
			}
		}
		return false;
	}

	public override bool HasCurrent()
	{
		return true;
	}

	public override int FirstRow()
	{
		return this.firstRow;
	}

	public override int LastRow()
	{
		return this.lastRow;
	}

	public override int FirstColumn()
	{
		return this.firstColumn;
	}

	public override int LastColumn()
	{
		return this.lastColumn;
	}

	private StridedTileGrid(StridedTileGrid source, EvalContext3 context) : base(source.layoutFlags)
	{
		this.tiles = new Cursor2[source.tiles.Length];
		// A null context transposes each tile; otherwise each tile takes its diagonal.
		// rowsPerTile, columnCount and the four bounds are copied from source.
		if (context == null)
		{
			for (int i = 0; i < this.tiles.Length; i++)
			{
				if (source.tiles[i] != null)
				{
					this.tiles[i] = source.tiles[i].Transpose();
				}
			}
		}
		else
		{
			for (int j = 0; j < this.tiles.Length; j++)
			{
				if (source.tiles[j] != null)
				{
					this.tiles[j] = source.tiles[j].Diagonal(context);
				}
			}
		}
		this.rowsPerTile = source.rowsPerTile;
		this.columnCount = source.columnCount;
		this.firstRow = source.firstRow;
		this.lastRow = source.lastRow;
		this.firstColumn = source.firstColumn;
		this.lastColumn = source.lastColumn;
	}

	public override Cursor2 Transpose()
	{
		return new StridedTileGrid(this, null);
	}

	public override Cursor2 Diagonal(EvalContext3 context)
	{
		return new StridedTileGrid(this, context);
	}

	public override bool IsContiguous()
	{
		Cursor2[] allTiles = this.tiles;
		for (int i = 0; i < allTiles.Length; i++)
		{
			Cursor2 tile = allTiles[i];
			if (tile != null && tile.IsContiguous())
			{
				return true;
			}
		}
		return false;
	}
}
