using System.Collections.Generic;

/// <summary>
/// Holds a scope writer that keeps its scopes on a stack.
/// </summary>
internal sealed class StackScope
{
	/// <summary>
	/// Scopes are kept on a stack, so closes must match opens in reverse order.
	/// </summary>
	private sealed class StackScopeWriter : ScopeWriterBase
	{
		private IWriter writer;
		private Stack<object> stack = new Stack<object>();

		/// <summary>
		/// Initializes a new instance with the given writer.
		/// </summary>
		public StackScopeWriter(IWriter writer)
		{
			this.writer = writer;
		}

		/// <summary>
		/// Closes the current scope by removing it from the stack.
		/// </summary>
		public override void CloseScope(string name, string publicId, string systemId)
		{
			// The name and ids are ignored; Pop throws on an empty stack when there are more
			// closes than opens.
			stack.Pop();
		}
	}
}
