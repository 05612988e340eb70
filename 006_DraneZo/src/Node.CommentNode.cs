/*
 * Holds a comment's text in one pooled StringBuilder taken at construction. IsReady empties it and
 * clears IsBogus for reuse, Reset hands the node to the bzjs() holder that RentComment uses, and
 * Dispose returns the builder.
 */
using System.Text;

internal abstract partial class Node
{
	internal sealed class CommentNode : Node
	{
		private PoolSet pool;

		private StringBuilder text;

		public bool IsBogus;

		public CommentNode(PoolSet pool)
			: base(HtmlTokenType.Comment)
		{
			this.pool = pool;
			text = pool.bzjq().Value();
		}

		public void AppendText(char character)
		{
			text.Append(character);
		}

		public void AppendText(string value)
		{
			text.Append(value);
		}

		public string GetText()
		{
			return text.ToString();
		}

		public override string ToString()
		{
			// Produces the same wrapping as a DeclarationNode that is not self-closing.
			return StringTable2.ezih(936673046) + GetText() + StringTable2.ezih(936673070);
		}

		protected override void Reset()
		{
			pool.bzjs().Value(this);
		}

		public override bool IsReady()
		{
			text.Length = 0;
			IsBogus = false;
			return true;
		}

		protected override void ReleaseResources(bool disposing)
		{
			if (disposing)
			{
				pool.bzjq().Value(text);
				pool = null;
				text = null;
			}
			base.ReleaseResources(disposing);
		}
	}
}
