/*
 * COM-visible log scope whose three methods each return an ILogScope: one binds an ILogger, and
 * the others clone or snapshot.
 */
using System.Runtime.InteropServices;
using Microsoft.Extensions.Logging;

[ComVisible(true)]
[ElementKind(ApiLevel.Full)]
internal interface ILogScope
{
	ILogScope WithLogger(ILogger logger);

	ILogScope Clone();

	ILogScope Snapshot();
}
