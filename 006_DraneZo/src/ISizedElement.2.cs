/*
 * Element with an origin, a width, a settable height and bounds; it also declares ToString.
 */
using System.Security.Cryptography;

internal interface ISizedElement : NormalizeInput
{
	hrz GetOrigin();

	double GetWidth();

	double GetHeight();

	void SetHeight(double height);

	fll GetBounds();

	string ToString();
}
