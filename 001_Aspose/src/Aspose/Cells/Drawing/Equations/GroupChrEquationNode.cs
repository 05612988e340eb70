using System;
using System.Diagnostics;

namespace Aspose.Cells.Drawing.Equations
{
	/// <summary>
	/// Represents a node of the mathematical equation,which generates overbar and underbar characters above and below the base of the equation.
	/// Ex:topsccurlybrace above the equation, bottomcurlybrace below the equation
	/// </summary>
	public class GroupChrEquationNode : EquationNode
	{
		internal GroupChrEquationNode(Workbook workbook, EquationNode parent, EquationNodeType nodeType) : base(workbook, parent, nodeType)
		{
			// Defaults are a bottom position, top vertical justification and a bottom curly
			// bracket type.
			this.groupChr = gev.boet(-1261775124);
			this.position = PositionType.Bottom;
			this.vertJc = PositionType.Top;
			this.chrType = CombiningCharType.BottomCurlyBracket;
		}

		internal bool IsFlagSet(int flag)
		{
			return (this.setFlags & flag) != 0;
		}

		internal void SetFlag(int flag)
		{
			this.setFlags |= flag;
		}

		/// <summary>
		/// Gets or sets the type of combining character to be displayed.
		/// </summary>
		public string GroupChr
		{
			get
			{
				return this.groupChr;
			}
			set
			{
				// Flag 1 records that any property was set, and flag 2 that the character was set;
				// Position and VertJc use 4 and 8 instead.
				this.SetFlag(1);
				this.SetFlag(2);
				// Only the first character of the value is kept, so an empty string throws and
				// extra characters are dropped; ChrType is then derived from it to keep the pair
				// in step.
				this.groupChr = value[0].ToString();
				this.chrType = ar.iro(this.groupChr);
			}
		}

		/// <summary>
		/// Gets or sets the type of combining character to be displayed.
		/// </summary>
		public CombiningCharType ChrType
		{
			get
			{
				return this.chrType;
			}
			set
			{
				this.SetFlag(1);
				this.SetFlag(2);
				this.chrType = value;
				// Setting the type rewrites GroupChr too, so the two fields always describe the
				// same character.
				this.groupChr = ar.irn(value);
			}
		}

		/// <summary>
		/// Gets or sets the position of combining character.
		/// </summary>
		public PositionType Position
		{
			get
			{
				return this.position;
			}
			set
			{
				this.SetFlag(1);
				this.SetFlag(4);
				this.position = value;
			}
		}

		/// <summary>
		/// Gets or sets the vertical justification of the base text.
		/// </summary>
		public PositionType VertJc
		{
			get
			{
				return this.vertJc;
			}
			set
			{
				this.SetFlag(1);
				this.SetFlag(8);
				this.vertJc = value;
			}
		}

		/// <summary>
		/// Copies the fields of a node of the same type first, then lets the base copy its shared
		/// state; the cast throws for any other node type.
		/// </summary>
		internal override void __nd42376312a4a693b8e50aa63(EquationNode source, CopyOptions options)
		{
			GroupChrEquationNode groupChrEquationNode = (GroupChrEquationNode)source;
			this.setFlags = groupChrEquationNode.setFlags;
			this.groupChr = groupChrEquationNode.groupChr;
			this.position = groupChrEquationNode.position;
			this.vertJc = groupChrEquationNode.vertJc;
			this.chrType = groupChrEquationNode.chrType;
			base.__nd42376312a4a693b8e50aa63(source, options);
		}

		public override bool Equals(object obj)
		{
			GroupChrEquationNode groupChrEquationNode = obj as GroupChrEquationNode;
			bool result;
			if (groupChrEquationNode == null)
			{
				result = false;
			}
			else
			{
				// The set flags are part of equality, so two nodes with equal values but different
				// explicitly set properties compare unequal.
				if (base.Equals((EquationNode)obj) && this.setFlags == groupChrEquationNode.setFlags && this.groupChr == groupChrEquationNode.groupChr && this.position == groupChrEquationNode.position && this.vertJc == groupChrEquationNode.vertJc && this.chrType == groupChrEquationNode.chrType)
				{
					result = true;
				}
				else
				{
					result = false;
				}
			}
			return result;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string groupChr;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private CombiningCharType chrType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private PositionType position;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private PositionType vertJc;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int setFlags;
	}
}
