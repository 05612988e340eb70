/*
 * Turns an operator collection into a schema by pairing label entries with value entries by index
 * and rendering each pair. Resolve throws ArgumentException for a null source or one that is not
 * an OperatorCollection2. Dispose does nothing.
 */
using System;

internal sealed class OperatorListBuilder : IStyleResolver2, IDisposable
{
    public Schema Resolve(Source source)
    {
        if (source == null)
        {
            throw new ArgumentException(StringTable5.Lookup(-843643122), StringTable5.Lookup(-843644807));
        }

        OperatorCollection2 operators = source as OperatorCollection2;
        if (operators == null)
        {
            throw new ArgumentException(StringTable5.Lookup(-843644914), StringTable5.Lookup(-843644736));
        }

        return BuildSchema(operators);
    }
    /// <summary>
    /// Label entries drive the loop, and pairing stops at the shorter list; for example, three
    /// labels and two values give two items. The label at each index is checked before the bounds
    /// test, so a non-label entry there throws even when no value follows. Each operand is added to
    /// the schema before rendering, and its key becomes the collection's current key for that
    /// render.
    /// </summary>
    private Schema BuildSchema(OperatorCollection2 operators)
    {
        int i;
        NumberOperand operand;
        Schema result = new Schema();
        for (i = 0; i < operators.GetLabelEntries().Count; i++)
        {
            IContextProvider labelEntry = operators.GetLabelEntries()[i];
            string label;
            if (labelEntry.GetSettings() == ContextSettings.Label)
            {
                label = ((LabelHolder)labelEntry).GetLabel();
            }
            else
            {
                throw new ArgumentException(StringTable5.Lookup(-843642884), StringTable5.Lookup(-843642982));
            }

            if (i >= operators.GetValueEntries().Count)
            {
                break;
            }

            IContextProvider valueEntry = operators.GetValueEntries()[i];
            if (valueEntry.GetSettings() == ContextSettings.Value)
            {
                operand = new NumberOperand(((ValueNode2)valueEntry).GetValue());
                result.GetItems().Add((IValueHolder5)operand);
            }
            else
            {
                throw new ArgumentException(StringTable5.Lookup(-844222568), StringTable5.Lookup(-843642952));
            }

            operators.SetCurrentKey(operand.GetKey());
            PageRenderer7 renderer = operators.GetRenderer();
            renderer.Notify(BindFlags.Initialize);
            operand.SetResult(renderer.Render(label, operand.GetStream(), (IRenderOptions2)operators));
        }

        return result;
    }
    public void Dispose()
    {
    }
}
