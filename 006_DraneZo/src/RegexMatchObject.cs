/*
 * Script-side regular-expression object. The constructor names it and registers it on the root,
 * Attach adds five hidden RegexFunction entries to the parent node, and RegisterVisitor builds a
 * MatchObject from a pattern and an options string. GetMatchDetails runs .NET Regex with the
 * scope's pattern and options and fills a MatchResult, which GetMatchCount reduces to a boolean.
 */
using System;
using System.Text.RegularExpressions;

[Serializable]
internal sealed class RegexMatchObject : ControlBase
{
    // Methods
    public RegexMatchObject(IPageContext2 root) : base(root)
    {
        SetName(StringTable5.Lookup(-844385738));
        awlq(NamedListNode.bleq, root.__nd4e6aeba5b823288cd306bd1().bnxm(this), ParameterKind.Locked);
    }

    /// <inheritdoc />
    public override void Attach(IPageContext2 root)
    {
        ScriptValue ns = GetParentNode();
        // Each entry is registered under the same looked-up name that is passed to its
        // RegexFunction.
        ns.awlq(StringTable5.Lookup(-844386471), new RegexFunction(root, StringTable5.Lookup(-844386471), ns), ParameterKind.Hidden);
        ns.awlq(StringTable5.Lookup(-844386454), new RegexFunction(root, StringTable5.Lookup(-844386454), ns), ParameterKind.Hidden);
        ns.awlq(StringTable5.Lookup(-844372664), new RegexFunction(root, StringTable5.Lookup(-844372664), ns), ParameterKind.Hidden);
        ns.awlq(StringTable5.Lookup(-845028325), new RegexFunction(root, StringTable5.Lookup(-845028325), ns), ParameterKind.Hidden);
        ns.awlq(StringTable5.Lookup(-844709241), new RegexFunction(root, StringTable5.Lookup(-844709241), ns), ParameterKind.Hidden);
    }

    public BoundValue GetEntry(MatchObject scope, BoundValue[] args)
    {
        return scope[StringTable5.Lookup(-844372664)];
    }

    public MatchObject CreateMatchObject()
    {
        // An empty pattern with all flags off; such a pattern matches at position 0 of any input.
        return CreateMatchObject(string.Empty, false, false, false);
    }

    public MatchObject CreateMatchObject(string initSource, bool ignoreCase, bool dotall, bool multiline)
    {
        MatchObject scope = new MatchObject(initSource, ignoreCase, dotall, multiline, GetParentNode());
        // Three properties go on each new scope: the source text, a number starting at 0 (the
        // value GetEntry reads back) and the ignoreCase flag as a boolean.
        scope[StringTable5.Lookup(-845019671)] = GetSource().__na956670246d1e3f9804218be().cshd(initSource);
        scope[StringTable5.Lookup(-844372664)] = GetSource().__naeb0273342f40c4d11ee9ed2().giay(0d);
        scope[StringTable5.Lookup(-845023748)] = GetSource().__n04e3be051379efe11e4da1ce().CreateStyle(ignoreCase);
        return scope;
    }

    public BoundValue GetMatchDetails(MatchObject scope, BoundValue[] args)
    {
        MatchResult arrayObject = GetSource().__n0468539c11dec156b12fb04b().cnog();
        // Only args[0] is read, so at least one argument is needed.
        string input = args[0].ToString();
        arrayObject[StringTable5.Lookup(-844873387)] = GetSource().__na956670246d1e3f9804218be().cshd(input);
        int num = 0;
        MatchCollection matches = Regex.Matches(input, scope.dxbx(), scope.dxbz());

        if (matches.Count > 0)
        {
            // When dxbu() is true, the full text of every match is stored at 0, 1, 2 and so on;
            // otherwise the groups of the first match are stored, with group 0 being the whole
            // match. For (a)(b) on xabab the first case gives ab, ab and the second gives ab, a,
            // b.
            if (scope.dxbu())
            {
                foreach (Match match in matches)
                {
                    arrayObject[GetSource().__naeb0273342f40c4d11ee9ed2().giay((double)num++)] = GetSource().__na956670246d1e3f9804218be().cshd(match.Value);
                }
            }
            else
            {
                foreach (Group group in matches[0].Groups)
                {
                    arrayObject[GetSource().__naeb0273342f40c4d11ee9ed2().giay((double)num++)] = GetSource().__na956670246d1e3f9804218be().cshd(group.Value);
                }
            }
            // Either mode stores the first match's index, 1 in the example above; with no matches,
            // only the input is stored.
            arrayObject[StringTable5.Lookup(-844751518)] = GetSource().__naeb0273342f40c4d11ee9ed2().giay((double)matches[0].Index);
        }
        return arrayObject;
    }

    public BoundValue GetMatchCount(MatchObject scope, BoundValue[] args)
    {
        MatchResult arrayObject = GetMatchDetails(scope, args) as MatchResult;
        StyleBinding factory = GetSource().__n04e3be051379efe11e4da1ce();
        // True when __n9e9011ff93bbe847b758115b() of the details object is above zero; a failed
        // cast to MatchResult gives false.
        bool found = arrayObject != null && arrayObject.__n9e9011ff93bbe847b758115b() > 0;
        return factory.CreateStyle(found);
    }

    /// <inheritdoc />
    public override BoundValue RegisterVisitor(IExecutionContext ctx, ConfigContext config, BoundValue[] args)
    {
        if (args.Length == 0)
            return ctx.Resolve(CreateMatchObject());
        bool ignoreCase = false;
        bool multiline = false;
        bool dotall = false;

        // Options are read when two or more arguments are given. With one, every flag stays off,
        // and any arguments after the second are ignored.
        if (args.Length >= 2)
        {
            string options = args[1].ToString();
            if (options != null)
            {
                // Each flag is set when its own looked-up substring appears anywhere in the
                // options text, so order and repetition do not matter.
                multiline = options.Contains(StringTable5.Lookup(-844752823));
                dotall = options.Contains(StringTable5.Lookup(-844723101));
                ignoreCase = options.Contains(StringTable5.Lookup(-844755262));
            }
        }

        // The first argument's ToString becomes the pattern text.
        return ctx.Resolve(CreateMatchObject(args[0].ToString(), ignoreCase, dotall, multiline));
    }

    public BoundValue GetMatchText(ConfigContext scope, BoundValue[] args)
    {
        var factory = GetSource().__na956670246d1e3f9804218be();
        // Returns the scope's string form wrapped as a literal; args is not read.
        LiteralNode2 text = factory.cshd(scope.ToString());
        return text;
    }

}
