/*
 * Maps operator strings such as "Tj", "TJ", "Do", "BDC", "EMC", "BMC" and "BI" to prototype
 * handler nodes built from the same two constructor arguments. Resolve finds the prototype for an
 * operator and asks it to create a child node from the operand list.
 */
using System.Collections.Generic;

internal sealed class HandlerRegistry
{
    private readonly Dictionary<string, CallNodeBase> handlers = new Dictionary<string, CallNodeBase>();

    internal HandlerRegistry(ITextProcessor A_1, AttributeNamespace A_2)
    {
        Register("Tj", new RuleRegistry(A_1, A_2));
        Register("TJ", new ChainBuilder(A_1, A_2));
        Register("Do", new AppendCallNode(A_1, A_2));
        Register("BDC", new ListCollector2(A_1, A_2));
        Register("EMC", new DocumentWriter2(A_1, A_2));
        Register("BMC", new ElementAppender(A_1, A_2));
        Register("BI", new ResultBuilder4(A_1, A_2));
    }

    internal void Register(string A_1, CallNodeBase A_2)
    {
        // Dictionary.Add throws on a key that is already present, so an operator cannot be
        // registered a second time to replace its handler.
        handlers.Add(A_1, A_2);
    }

    internal CallNodeBase Resolve(string A_0, List<string> A_1)
    {
        if (handlers.TryGetValue(A_0, out var value))
        {
            return value.CreateChild(A_1);
        }
        // Unregistered operators give null, so callers must check the result.
        return null;
    }
}
