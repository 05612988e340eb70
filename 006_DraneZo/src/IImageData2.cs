/*
 * Script view of image data with width and height as ulong and data as a cof value, under the COM
 * Standard policy.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Dispatch]
[ComPolicy(CompatibilityMode.Standard)]
internal interface IImageData2
{
	[BindingName("width")]
	ulong Width
	{
		get;
	}

	[BindingName("height")]
	ulong Height
	{
		get;
	}

	[BindingName("data")]
	cof Data
	{
		get;
	}
}
