/*
 * Contract that reports a RunContext and starts work that accepts a CancellationToken.
 */
using System.Threading;

internal interface IAsyncRunner
{
  RunContext GetContext();

  ITypedResource ExecuteAsync(IParserContext p0, ITextRenderer2 p1, float p2, CancellationToken p3);
}
