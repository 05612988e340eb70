/*
 * Takes a whole array of IPairProvider items per call, and is contravariant in T.
 */
using DraneZo;
using DraneZo.Operators;

internal interface IBatchProcessor2<in T>
	where T : IPairProvider
{

	void ProcessBatch(T[] operators);

}
