/*
 * COM-visible holder of a read-only sheet of type IFormElement2.
 */
using System.Runtime.InteropServices;

[ComPolicy(CompatibilityMode.Full)]
[ComVisible(true)]
internal interface IStylesheetHost
{
	IFormElement2 Sheet
	{
		get;
	}
}
