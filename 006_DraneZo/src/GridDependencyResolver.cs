using System.Collections.Generic;

internal sealed class GridDependencyResolver : DependencyResolver
{
    public override string GetKeyName()
    {
        return "grid";
    }

    public override ValueKind2 GetValueType() => ValueKind2.Grid;

    public override bool __n9d64a99af659c8417d6daca9()
    {
        return false;
    }

    /// <summary>
    /// Splits the value into gap, column and third tokens; a token that repeats a filled slot or
    /// has an unknown kind throws.
    /// </summary>
    protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine engine,
        IMeasurement curColumnToken)
    {
        IMeasurement gap = null;
        IMeasurement columnToken = null;
        IMeasurement calcToken = null;

        var availableTags = ((LookupNode2)engine.GetProperty(ValueKind2.GridAreas)).__nfadff5bf2873f82e5cdd3424();

        foreach (IMeasurement currentToken in TokenSplitter.dlsn(curColumnToken))
        {
            switch (currentToken.GetInt16())
            {
                case 12:
                case 51:
                    // This kind fills all three slots at once, so it must be the only token.
                    if (gap != null || columnToken != null || calcToken != null)
                    {
                        throw CharUtils.InvalidValue(currentToken.GetInt16());
                    }

                    gap = currentToken;
                    columnToken = currentToken;
                    calcToken = currentToken;
                    break;
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                case 66:
                    if (calcToken != null)
                    {
                        throw CharUtils.InvalidValue(currentToken.GetInt16());
                    }

                    calcToken = currentToken;
                    break;
                // Up to two of these fill gap then column; a third is accepted only when its
                // integer value is zero and becomes a fixed token of kind 17.
                case 13:
                case 14:
                    if (gap == null)
                    {
                        gap = currentToken;
                        break;
                    }

                    if (columnToken == null)
                    {
                        columnToken = currentToken;
                        break;
                    }

                    if (calcToken == null)
                    {
                        if (currentToken.GetInt32() != 0)
                        {
                            throw CharUtils.InvalidValue(currentToken.GetInt16());
                        }

                        calcToken = TokenSplitter.dlsd(null, 17, 0f);
                        break;
                    }

                    throw CharUtils.InvalidValue(currentToken.GetInt16());
                case 35:
                    string name = currentToken.GetLabel().ToLowerInvariant();
                    // "default" expands to zero gap and column and "flex"; it cannot be combined
                    // with other tokens.
                    if (string.Equals(name, "default"))
                    {
                        if (gap != null || columnToken != null || calcToken != null)
                        {
                            throw CharUtils.InvalidValue(currentToken.GetInt16());
                        }

                        gap = TokenSplitter.dlsb(null, 0);
                        columnToken = TokenSplitter.dlsb(null, 0);
                        calcToken = TokenSplitter.dlsa(null, "flex");
                        break;
                    }

                    // A name is accepted only if it is one of the engine's grid areas.
                    if (availableTags.fauk(name) != null)
                    {
                        if (calcToken != null)
                        {
                            throw CharUtils.InvalidValue(currentToken.GetInt16());
                        }

                        calcToken = currentToken;
                        break;
                    }

                    throw CharUtils.InvalidValue(currentToken.GetInt16());
                default:
                    throw CharUtils.InvalidValue(currentToken.GetInt16());
            }
        }

        List<IMeasurement>
            gapCollection = new List<IMeasurement>(), columnCollection = new List<IMeasurement>();
        if (gap != null)
        {
            gapCollection.Add(gap);
        }

        if (columnToken != null)
        {
            columnCollection.Add(columnToken);
        }

        var calcTokenCollection = new List<IMeasurement>();
        if (calcToken != null)
        {
            calcTokenCollection.Add(calcToken);
        }
        else
        {
            calcTokenCollection.Add(TokenSplitter.dlsd(null, 23, 0f));
        }

        return new Dictionary<string, IList<IMeasurement>>
        {
            ["gap"] = gapCollection,
            ["column"] = columnCollection,
            ["analyze"] = calcTokenCollection
        };
    }

    public override List<string> GetDependencyKeys()
    {
        return new List<string> { "gap", "column", "analyze" };
    }
}
