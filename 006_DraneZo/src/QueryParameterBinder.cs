/*
 * Turns a ParameterSet into a ParameterCollection. Two parallel lists in the set are paired by
 * index: entry i of the first must be a name token and entry i of the second a value token, and
 * any other kind throws ArgumentException. Each pair yields a ParameterSlot that is added to the
 * collection and passed through ddgp. The slot then receives an expression that the set's factory
 * builds from the name, the slot's stream and the set.
 */
using System;

internal sealed class QueryParameterBinder : IResolver5, IDisposable
{
    public ParameterCollection Resolve(BindSource source)
    {
        if (source == null)
        {
            throw new ArgumentException(StringTable.bcuv(516983724), StringTable.bcuv(516983463));
        }
        ParameterSet parameterSet = source as ParameterSet;
        if (parameterSet == null)
        {
            throw new ArgumentException(StringTable.bcuv(516983468), StringTable.bcuv(516983534));
        }
        return BuildParameters(parameterSet);
    }

    private ParameterCollection BuildParameters(ParameterSet parameterSet)
    {
        ParameterCollection collection = new ParameterCollection();
        for (int i = 0; i < parameterSet.__n3bccc1b03b19fb59fa970cba().Count; i++)
        {
            IDocumentPart namePart = parameterSet.__n3bccc1b03b19fb59fa970cba()[i];
            string name;
            if (namePart.GetPartBody() == TokenKind.Name)
            {
                name = ((NameToken)namePart).beoy();
            }
            else
            {
                throw new ArgumentException(StringTable.bcuv(516983770), StringTable.bcuv(516983352));
            }

            // The name at this index has already been kind-checked, so a non-name there throws
            // even when it has no value. Any names past the end of the value list simply end the
            // loop.
            if (i >= parameterSet.__na7f821b8eb81491cbc44ed90().Count)
            {
                break;
            }

            IDocumentPart valuePart = parameterSet.__na7f821b8eb81491cbc44ed90()[i];
            ParameterSlot slot;
            if (valuePart.GetPartBody() == TokenKind.Value)
            {
                slot = new ParameterSlot(((ValueToken)valuePart).brgo());
                // The slot joins the collection before its expression is built, so a throw from
                // the factory discards the whole local collection.
                collection.dctu().Add(slot);
            }
            else
            {
                throw new ArgumentException(StringTable.bcuv(516531559), StringTable.bcuv(516983398));
            }

            parameterSet.ddgp(slot.cnsh());
            ExpressionFactory factory = parameterSet.__naa8e68cf81f350c44ffc1230();
            // The factory is fetched again for each pair and given Resource2.Parameter right
            // before dcls builds that pair's expression.
            factory.dclq(Resource2.Parameter);
            slot.cnsj(factory.dcls(name, slot.OpenStream(), parameterSet));
        }
        return collection;
    }

    /// <summary>
    /// No resources are held, so there is nothing to release.
    /// </summary>
    public void Dispose()
    {
    }
}
