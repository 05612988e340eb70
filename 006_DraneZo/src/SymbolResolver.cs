/// <summary>
/// Resolves a symbol by name. One table-defined name goes straight to the base resolver, and that
/// result is returned without completion. Other names are normalized and looked up; ids 167 and 168
/// are remapped by the id of scope property 108, and an unknown name falls back to Lookup with a
/// NodeResolver and the raw name. For 167, overflow through padding-start map to 170 to 177, with
/// padding-right and padding-start both giving 177. For 168 the map runs one lower, 169 to 176,
/// with overflow and padding both giving 169. Any other property id keeps the found symbol, and
/// every non-null result is then completed.
/// </summary>
internal sealed class SymbolResolver : Symbols.SymbolBase {
    public override Symbol Resolve(Scope2 scope, string name, Options options)
    {
        if(StringTable.GetString(-566616855).Equals(name))
        {
            return base.Resolve(scope, name, options);
        }
        string key = Normalize(name);
        Symbol symbol = FindSymbol(key);
        int id = (symbol != null) ? symbol.GetId() : (-1);
        if(id == 167 || id == 168)
        {
            Symbol property = scope.GetProperty(108);
            if(id == 167)
            {
                switch((FoElementKind)property.GetId())
                {
                case FoElementKind.PR_OVERFLOW:
                    symbol = Symbols.Create(170, StringTable.GetString(-567079200));
                    break;
                case FoElementKind.PR_PADDING:
                    symbol = Symbols.Create(171, StringTable.GetString(-566580415));
                    break;
                case FoElementKind.PR_PADDING_AFTER:
                    symbol = Symbols.Create(172, StringTable.GetString(-566580177));
                    break;
                case FoElementKind.PR_PADDING_BEFORE:
                    symbol = Symbols.Create(173, StringTable.GetString(-566538174));
                    break;
                case FoElementKind.PR_PADDING_BOTTOM:
                    symbol = Symbols.Create(174, StringTable.GetString(-566537515));
                    break;
                case FoElementKind.PR_PADDING_END:
                    symbol = Symbols.Create(175, StringTable.GetString(-566831451));
                    break;
                case FoElementKind.PR_PADDING_LEFT:
                    symbol = Symbols.Create(176, StringTable.GetString(-566535327));
                    break;
                case FoElementKind.PR_PADDING_RIGHT:
                case FoElementKind.PR_PADDING_START:
                    symbol = Symbols.Create(177, StringTable.GetString(-566831441));
                    break;
                }
            }
            else
            {
                switch((FoElementKind)property.GetId())
                {
                case FoElementKind.PR_OVERFLOW:
                case FoElementKind.PR_PADDING:
                    symbol = Symbols.Create(169, StringTable.GetString(-566581781));
                    break;
                case FoElementKind.PR_PADDING_AFTER:
                    symbol = Symbols.Create(170, StringTable.GetString(-567079200));
                    break;
                case FoElementKind.PR_PADDING_BEFORE:
                    symbol = Symbols.Create(171, StringTable.GetString(-566580415));
                    break;
                case FoElementKind.PR_PADDING_BOTTOM:
                    symbol = Symbols.Create(172, StringTable.GetString(-566580177));
                    break;
                case FoElementKind.PR_PADDING_END:
                    symbol = Symbols.Create(173, StringTable.GetString(-566538174));
                    break;
                case FoElementKind.PR_PADDING_LEFT:
                    symbol = Symbols.Create(174, StringTable.GetString(-566537515));
                    break;
                case FoElementKind.PR_PADDING_RIGHT:
                    symbol = Symbols.Create(175, StringTable.GetString(-566831451));
                    break;
                case FoElementKind.PR_PADDING_START:
                    symbol = Symbols.Create(176, StringTable.GetString(-566535327));
                    break;
                }
            }
        }
        else if(id == -1)
        {
            symbol = Lookup.Resolve(name, new NodeResolver(this, scope));
        }
        if(symbol != null)
        {
            symbol = Complete(symbol, scope, options);
        }
        return symbol;
    }
}
