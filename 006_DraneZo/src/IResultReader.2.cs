/*
 * Reader that returns a typed result for a name within a ReadContext.
 */
#pragma warning disable CS1591
internal interface IResultReader<TResult> : IReader
{
	TResult Read(ReadContext context, string name);
}
#pragma warning restore CS1591
