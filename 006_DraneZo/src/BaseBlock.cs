/// <summary>
/// Abstract base that keeps a second BigEndianTable next to the one handed to CachedValue, plus a
/// revision number that subclasses set and anyone may read; the nested LayoutBase does the same for
/// CachedValue.Entry with its own extra table.
/// </summary>
internal abstract class BaseBlock : CachedValue
{
	private BigEndianTable baseOptions;

	private int revision;
	protected BaseBlock(BigEndianTable table, BigEndianTable cont) : base(table) { this.baseOptions = cont; }

	protected BigEndianTable GetBaseOptions() => this.baseOptions;

	public virtual int GetRevision() => this.revision;

	protected void SetRevision(int value) => this.revision = value;

	internal abstract class LayoutBase : CachedValue.Entry
	{
		private BigEndianTable nestedOptions;
		protected LayoutBase(ByteStreamWriter2 parent, BigEndianTable doc) : base(parent) => this.nestedOptions = doc;

		protected LayoutBase(BigEndianTable doc, BigEndianTable page) : base(doc) => this.nestedOptions = page;

		protected BigEndianTable GetNestedOptions() => this.nestedOptions;
	}
}
