/*
 * Argument helper functions. One picks the first or second argument by index and evaluates it. The
 * other makes sure a parsed argument list has two entries by inserting a default second one.
 */
using System.Collections.Generic;

internal sealed partial class ArgumentFunctions : FunctionRegistry
{
	internal sealed class ArgumentSelectFunction : ArgumentFunctionBase
	{
		public override EntryContainer Evaluate(int index, EntryContainer arguments, ArgumentEvaluator evaluator, DisplayInfo info)
		{
			int position = -1;
			List<EntryContainer> list = arguments.__n18c26026aabed78c1433222a();
			// Only indexes 12 and 13 select anything, mapping to positions 0 and 1. Any other
			// index returns null without evaluating.
			if (index == 12)
			{
				position = 0;
			}
			else if (index == 13)
			{
				position = 1;
			}
			if (position >= 0)
			{
				return evaluator.__nb5cfe3015998aef3a20b6cd2(list[position], info, info.chtq());
			}
			return null;
		}
	}

	internal sealed partial class DefaultArgumentFunction : FunctionRegistry.ParameterizedFunction
	{
		private static izj shared = new izj();

		public override EntryContainer Create(DisplayInfo info, string text, FunctionLibrary library)
		{
			EntryContainer result = base.Create(info, text, library);
			// When parsing yields a single argument, a second one is built with evaluator 13 from
			// a resolved text and inserted at position 1.
			if (result.__n18c26026aabed78c1433222a().Count == 1)
			{
				ArgumentEvaluator evaluator = FunctionLibrary.fvlt(13);
				result.__n18c26026aabed78c1433222a().Insert(1, evaluator.__n6d0fe31a1b85b5bc2f41d5ec(info, StringResolver.biuy(-1442274153), library));
			}
			return result;
		}
	}
}
