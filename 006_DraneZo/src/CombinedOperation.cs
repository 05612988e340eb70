/// <summary>
/// Property value that either wraps a ColorBoundsBox built from four BlockValues or marks an empty
/// result. Create builds the wrapped form, and only MarkerResolver makes empty ones, when the
/// incoming value has kind 9.
/// </summary>
internal sealed class CombinedOperation : Value2
{
	protected readonly ColorBoundsBox innerValue;

	private readonly bool empty;

	private CombinedOperation(ColorBoundsBox instance) {
		this.innerValue = instance;
		this.empty = false;
	}

	private CombinedOperation() { empty = true; }

	/// <summary>
	/// Uses `as`, so the result is null when the FO_TABLE property holds another type.
	/// </summary>
	public static CombinedOperation FromTable(ParseContext reader) => reader.GetProperty(PropertyId.FO_TABLE) as CombinedOperation;

	public static CombinedOperation Create(BlockValue xScheme, BlockValue yScheme, BlockValue intScheme, BlockValue offsetScheme)
		=> new CombinedOperation(new ColorBoundsBox(xScheme, yScheme, intScheme, offsetScheme));

	public bool IsEmpty() => this.empty;

	public ColorBoundsBox GetInnerValue() => this.innerValue;

	public override string ToString() {
		if (this.IsEmpty()) {
			return StringDecoder2.GetString(1580722351);
		}
		return this.innerValue.ToString();
	}

	/// <summary>
	/// Every empty instance hashes alike, from the bool true; the others defer to the wrapped box.
	/// </summary>
	public override int GetHashCode() => this.IsEmpty() ? this.empty.GetHashCode() : this.innerValue.GetHashCode();

	internal sealed class MarkerResolver : ResolverNode
	{
		/// <summary>
		/// Values that are already a CombinedOperation pass through unchanged; kind 9 becomes a new
		/// empty instance, and anything else goes to AdjustResult.
		/// </summary>
		public override Value2 ApplyResult(Value2 dss, ParseContext reader, TreeNodeBase converter) {
			if (!(dss is CombinedOperation))
			{
				if (dss.GetKind() == 9)
				{
					return new CombinedOperation();
				}
				return this.AdjustResult(dss, reader, converter);
			}
			return dss;
		}
	}
}
