/*
 * Tokenizes a formula string once into expression items made by the supplied factory. The items
 * are collected in the list returned by ebs, using a StateStack while they are applied.
 */
using System;

internal sealed class FormulaTextBuilder : FormulaBase2
{
    Aspose.Diagram.ExpressionItemFactoryXML factory = null;
    string text = string.Empty;

    bool built = false;

    public FormulaTextBuilder(Aspose.Diagram.ExpressionItemFactoryXML itemFactory, string formula)
    {
        factory = itemFactory;
        text = formula;
    }

    public override void BuildItems()
    {
        // The built flag turns later calls into no-ops, even after a parse that failed and left
        // the list empty.
        if (built)
        {
            return;
        }

        ebs().Clear();
        StateStack stack = new StateStack();

        // Each item moves the position on by its own length. If the factory returns null at any
        // position, both the list and the stack are cleared and parsing stops.
        for (int i = 0; i < text.Length; )
        {
            RecordBase item = factory.CreateExpressionItem(text, i);
            if (null != item)
            {
                item.ApplyTo(ebs(), stack);
                i += item.GetLength();
            }
            else
            {
                ebs().Clear();
                stack.Clear();
                break;
            }
        }

        // Whatever is left on the stack is moved into the list in pop order.
        while (stack.Count() > 0)
        {
            ebs().ojh(stack.Pop());
        }

        built = true;
    }
}
