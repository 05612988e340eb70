/// <summary>
/// Font entry with a settable family name and a settable 16-bit weight.
/// </summary>
internal interface IFontEntry {
	string GetFamily();
	void SetFamily(string family);
	short GetWeight();
	void SetWeight(short weight);
}
