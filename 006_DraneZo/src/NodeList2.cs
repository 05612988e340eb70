/*
 * For each pair, looks up the second item's symbol in the registry and registers all of the first
 * item's symbols under that symbol's name. Pairs whose lookup returns null are skipped.
 */
using System.Collections.Generic;
internal sealed class NodeList2 : List<ItemPair3>
{
	public void Process(FontRegistry3 registry)
	{
		ICursor2<ItemPair3> cursor = new ListCursor3<ItemPair3>(this);
		while (cursor.MoveNext())
		{
			ItemPair3 pair = cursor.Next();
			SymbolInfo symbol = pair.GetSecond().FindSymbol(registry);
			if (symbol == null)
			{
				continue;
			}
			string name = registry.GetName(symbol);
			ICursor2<SymbolInfo> symbols = new ListCursor3<SymbolInfo>(pair.GetFirst().GetSymbols());
			while (symbols.MoveNext())
			{
				SymbolInfo item = symbols.Next();
				registry.Register(name, item);
			}
		}
	}
}
