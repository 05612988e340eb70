/*
 * Walks a word-processing document as a visitor, recording every field it meets at the field's
 * start. ExtractFields copies each recorded field's code and result into a WordProcessingField
 * list in visiting order. RemoveCollectedFields deletes those fields from the document and empties
 * the record.
 */
using System.Collections.Generic;

using ZenbeMex;
using ZenbeMex.Fields;

using GalnoRas.Metadata.Formats.Document;

internal sealed class WordFieldCollector : DocumentVisitorBase
{
    private readonly List<Field> _fields;

    public WordFieldCollector()
    {
        this._fields = new List<Field>();
    }

    public List<WordProcessingField> ExtractFields()
    {
        return this.GetFields();
    }

    public override VisitorAction VisitFieldStart(FieldStart fieldStart)
    {
        var field = fieldStart.GetField();
        this._fields.Add(field);
        return base.VisitFieldStart(fieldStart);
    }

    public override void RemoveCollectedFields()
    {
        foreach (var field in this._fields)
            field.Remove();

        // Clearing stops later extraction from returning fields that no longer exist.
        this._fields.Clear();
    }

    private List<WordProcessingField> GetFields()
    {
        Field field = null;

        var list = new List<WordProcessingField>();
        foreach (var item in this._fields)
        {
            field = item;
            var wordField = new WordProcessingField();
            wordField.SetCode(field.GetFieldCode());
            wordField.SetResult(field.Result);
            list.Add(wordField);
        }

        return list;
    }
}
