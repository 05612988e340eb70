internal abstract partial class FaultKinds : CatalogBase {
	/// <summary>
	/// Wraps a strictly positive int as an IntArgument detail: 0 or -5 throws, and 1 is accepted.
	/// The base constructor runs before the check, so the exception comes after base setup.
	/// </summary>
	public sealed class PositiveRangeKind : ErrorDetail, FaultKinds.efo, IAttribute, IExportable {
		public PositiveRangeKind(int value) : base(yhc.gekg(-1076397314), (IArgument)new IntArgument(value), System.Array.Empty<Argument>()) {
			if (value <= 0) {
				throw new System.ArgumentException(string.Format(yhc.gekg(-1076396540), value));
			}
		}
	}

	public sealed partial class FaultMode : ErrorDetail, FaultKinds.efo, IAttribute, IExportable {
		/// <summary>
		/// Five shared readonly FaultMode values, created in textual order when FaultMode is first
		/// initialized.
		/// </summary>
		public static readonly FaultKinds.FaultMode Mode1 = new FaultKinds.FaultMode(yhc.gekg(-1076403727));
		public static readonly FaultKinds.FaultMode Mode2 = new FaultKinds.FaultMode(yhc.gekg(-1076403737));
		public static readonly FaultKinds.FaultMode Mode3 = new FaultKinds.FaultMode(yhc.gekg(-1076403820));
		public static readonly FaultKinds.FaultMode Mode4 = new FaultKinds.FaultMode(yhc.gekg(-1076403814));
		public static readonly FaultKinds.FaultMode Mode5 = new FaultKinds.FaultMode(yhc.gekg(-1076068312));
	}

	public sealed class FaultSequence : ErrorDefinition, FaultKinds.efl, IMetadata, IExportable {
		/// <summary>
		/// Holds two strings. The second comes from the same yhc.gekg number that PositiveRangeKind
		/// passes as its name.
		/// </summary>
		private static readonly string[] KnownNames = new string[] {
			yhc.gekg(-1076397110), 
			yhc.gekg(-1076397314)
		};
		/// <summary>
		/// Hands the fault array to ffbk and returns this same instance, so the call can be chained
		/// right after construction.
		/// </summary>
		public FaultKinds.FaultSequence WithFaults(FaultKinds.efo[] faults) {
			ffbk(faults);
			return this;
		}
	}
}
