/*
 * Defines two nested helpers. The insert function lets the base class build a default argument
 * node, then adds a second child when the node has only one. It also hands out one shared traits
 * object with fixed values. The operand selector maps kind 12 or 13 to the node's first or second
 * child and passes that child through the options.
 */
using System.Collections.Generic;

internal sealed class ArgumentFunctions : wlp
{
    internal sealed class ArgumentInsertFunction : wlp.wlq
    {
        static ArgumentInsertFunction.ArgumentTraits traits;

        public override Node AppendDefaultArgument(IPatchContext context, string name, NodeOptions options)
        {
            Node item = base.AppendDefaultArgument(context, name, options);
            // With exactly one child, a node built from options 13 is inserted at index 1, after
            // the existing child. Nodes with zero or several children are returned unchanged.
            if (item.__n5e3894138c251aaf6783125b().Count == 1)
            {
                IPatchOptions patch = NodeOptions.dawp(13);
                item.__n5e3894138c251aaf6783125b().Insert(1, patch.__ne4bb0c2354d2ac6c7eff7680(context, StringTable.bjbg(391354673), options));
            }
            return item;
        }

        public override ISizeProvider GetTraits(IPatchContext context) => 
            traits;

        static ArgumentInsertFunction() => 
            traits = new ArgumentInsertFunction.ArgumentTraits();

        internal sealed class ArgumentTraits : ISizeProvider
        {
            public int __nbe46b3b2eb038dabfa2d7d38(IElementRef element) => 
                0;

            public double GetDefaultValue() => 
                0.0;

            public int GetArity() => 
                1;
        }
    }

    internal sealed class OperandSelector : bik
    {
        public override Node SelectOperand(int kind, Node node, IPatchOptions options, IPatchContext context)
        {
            // -1 marks "no operand", so any kind other than 12 or 13 returns null. The list is
            // indexed directly, so kind 13 needs at least two children.
            int index = -1;
            List<Node> list = node.__n5e3894138c251aaf6783125b();
            if (kind == 12)
            {
                index = 0;
            }
            else if (kind == 13)
            {
                index = 1;
            }
            if (index >= 0)
            {
                return options.__nfc0fa1736ea2faf3b4e144c0(list[index], context, context.bwyc());
            }
            return null;
        }
    }
}
