/// <summary>
/// Entry that keeps one Node3 fixed at construction and returns it from GetHolder.
/// </summary>
internal sealed class ValueHolder2 : Entry
{
		private readonly Node3 node;

		public ValueHolder2(Node3 node)
		{
				this.node = node;
		}

		internal Node3 GetHolder()
		{
				return this.node;
		}
}
