namespace Aspose.Cells.Charts {

	/// <summary>
	/// Determines the color pallete for each point in the chart's series.
	/// 
	/// </summary>
	public enum ChartColorPaletteType {
		/// <summary>
		/// Numbering starts at 1, so the default value 0 names no member; later members follow
		/// consecutively up to 13.
		/// </summary>
		MonochromaticPalette1 = 1,
		MonochromaticPalette2,
		MonochromaticPalette3,
		MonochromaticPalette4,
		MonochromaticPalette5,
		MonochromaticPalette6,
		MonochromaticPalette7,
		MonochromaticPalette8,
		MonochromaticPalette9,
		MonochromaticPalette10,
		MonochromaticPalette11,
		MonochromaticPalette12,
		MonochromaticPalette13,
	}
}
