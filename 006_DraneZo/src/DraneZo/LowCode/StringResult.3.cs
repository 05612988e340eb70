using System.IO;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Represents an operation result as a string.
	/// </summary>
	public sealed class StringResult : IOperationResult
	{
		/// <summary>
		/// Assigned only in the constructor, but the field is not readonly.
		/// </summary>
		private object _data;
		/// <summary>
		/// These flags are never null, so the "== true" checks below reduce to false, false and
		/// true.
		/// </summary>
		private readonly bool? _isFile = false;
		private readonly bool? _isStream = false;
		private readonly bool? _isString = true;

		internal StringResult(string data)
		{
			this._data = data;
			this._isFile = false;
			this._isStream = false;
			this._isString = true;
		}

		/// <summary>
		/// Gets the value that specifies whether the data is file path. Always returns <see langword="false"/>.
		/// </summary>
		public bool IsFile => this._isFile == true;

		/// <summary>
		/// Gets the value that specifies whether the data is stream. Always returns <see langword="false"/>.
		/// </summary>
		public bool IsStream => this._isStream == true;

		/// <summary>
		/// Gets the value that specifies whether the data is string. Always returns <see langword="true"/>.
		/// </summary>
		public bool IsString => this._isString == true;

		/// <summary>
		/// Gets the data of operation result.
		/// </summary>
		public object Data => this._data;

		/// <summary>
		/// Returns the data as file path. Always returns <see langword="null"/>.
		/// </summary>
		/// <returns></returns>
		public string ToFile() => this.IsFile ? this.Data as string : null;

		/// <summary>
		/// Returns the stream with data. Always returns <see langword="null"/>.
		/// </summary>
		/// <returns></returns>
		public System.IO.Stream ToStream() => this.Data as System.IO.Stream;

		/// <summary>
		/// IsString is always true, so this returns Text, which is null when the result was built
		/// from null.
		/// </summary>
		public override string ToString() => this.IsString ? this.Text : base.ToString();

		/// <summary>
		/// Returns the text of operation result.
		/// </summary>
		public string Text => this._data as string;
	}
}
