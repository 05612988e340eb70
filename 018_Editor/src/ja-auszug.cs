/*
 * Defines an abstract editor base over ShapeContext and several equatable key and size types,
 * ending with a Grid that holds its slots column by column. The value types compare field by
 * field, and their hashes mix two field hashes by multiplying the first by 397 and XOR-ing in the
 * second. Grid builds one SlotCollection per column when it is constructed and delegates equality
 * to AreEqual, while its hash depends only on the number of columns.
 */
using GalnoRas.Editor;

/// <summary>
/// Each constructor only forwards to ShapeContext, either with an editable document or with an
/// existing context plus a node.
/// </summary>
abstract class DocumentEditorBase : ShapeContext
{
	private IFourStateValue firstState;
	private IFourStateValue secondState;

	protected DocumentEditorBase(EditableDocument editable) : base(editable)
	{
	}

	protected DocumentEditorBase(ShapeContext a, NodeBase b) : base(a, b)
	{
	}
}

internal partial struct KeyPair : IKey, System.IEquatable<KeyPair>
{
	private readonly CssValue first;
	private readonly CssValue second;
	public static readonly KeyPair Empty;

	/// <summary>
	/// The constructor is private, so Empty, which is never assigned, keeps both values at their
	/// defaults.
	/// </summary>
	private KeyPair(CssValue n1, CssValue n2)
	{
		this.first = n1;
		this.second = n2;
	}

	static KeyPair()
	{
	}

	public override string ToString()
	{
		return this.BuildText();
	}

	public bool Equals(KeyPair n)
	{
		return this.first == n.first && this.second == n.second;
	}

	public override bool Equals(object n)
	{
		// Returns false when Guard.IsNull reports null; otherwise only a boxed KeyPair can compare
		// equal.
		if (Guard.IsNull(n))
		{
			return false;
		}
		return n is KeyPair && this.Equals((KeyPair)n);
	}

	public override int GetHashCode()
	{
		// Multiplication binds tighter than XOR, so field hashes 3 and 5 give 3*397 = 1191, and
		// 1191 ^ 5 = 1186.
		return this.first.GetHashCode() * 397 ^ this.second.GetHashCode();
	}

	public static bool operator ==(KeyPair n1, KeyPair n2)
	{
		return n1.Equals(n2);
	}

	public static bool operator !=(KeyPair n1, KeyPair n2)
	{
		return !n1.Equals(n2);
	}
}


internal partial struct GridSize : System.IEquatable<GridSize>, System.ICloneable
{
	private readonly ushort columns;
	private readonly ushort rows;

	private static readonly GridSize defaultSize;

	public GridSize(ushort dx, ushort dy)
	{
		// Only the lower bound is checked here, because a ushort cannot exceed 65535.
		if (dx < 1)
		{
			throw new System.ArgumentOutOfRangeException(StringTable.Lookup(2080303766), (object) dx, StringTable.Lookup(2080303773));
		}

		if (dy < 1)
		{
			throw new System.ArgumentOutOfRangeException(StringTable.Lookup(2080303809), (object) dy, StringTable.Lookup(2080303820));
		}

		this.columns = dx;
		this.rows = dy;
	}

	public GridSize(int dx, int dy)
	{
		// Keeping both values within 1..65535 makes the ushort casts below lossless; 70000 throws
		// here instead of wrapping to 4464.
		if (dx < 1 || dx > 65535)
		{
			throw new System.ArgumentOutOfRangeException(StringTable.Lookup(2080303857), (object) dx, string.Format(StringTable.Lookup(2080303868), new object[]
			{
				StringTable.Lookup(2080304471), StringTable.Lookup(2080304480), (ushort) 65535, dx
			}));
		}

		if (dy < 1 || dy > 65535)
		{
			throw new System.ArgumentOutOfRangeException(StringTable.Lookup(2080304499), (object) dy, string.Format(StringTable.Lookup(2080304510), new object[]
			{
				StringTable.Lookup(2080304471), StringTable.Lookup(2080304480), (ushort) 65535, dy
			}));
		}

		this.columns = (ushort) dx;
		this.rows = (ushort) dy;
	}

	static GridSize()
	{
	}

	public bool Equals(GridSize other)
	{
		return this.columns == other.columns && this.rows == other.rows;
	}

	public override bool Equals(object obj)
	{
		if (ReferenceEquals(null, obj))
		{
			return false;
		}

		// A boxed GridSize has exactly this runtime type, so any other object is rejected before
		// the unboxing cast.
		if (obj.GetType() != this.GetType())
		{
			return false;
		}

		return this.Equals((GridSize) obj);
	}

	public override int GetHashCode()
	{
		return this.columns.GetHashCode() * 397 ^ this.rows.GetHashCode();
	}

	public static bool operator ==(GridSize left, GridSize right)
	{
		return left.Equals(right);
	}

	public static bool operator !=(GridSize left, GridSize right)
	{
		return !left.Equals(right);
	}

	public override string ToString()
	{
		return string.Format(StringTable.Lookup(2080304598), this.columns, this.rows);
	}
}

internal struct ItemHandle : System.IEquatable<ItemHandle>, IKey
{
	private readonly EntityToken token;

	private ItemHandle(EntityToken token)
	{
		this.token = token;
	}

	public bool Equals(ItemHandle other)
	{
		return this.token == other.token;
	}

	public override bool Equals(object obj)
	{
		if (Guard.IsNull(obj))
		{
			return false;
		}

		return obj is ItemHandle && this.Equals((ItemHandle) obj);
	}

	public static bool operator ==(ItemHandle x1, ItemHandle x2)
	{
		return x1.Equals(x2);
	}

	public static bool operator !=(ItemHandle x1, ItemHandle x2)
	{
		return !x1.Equals(x2);
	}

	public override int GetHashCode()
	{
		return this.token.GetHashCode();
	}
}


internal sealed partial class Grid : System.IEquatable<Grid>
{
	private readonly System.Collections.Generic.List<SlotCollection> columns;
	private readonly ResourceSet parentTable;

	public Grid(int columnCount, int rowCount)
	{
		if (columnCount < 1)
		{
			throw new System.ArgumentOutOfRangeException(StringTable.Lookup(2080315132), (object) columnCount,
				StringTable.Lookup(2080314901));
		}

		if (rowCount < 1)
		{
			throw new System.ArgumentOutOfRangeException(StringTable.Lookup(2080311563), (object) rowCount,
				StringTable.Lookup(2080314901));
		}

		this.columns = new System.Collections.Generic.List<SlotCollection>(columnCount);

		// Columns are numbered from 1, and each one receives this grid and the full row count, so
		// a 3x5 grid holds three collections created with indices 1, 2 and 3.
		for (var i = 1; i <= columnCount; i++)
		{
			var column = SlotCollection.Create(this, i, rowCount);
			this.columns.Add(column);
		}
	}

	public Grid(int size) : this(size, size)
	{
	}

	/// <summary>
	/// Chains to the main constructor first, so the columns are built before parentTable is set;
	/// the other constructors leave parentTable null.
	/// </summary>
	public Grid(int columnCount, int rowCount, ResourceSet parentTable) : this(columnCount, rowCount)
	{
		this.parentTable = parentTable;
	}

	public bool Equals(Grid other)
	{
		return AreEqual(this, other);
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}

		// The same instance is equal to itself without calling AreEqual.
		if (ReferenceEquals(this, obj))
		{
			return true;
		}

		if (obj.GetType() != this.GetType())
		{
			return false;
		}

		return AreEqual(this, (Grid) obj);
	}

	public static bool operator ==(Grid left, Grid right)
	{
		return AreEqual(left, right);
	}

	public static bool operator !=(Grid left, Grid right)
	{
		return !AreEqual(left, right);
	}

	public override int GetHashCode()
	{
		// The hash is the column count, or 0 when the list is null, so a 3x5 grid hashes to 3.
		return this.columns == null ? 0 : this.columns.Count;
	}
}
