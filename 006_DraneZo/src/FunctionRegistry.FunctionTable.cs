/*
 * Fills a dictionary that maps function ids 1 through 8 to entries made from the eight
 * CreateFunction factories, in ascending order.
 */
using System.Collections.Generic;

internal partial struct FunctionRegistry : IRegistry
{
	private sealed partial class FunctionTable : Dictionary<FunctionId, FunctionEntry>
	{
		private FunctionTable()
		{
			int i = 1;
			Add((FunctionId)i, FunctionEntry.Create(CreateFunction1));
			// The pre-increment keeps the ids consecutive. Add throws on a repeated id, so the ids
			// must stay unique.
			Add((FunctionId)(++i), FunctionEntry.Create(CreateFunction2));
			Add((FunctionId)(++i), FunctionEntry.Create(CreateFunction3));
			Add((FunctionId)(++i), FunctionEntry.Create(CreateFunction4));
			Add((FunctionId)(++i), FunctionEntry.Create(CreateFunction5));
			Add((FunctionId)(++i), FunctionEntry.Create(CreateFunction6));
			Add((FunctionId)(++i), FunctionEntry.Create(CreateFunction7));
			Add((FunctionId)(++i), FunctionEntry.Create(CreateFunction8));
		}
	}
}
