using System;

/// <summary>
/// Its context is never null; the constructor throws on null.
/// </summary>
internal abstract class ContextBoundBase : FlagOperand {
	private readonly AlgorithmId2 context;

	internal ContextBoundBase(bool flag, AlgorithmId2 context)
		: base(flag) {
		if (context == null) {
			throw new ArgumentNullException(StringTable.xjd(-301848982));
		}
		this.context = context;
	}

	public AlgorithmId2 GetContext() {
		return context;
	}
}
