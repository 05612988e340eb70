using System;

/// <summary>
/// A value type holding exactly four chars; copies are independent.
/// </summary>
internal struct CharQuad {
	private char first;
	private char second;
	private char third;
	private char fourth;

	/// <summary>
	/// Constructor for a group of four chars.
	/// </summary>
	/// <param name="c0">The first char.</param>
	/// <param name="c1">The second char.</param>
	/// <param name="c2">The third char.</param>
	/// <param name="c3">The fourth char.</param>
	public CharQuad(char c0, char c1, char c2, char c3) {
		this.first = c0;
		this.second = c1;
		this.third = c2;
		this.fourth = c3;
	}

	/// <summary>
	/// Indexer returning the char at the given position.
	/// </summary>
	[global::System.Runtime.CompilerServices.IndexerNameAttribute("hqtx")]
	public char this[int i] {
		get {
			// Only indexes 0 to 3 are valid; any other index throws.
			switch (i) {
			case 0:
				return this.first;
			case 1:
				return this.second;
			case 2:
				return this.third;
			case 3:
				return this.fourth;
			default:
				throw new IndexOutOfRangeException();
			}
		}
		set {
			// Setting works on this copy only, so a value obtained from a property or collection
			// must be written back.
			switch (i) {
			case 0:
				this.first = value;
				break;
			case 1:
				this.second = value;
				break;
			case 2:
				this.third = value;
				break;
			case 3:
				this.fourth = value;
				break;
			default:
				throw new IndexOutOfRangeException();
			}
		}
	}
}
