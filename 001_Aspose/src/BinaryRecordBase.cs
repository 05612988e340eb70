/// <summary>
/// Abstract FlagOperand that also keeps a ByteOwner, fixed at construction and returned unchanged
/// by GetContext.
/// </summary>
internal abstract class BinaryRecordBase : FlagOperand
	{
		// Fields
		private readonly ByteOwner context;

		// Constructors
		internal BinaryRecordBase(bool flag, ByteOwner owner)
			: base(flag)
		{
			this.context = owner;
		}

		// Methods
		public ByteOwner GetContext()
		{
			return this.context;
		}
	}
