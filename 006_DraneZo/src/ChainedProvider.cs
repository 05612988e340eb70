/// <summary>
/// Adapts a ComponentHost to the ArgumentDispatcher base by sending zero-argument calls on to the
/// host's Owner.
/// </summary>
internal sealed class ChainedProvider : ArgumentDispatcher {
	public ComponentHost Inner;

	public ChainedProvider(ComponentHost host) : base(0, 0) {
		this.Inner = host;
	}

	public override object CallNone() {
		this.Inner.Owner.CallNone();
		// Returns null whatever the owner's call did.
		return null;
	}
}
