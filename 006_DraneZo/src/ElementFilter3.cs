/*
 * Classifies nodes by qualified name: ResolveKind returns 1 for an element of node type 1 whose
 * name matches any of the given types, and 3 for everything else, including non-elements and an
 * empty type list.
 */
using System;

internal sealed class ElementFilter3 : NodeFlagSource
{
    private readonly NullableText[] _types;

    public ElementFilter3(params NullableText[] types)
    {
        _types = types;
    }

    public override short ResolveKind(Node4 target)
    {
        if (target.NodeType == 1)
        {
            var element = (Element6) target;
            var items = _types.Length;

            for (var index = 0; index < items; index++)
            {
                var type = _types[index];
                var key = element.GetQualifiedName().ToKey();
                // This branch matches when the name's Component3 is MarkerKey1 and Component1
                // equals the type's text lowercased. For any other name, Component1 must equal the
                // type directly.
                if (key.Component3.Equals(Config2.MarkerKeys.MarkerKey1) && key.Component1.EqualsText(type.GetText().ToLowerInvariant()))
                {
                    return 1;
                }

                if (key.Component1.Equals(type))
                {
                    return 1;
                }
            }
        }

        return 3;
    }
}
