/// <summary>Represents null result</summary>
internal sealed partial class SentinelValue : Value2
{
	/// <summary>
	/// All SentinelValue instances share one hash code and compare equal to each other.
	/// </summary>
	public override int GetHashCode() => 0;

	public override bool Equals(object obj) => obj is SentinelValue;

	/// <summary>Sentinel value factory</summary>
	internal sealed class Reducer : ResolverNode
	{
		/// <summary>
		/// Passes a SentinelValue through unchanged and replaces anything else with a new one built
		/// from GetNameCode().
		/// </summary>
		public override Value2 ApplyResult(
			Value2 obj,
			ParseContext context,
			TreeNodeBase node)
		{
			return !(obj is SentinelValue) ? new SentinelValue(GetNameCode()) : obj;
		}
	}
}
