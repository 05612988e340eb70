/*
 * Adds an integer kind and a set of flag bits to an equation node. Copying takes both from the
 * source before the base copy runs, and equality compares both.
 */
using System;
using System.Diagnostics;

namespace Aspose.Cells.Drawing.Equations
{
	public class ComponentNode : EquationNode
	{
		internal ComponentNode(Workbook workbook, EquationNode parent, EquationNodeType nodeType) : base(workbook, parent, nodeType)
		{
			// A new node starts with kind 0 and no flags set.
			this.componentKind = 0;
		}

		internal bool IsFlagSet(int flag)
		{
			return (this.setFlags & flag) != 0;
		}

		/// <summary>
		/// Flags are only ORed in, and nothing here clears a bit once it is set.
		/// </summary>
		internal void SetFlag(int flag)
		{
			this.setFlags |= flag;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int componentKind;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int setFlags;

		/// <summary>
		/// The source is cast to ComponentNode, so a source of another node class throws
		/// InvalidCastException.
		/// </summary>
		internal override void __nd42376312a4a693b8e50aa63(EquationNode source, CopyOptions options)
		{
			ComponentNode componentNode = (ComponentNode)source;
			this.setFlags = componentNode.setFlags;
			this.componentKind = componentNode.componentKind;
			base.__nd42376312a4a693b8e50aa63(source, options);
		}

		public override bool Equals(object obj)
		{
			ComponentNode componentNode = obj as ComponentNode;
			bool result;
			if (componentNode == null)
			{
				result = false;
			}
			else
			{
				// Equal only when the base fields, the kind and every flag bit match.
				if (base.Equals((EquationNode)obj) && this.componentKind == componentNode.componentKind && this.setFlags == componentNode.setFlags)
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
	}
}
