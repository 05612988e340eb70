/// <summary>
/// Mutable match cursor tied to a segment navigator. Index starts at 0, and Start and End start at
/// -1 to mean unset; Reset restores these values. Clone copies all three into a new state sharing
/// the same navigator, and Describe joins them into text.
/// </summary>
internal sealed class MatchState {
	private SegmentNavigator navigator;
	internal int Index;
	internal int Start = -1;
	internal int End = -1;
	internal MatchState(SegmentNavigator navigator) {
		this.navigator = navigator;
	}

	internal void Reset() {
		this.Index = 0;
		this.Start = -1;
		this.End = -1;
	}

	public MatchState Clone() {
		var result = new MatchState(this.navigator);
		result.Index = this.Index;
		result.Start = this.Start;
		result.End = this.End;
		return result;
	}

	public int GetIndex() {
		return this.Index;
	}

	public int GetEnd() {
		return this.End;
	}

	public int GetStart() {
		return this.Start;
	}

	public string Describe() {
		return StringDecoder2.DecodeString(1579533332) + this.Index.ToString() + StringDecoder2.DecodeString(1579533354) +
		       this.Start.ToString() + StringDecoder2.DecodeString(1579533371) + this.End.ToString();
	}
}
