/*
 * Event arguments carrying one string, set at construction and read through Text().
 */
using System;

namespace TextEvents
{
	internal class TextEventArgs : EventArgs
	{
		private string text;

		public TextEventArgs(string value)
		{
			text = value;
		}

		public string Text()
		{
			return text;
		}
	}
}
