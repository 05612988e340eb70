/*
 * A plain text element. Text holds the raw string, Value returns it after ReplaceTechChars, and
 * rendering passes the element to AddTextRun.
 */
using System.Diagnostics;
namespace Aspose.Diagram
{
	public class Txt : FormatTxt
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string text;

		public Txt(string value)
		{
			this.text = value;
		}

		public override string Value
		{
			get
			{
				return base.ReplaceTechChars(this.text);
			}
		}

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

		internal override void Accept(TextShapeRenderer e)
		{
			e.AddTextRun(this);
		}
	}
}
