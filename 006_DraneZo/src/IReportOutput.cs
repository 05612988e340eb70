/*
 * Disposable output target with a settable text writer, output stream, and header and footer
 * strings.
 */
using System;
using System.IO;

internal interface IReportOutput : IDisposable
{
	TextWriter GetWriter();

	void SetWriter(TextWriter writer);

	Stream GetOutputStream();

	void SetOutputStream(Stream stream);

	string GetHeader();

	void SetHeader(string header);

	string GetFooter();

	void SetFooter(string footer);
}
