/*
 * Holds a run of character data in one pooled StringBuilder, with helpers that test for a single
 * given character or for content that is all whitespace. IsReady empties the builder and drops the
 * cached whitespace answer. Reset hands the node to the bzjr() holder that RentEntry uses.
 */
using System;
using System.Text;

internal abstract partial class Node
{
	internal sealed class TextNode : Node
	{
		private PoolSet pool;

		private StringBuilder text;

		private bool? isWhitespace;

		public TextNode(PoolSet pool)
			: base(HtmlTokenType.Character)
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
			return GetText();
		}

		public bool IsSingleChar(char character)
		{
			if (text.Length == 1)
			{
				return text[0].Equals(character);
			}
			return false;
		}

		public bool IsWhitespace()
		{
			// Computed once and cached until IsReady. Empty text counts as whitespace, and only
			// space, tab, LF, FF and CR qualify.
			if (!isWhitespace.HasValue)
			{
				isWhitespace = true;
				int length = text.Length;
				for (int i = 0; i < length; i++)
				{
					char c = text[i];
					if (c != ' ' && c != '\t' && c != '\n' && c != '\f' && c != '\r')
					{
						isWhitespace = false;
						break;
					}
				}
			}
			return isWhitespace.Value;
		}

		protected override void Reset()
		{
			pool.bzjr().Value(this);
		}

		public override bool IsReady()
		{
			text.Length = 0;
			isWhitespace = null;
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
