/*
 * Script-visible pair of strings: a title and a description, each read through its own getter.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComType(ExposureLevel.Window)]
internal interface IDescriptionPair
{
	string GetTitle();

	string GetDescription();
}
