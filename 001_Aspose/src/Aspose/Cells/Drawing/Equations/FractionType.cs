/*
 * Names four fraction layouts: with a bar, without, linear or skewed.
 */
namespace Aspose.Cells.Drawing.Equations
{
	public enum FractionType
	{
		Bar,
		NoBar,
		Linear,
		Skewed
	}
}
