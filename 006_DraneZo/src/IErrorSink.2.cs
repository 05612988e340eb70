/*
 * Log sink receiving IOException errors and integer progress reports with their sender.
 */
using System.IO;

internal interface IErrorSink : ILogBase
{
	void OnError(object sender, IOException exception);

	void OnProgress(object sender, int progress);
}
