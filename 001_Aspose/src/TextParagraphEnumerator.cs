/*
 * Walks a FontSettingCollection and yields only the entries whose Type is TextParagraph, skipping
 * all others.
 */
using System;
using System.Collections;
using Aspose.Cells.Drawing.Texts;

/// <summary>
/// Enumerator for paragraph settings.
/// </summary>
internal class TextParagraphEnumerator : IEnumerator
{
    FontSettingCollection collection;
    int index = -1;

    internal TextParagraphEnumerator(FontSettingCollection collection)
    {
        this.collection = collection;
    }
    public object Current
    {
        get
        {
            return collection[index]; 
        }
    }

    public bool MoveNext()
    {
        // Steps past the current item before searching, so the same entry is not returned twice
        // before Reset; at the end, index is left at or past Count.
        index++;

        while (index < collection.Count)
        {
            FontSetting fs = collection[index];
            if (fs.Type == TextNodeType.TextParagraph)
            {
                return true;
            }
            index++;
        }
        return false;
    }

    public void Reset()
    {
        index = -1;
    }
}
