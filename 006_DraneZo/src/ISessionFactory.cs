/*
 * A disposable factory that opens an IRuleEvaluator for a text rendering state and a font file.
 */
using System;

internal interface ISessionFactory : IDisposable
{
	IRuleEvaluator Open(ITextRenderingState p0, FontFile2 p1);
}
