/*
 * Parses a markup paragraph into index, size and font style, and processes indexed values.
 */
using System.Collections.Generic;

internal interface IMarkupParser
{
    bool TryParse(DraneZo.Text.MarkupParagraph paragraph, out int index, out double size, out DraneZo.Text.FontStyles style);
    void Process(IReadOnlyCollection<IIndexedValue> values);
}
