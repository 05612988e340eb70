/*
 * Joins several Cursor2 parts into one vector whose elements run through the parts in order.
 * cumulativeCounts holds running totals of part counts, and every lookup maps a flat index to a
 * part and a local offset within it; flag 128 in layoutFlags lays the result out as one column
 * (Rows is the total), otherwise as one row. Reset, MoveNext and the Current members share
 * partIndex and currentPart, and Reset must precede the first MoveNext because partIndex starts at
 * -1. Bounds are computed lazily and cached in firstIndex and lastIndex.
 */
namespace Aspose.Cells
{
    internal sealed class CompositeBlock : ArrayView
    {
		private readonly Cursor2[] parts;
		/// <summary>
		/// Running totals: parts with counts 3, 2, 4 give 3, 5, 9, so the last entry is Count. The
		/// parts array must be non-empty, since several members read that last entry.
		/// </summary>
		private readonly int[] cumulativeCounts;
		private Cursor2 currentPart;
		/// <summary>
		/// -2 marks the bounds as not computed; -1 after computing means no part has an element.
		/// </summary>
		private int lastIndex = -2;
		private int firstIndex = -2;
		/// <summary>
		/// -1 means iteration has not started or has run past the last part.
		/// </summary>
		private int partIndex = -1;
		public CompositeBlock(ValueKind6 context, ValueKind4 component, Cursor2[] parsedReferences, bool area) : base(context, component)
		{
			this.parts = parsedReferences;
			this.cumulativeCounts = new int[this.parts.Length];
			if (area)
			{
				this.layoutFlags |= 128;
			}
			int num = 0;
			for (int i = 0; i < this.parts.Length; i++)
			{
				num += parsedReferences[i].Count;
				this.cumulativeCounts[i] = num;
			}
		}
		/// <summary>
		/// Flattens a tree of reference operators into parts, left operand before right.
		/// </summary>
		public CompositeBlock(ValueKind6 context, ValueKind4 component, ReferenceOperator formula, EvalContext3 baseCell, bool vector) : base(context, component)
		{
			System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
			this.CollectOperands(formula.GetLeft(), baseCell, arrayList, vector);
			this.CollectOperands(formula.GetRight(), baseCell, arrayList, vector);
			int num = 0;
			this.parts = new Cursor2[arrayList.Count];
			this.cumulativeCounts = new int[this.parts.Length];
			for (int i = 0; i < this.parts.Length; i++)
			{
				this.parts[i] = (Cursor2)arrayList[i];
				num += this.parts[i].Count;
				this.cumulativeCounts[i] = num;
			}
		}
		/// <summary>
		/// Copies the source with each part transformed: Transpose when anchor is null, Diagonal
		/// otherwise. cumulativeCounts is shared with the source rather than copied, and the cached
		/// bounds and partIndex are carried over.
		/// </summary>
		private CompositeBlock(CompositeBlock source, EvalContext3 anchor) : base(source.layoutFlags)
		{
			this.parts = new Cursor2[source.parts.Length];
			if (anchor == null)
			{
				for (int i = 0; i < this.parts.Length; i++)
				{
					this.parts[i] = source.parts[i].Transpose();
				}
			}
			else
			{
				for (int j = 0; j < this.parts.Length; j++)
				{
					this.parts[j] = source.parts[j].Diagonal(anchor);
				}
			}
			this.cumulativeCounts = source.cumulativeCounts;
			this.lastIndex = source.lastIndex;
			this.firstIndex = source.firstIndex;
			this.partIndex = source.partIndex;
		}
		public override Cursor2 Transpose()
		{
			return new CompositeBlock(this, null);
		}
		public override Cursor2 Diagonal(EvalContext3 anchor)
		{
			return new CompositeBlock(this, anchor);
		}
		public override int Rows
		{
			get
			{
				if ((this.layoutFlags & 128) == 0)
				{
					return 1;
				}
				return this.cumulativeCounts[this.cumulativeCounts.Length - 1];
			}
		}
		public override int Columns
		{
			get
			{
				if ((this.layoutFlags & 128) == 0)
				{
					return this.cumulativeCounts[this.cumulativeCounts.Length - 1];
				}
				return 1;
			}
		}
		public override int Count
		{
			get
			{
				return this.cumulativeCounts[this.cumulativeCounts.Length - 1];
			}
		}
		public override bool IsScalar
		{
			get
			{
				return this.cumulativeCounts[this.cumulativeCounts.Length - 1] < 2;
			}
		}
		public override bool IsColumnVector
		{
			get
			{
				return (this.layoutFlags & 128) == 0 || this.cumulativeCounts[this.cumulativeCounts.Length - 1] < 2;
			}
		}
		public override bool IsRowVector
		{
			get
			{
				return (this.layoutFlags & 128) != 0 || this.cumulativeCounts[this.cumulativeCounts.Length - 1] < 2;
			}
		}
		public override FormulaValue2 GetElement(int ri, int ci)
		{
			// A single one-element part is returned directly, whatever the coordinates.
			if (this.cumulativeCounts.Length == 1 && this.cumulativeCounts[0] == 1)
			{
				return this.parts[0].GetElement(0, 0);
			}
			// When IsColumnVector holds, the column coordinate is used as the flat position.
			if (this.IsColumnVector)
			{
				ri = ci;
			}
			for (int i = 0; i < this.cumulativeCounts.Length; i++)
			{
				if (ri < this.cumulativeCounts[i])
				{
					// The local offset is split by the part's own column count: offset 3 in a
					// 2-column part reads (1, 1). Positions past the total give null.
					int num = (i <= 0) ? ri : (ri - this.cumulativeCounts[i - 1]);
					int num2 = this.parts[i].Columns;
					return this.parts[i].GetElement(num / num2, num % num2);
				}
			}
			return null;
		}
		public override FormulaValue2 ElementAt(int index)
		{
			if (this.cumulativeCounts.Length == 1 && this.cumulativeCounts[0] == 1)
			{
				return this.parts[0].GetElement(0, 0);
			}
			// With totals 3, 5, 9, index 6 passes parts 0 and 1 and reads parts[2].ElementAt(1).
			if (index < this.cumulativeCounts[0])
			{
				return this.parts[0].ElementAt(index);
			}
			for (int i = 1; i < this.cumulativeCounts.Length; i++)
			{
				if (index < this.cumulativeCounts[i])
				{
					return this.parts[i].ElementAt(index - this.cumulativeCounts[i - 1]);
				}
			}
			return null;
		}
		public override void Reset()
		{
			this.partIndex = 0;
			this.currentPart = this.parts[0];
			this.currentPart.Reset();
		}
		public override bool HasElement(int ri, int ci)
		{
			// The flat position comes from the column when IsColumnVector holds, else from the
			// row, and moves one further when the other coordinate is nonzero.
			if (this.IsColumnVector)
			{
				if (ri > 0)
				{
					ci++;
				}
				return this.HasIndex(ci);
			}
			if (ci > 0)
			{
				ri++;
			}
			return this.HasIndex(ri);
		}
		/// <summary>
		/// Resets the part that holds index and asks it about the local offset; once that fails,
		/// each later part is reset and tried with MoveNext, so true means an element exists at or
		/// after index. currentPart is left at the last part tried, and partIndex is not changed.
		/// </summary>
		public override bool HasIndex(int index)
		{
			bool flag;
			if (index < this.cumulativeCounts[0])
			{
				this.currentPart = this.parts[0];
				this.currentPart.Reset();
				if (this.currentPart.HasIndex(index))
				{
					return true;
				}
				flag = true;
			}
			else
			{
				flag = false;
			}
			for (int i = 1; i < this.cumulativeCounts.Length; i++)
			{
				if (flag)
				{
					this.currentPart = this.parts[i];
					this.currentPart.Reset();
					if (this.currentPart.MoveNext())
					{
						return true;
					}
				}
				else if (index < this.cumulativeCounts[i])
				{
					this.currentPart = this.parts[i];
					this.currentPart.Reset();
					if (this.currentPart.HasIndex(index - this.cumulativeCounts[i - 1]))
					{
						return true;
					}
					flag = true;
				}
			}
			return false;
		}
		public override bool MoveNext()
		{
			// Before Reset or after the end, MoveNext keeps returning false.
			if (this.partIndex < 0)
			{
				return false;
			}
			if (this.currentPart.MoveNext())
			{
				return true;
			}
			// When the current part is exhausted, following parts are reset in turn and empty ones
			// skipped; passing the last part sets partIndex to -1.
			this.partIndex++;
			if (this.partIndex >= this.parts.Length)
			{
				this.partIndex = -1;
				return false;
			}
			this.currentPart = this.parts[this.partIndex];
			this.currentPart.Reset();
			if (this.currentPart.MoveNext())
			{
				return true;
			}
			while (true)
			{
				this.partIndex++;
				if (this.partIndex >= this.parts.Length)
				{
					break;
				}
				this.currentPart = this.parts[this.partIndex];
				this.currentPart.Reset();
				if (this.currentPart.MoveNext())
				{
					return true;
				}
			}
			this.partIndex = -1;
			return false;
		}
		public override FormulaValue2 CurrentElement
		{
			get
			{
				if (this.partIndex < 0)
				{
					return null;
				}
				return this.currentPart.CurrentElement;
			}
		}
		public override int CurrentRow
		{
			get
			{
				if (this.partIndex < 0)
				{
					return -1;
				}
				// In the row layout every element is in row 0; in the column layout the row is the
				// flat index.
				if ((this.layoutFlags & 128) == 0)
				{
					return 0;
				}
				if (this.partIndex <= 0)
				{
					return this.currentPart.LinearIndex;
				}
				// The flat index is the local index plus the totals before the part: local 1 in
				// part 2 with totals 3, 5, 9 gives 6.
				return this.cumulativeCounts[this.partIndex - 1] + this.currentPart.LinearIndex;
			}
		}
		public override int CurrentColumn
		{
			get
			{
				if (this.partIndex < 0)
				{
					return -1;
				}
				if ((this.layoutFlags & 128) != 0)
				{
					return 0;
				}
				if (this.partIndex <= 0)
				{
					return this.currentPart.LinearIndex;
				}
				return this.cumulativeCounts[this.partIndex - 1] + this.currentPart.LinearIndex;
			}
		}
		public override int LinearIndex
		{
			get
			{
				if (this.partIndex < 0)
				{
					return -1;
				}
				if (this.partIndex <= 0)
				{
					return this.currentPart.LinearIndex;
				}
				return this.cumulativeCounts[this.partIndex - 1] + this.currentPart.LinearIndex;
			}
		}
		public override Cursor2 Row(int index)
		{
			// In the row layout the whole block is its only row; otherwise a row is one element
			// wrapped in an ArrayReference.
			if ((this.layoutFlags & 128) == 0)
			{
				return this;
			}
			return new ArrayReference(this.ElementAt(index), this.Layout, this.Order, this.IsContiguous);
		}
		public override Cursor2 Column(int index)
		{
			if ((this.layoutFlags & 128) != 0)
			{
				return this;
			}
			return new ArrayReference(this.ElementAt(index), this.Layout, this.Order, this.IsContiguous);
		}
		public override bool IsReversed
		{
			get
			{
				// True only when every part, cast to ArgumentBase, reports reversed; a part of any
				// other type makes the cast throw.
				for (int i = 0; i < this.parts.Length; i++)
				{
					if (!((ArgumentBase)this.parts[i]).IsReversed)
					{
						return false;
					}
				}
				return true;
			}
			set
			{
				// Setting pushes the same flag to all parts.
				for (int i = 0; i < this.parts.Length; i++)
				{
					((ArgumentBase)this.parts[i]).IsReversed = value;
				}
			}
		}
		public override bool HasCurrent
		{
			get
			{
				// True once bounds are cached, whether or not an element was found.
				return this.lastIndex > -2;
			}
		}
		public override int FirstRow
		{
			get
			{
				if (this.lastIndex < -1)
				{
					this.ComputeBounds();
				}
				if (this.lastIndex < 0)
				{
					return -1;
				}
				// Outside IsColumnVector the flat bounds are row bounds and the column is 0;
				// inside it they are column bounds and the row is 0.
				if (!this.IsColumnVector)
				{
					return this.firstIndex;
				}
				return 0;
			}
		}
		public override int LastRow
		{
			get
			{
				if (this.lastIndex < -1)
				{
					this.ComputeBounds();
				}
				if (this.lastIndex < 0)
				{
					return -1;
				}
				if (!this.IsColumnVector)
				{
					return this.lastIndex;
				}
				return 0;
			}
		}
		public override int FirstIndex
		{
			get
			{
				if (this.lastIndex < -1)
				{
					this.ComputeBounds();
				}
				return this.firstIndex;
			}
		}
		public override int LastIndex
		{
			get
			{
				if (this.lastIndex < -1)
				{
					this.ComputeBounds();
				}
				return this.lastIndex;
			}
		}
		public override int FirstColumn
		{
			get
			{
				if (this.lastIndex < -1)
				{
					this.ComputeBounds();
				}
				if (this.lastIndex < 0)
				{
					return -1;
				}
				if (!this.IsColumnVector)
				{
					return 0;
				}
				return this.firstIndex;
			}
		}
		public override int LastColumn
		{
			get
			{
				if (this.lastIndex < -1)
				{
					this.ComputeBounds();
				}
				if (this.lastIndex < 0)
				{
					return -1;
				}
				if (!this.IsColumnVector)
				{
					return 0;
				}
				return this.lastIndex;
			}
		}
		/// <summary>
		/// Takes the first part with an element for firstIndex and the last such part for
		/// lastIndex, each shifted by the totals before it. Example: totals 3, 5, 9, with part 0
		/// empty, part 1 first index 0 and part 2 last index 2, give 3 and 7. With no element
		/// anywhere both become -1, which still marks the bounds as computed.
		/// </summary>
		private void ComputeBounds()
		{
			for (int i = 0; i < this.parts.Length; i++)
			{
				this.firstIndex = this.parts[i].FirstIndex;
				if (this.firstIndex > -1)
				{
					if (i > 0)
					{
						this.firstIndex += this.cumulativeCounts[i - 1];
					}
					if (i < this.parts.Length - 1)
					{
						for (int j = this.parts.Length - 1; j > i; j--)
						{
							this.lastIndex = this.parts[j].LastIndex;
							if (this.lastIndex > -1)
							{
								this.lastIndex += this.cumulativeCounts[j - 1];
								return;
							}
						}
					}
					this.lastIndex = this.parts[i].LastIndex;
					if (i > 0)
					{
						this.lastIndex += this.cumulativeCounts[i - 1];
					}
					return;
				}
			}
			this.firstIndex = -1;
			this.lastIndex = -1;
		}
		private void CollectOperands(FormulaValue2 node, EvalContext3 baseCell, System.Collections.ArrayList data, bool vector)
		{
			if (node == null)
			{
				return;
			}
			// Nodes of kind 16 are reference operators and are flattened recursively in
			// left-to-right order; any other node is compiled against baseCell and wrapped as one
			// part. Null nodes add nothing.
			if (node.PeekByte() == 16)
			{
				ReferenceOperator formula = (ReferenceOperator)node;
				this.CollectOperands(formula.GetLeft(), baseCell, data, vector);
				this.CollectOperands(formula.GetRight(), baseCell, data, vector);
				return;
			}
			data.Add(ArrayOperandBase.CreateOperand(node.CompileFormula(baseCell, ArrayFormulaHelpers.bqoc((ValueKind6)(vector ? 32 : 64))), baseCell));
		}
    }
}
