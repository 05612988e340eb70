/// <summary>
/// Computes height, baseline, kkm lines and an overflow flag for a box at a given width; one
/// overload also takes an isFinal bool.
/// </summary>
internal interface ILayoutCalculator
{
	void Calculate(IExtendedObject context, ccu box, double width, out double height, out double baseline, out kkm[] lines, out bool overflow, bool isFinal);

	void Calculate(IExtendedObject context, ccu box, double width, out double height, out double baseline, out kkm[] lines, out bool overflow);
}
