/*
 * Wraps a stream as an operation result whose flags always say stream, never file or string.
 * Because IsFile is always false, ToFile always returns null, and ToStream hands back the wrapped
 * stream.
 */
using System.IO;

namespace DraneZo.LowCode
{
	public sealed class StreamResult : IOperationResult
	{
		private Stream stream;

		public object Data
		{
			get
			{
				return this.stream;
			}
		}

		public bool IsFile
		{
			get
			{
				return false;
			}
		}

		public bool IsStream
		{
			get
			{
				return true;
			}
		}

		public bool IsString
		{
			get
			{
				return false;
			}
		}

		internal StreamResult(Stream stream)
		{
			this.stream = stream;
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
			// Data holds a Stream, so this cast returns the wrapped stream, or null if the
			// constructor got null.
			data = (this.Data as Stream);
			return data;
		}
	}
}
