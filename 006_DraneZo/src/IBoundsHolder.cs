/*
 * COM-visible contract with getter and setter pairs for a minimum, maximum, origin and size. Min
 * and max share one type; origin and size share another.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ExtensionKind(ElementKind.Interface)]
internal interface IBoundsHolder
{
	hwj GetMin();

	void SetMin(hwj value);

	hwj GetMax();

	void SetMax(hwj value);

	ikn GetOrigin();

	void SetOrigin(ikn value);

	ikn GetSize();

	void SetSize(ikn value);
}
