/*
 * Component that receives IOException errors and integer progress reports, each tagged with its
 * sender.
 */
using System.IO;

internal interface IErrorListener : Component2
{
	void OnError(object sender, IOException exception);
	void OnProgress(object sender, int progress);
}
