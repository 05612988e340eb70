/*
 * Extends IFieldSink with two HandleError overloads: one takes an IOException, the other an int
 * code.
 */
using System.IO;

internal interface IErrorListener: IFieldSink
{
	void HandleError(object sender, System.IO.IOException error);
	void HandleError(object sender, int errorCode);
}
