/*
 * Holds one plain-text leaf of an equation: a string, text options created on first use, and an
 * optional item list. When text is built, one builder method appends the run's string and the
 * other appends only a newline. Copying takes the text, applies the source's options to this run's
 * own options, and clones the item list. Only the text and the base fields count for equality.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Text;
using Aspose.Cells.Drawing.Texts;

namespace Aspose.Cells.Drawing.Equations
{
	public class TextRun : EquationNode
	{
		internal TextRun(Workbook workbook, EquationNode parent) : base(workbook, parent, EquationNodeType.Text)
		{
		}

		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text = value;
			}
		}

		/// <summary>
		/// The options are made once and then reused, so every later call returns the same
		/// instance.
		/// </summary>
		internal TextOptions GetTextOptions()
		{
			if (this.textOptions == null)
			{
				this.textOptions = new TextOptions(this.chao().Worksheets, this);
			}
			return this.textOptions;
		}

		internal override void __nb3c049c93c34e9135d7b28d8(StringBuilder builder)
		{
			builder.Append(this.Text);
		}

		internal override void __nb56963530cfe0165d18cb4ff(StringBuilder builder)
		{
			builder.Append('\n');
		}

		internal override void __nd42376312a4a693b8e50aa63(EquationNode source, CopyOptions options)
		{
			TextRun textRun = (TextRun)source;
			this.text = textRun.text;
			// Both runs get their options created if they are missing, and then the source's
			// options are applied to this run's.
			this.GetTextOptions().__n0375ad6190ee03ff0394b3a9(textRun.GetTextOptions(), options);
			if (textRun.items != null)
			{
				// ArrayList.Clone is shallow, so both lists share the same item objects; a null
				// source list leaves this list unchanged.
				this.items = (ArrayList)textRun.items.Clone();
			}
			base.__nd42376312a4a693b8e50aa63(source, options);
		}

		public override bool Equals(object obj)
		{
			TextRun textRun = obj as TextRun;
			bool result;
			if (textRun == null)
			{
				result = false;
			}
			else if (base.Equals((EquationNode)obj) && this.text == textRun.text)
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string text;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal TextOptions textOptions;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ArrayList items;
	}
}
