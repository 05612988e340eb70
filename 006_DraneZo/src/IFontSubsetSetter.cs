internal interface IFontSubsetSetter
{
	/// <summary>
	/// The parameter is the fully qualified DraneZo FontSubsetStrategy enum.
	/// </summary>
	void SetFontSubsetStrategy(DraneZo.FontSubsetStrategy strategy);
}
