/*
 * Holds a text result: the only constructor stores the string and fixes the flags to string, not
 * file and not stream. This means ToFile always returns null, ToStream returns null because a
 * string is not a Stream, and ToString returns the text.
 */
using System.IO;

namespace DraneZo.LowCode
{
	public sealed class StringResult : IOperationResult
	{
		private object data;

		private readonly bool isFile;

		private readonly bool isStream;

		private readonly bool isString;

		public object Data
		{
			get
			{
				return this.data;
			}
		}

		public bool IsFile
		{
			get
			{
				return this.isFile;
			}
		}

		public bool IsStream
		{
			get
			{
				return this.isStream;
			}
		}

		public bool IsString
		{
			get
			{
				return this.isString;
			}
		}

		public string Text
		{
			get
			{
				string datum;
				// The as cast gives null if data is not a string, which cannot happen through the
				// constructor shown.
				datum = (this.data as string);
				return datum;
			}
		}

		internal StringResult(string text)
		{
			this.data = text;
			this.isFile = false;
			this.isStream = false;
			this.isString = true;
		}

		public string ToFile()
		{
			string data;
			if (!this.IsFile)
			{
				return null;
			}
			data = (this.Data as string);
			return data;
		}

		public Stream ToStream()
		{
			Stream data;
			data = (this.Data as Stream);
			return data;
		}

		public override string ToString()
		{
			if (this.IsString)
			{
				// This returns null when the result was built with a null string.
				return this.Text;
			}
			return base.ToString();
		}
	}
}
