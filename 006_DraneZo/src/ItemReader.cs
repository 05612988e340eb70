/*
 * Splits a text container's text into tokens and builds one measurable item per token. Words and
 * spaces become TextRun items and numbers become NumericFieldInitializer items. Each Add call
 * replaces the previous list.
 */
using System;
using System.Collections.Generic;

internal sealed class ItemReader : IRecordCollection
{

private IDocumentContext2 context;

private List<IMeasurable> records = new List<IMeasurable>();

private WhitespaceTokenizer tokenizer = new WhitespaceTokenizer();
public ItemReader(IDocumentContext2 pdfDocument)
{
context = pdfDocument;
} // ItemReader

public void Add(TextContainer stream)
{
// Each Add discards the previous records.
records.Clear();
tokenizer.SetText(stream.GetText());
while (tokenizer.__n9a7ea0a680829a5faff69b27())
{
IMeasurable element = CreateNode(stream);
records.Add(element);
} // while

} // Add

public IMeasurable CreateNode(TextContainer stream)
{
ElementOwner type = tokenizer.GetOwner();
switch (type)
{
case ElementOwner.Word:
case ElementOwner.Space:
return new TextRun(context, stream, tokenizer);
case ElementOwner.Number:
return new NumericFieldInitializer(context, stream, tokenizer);
default:
// A token owner other than Word, Space or Number throws, which aborts the whole Add.
throw new ArgumentOutOfRangeException();
}
} // CreateNode

public List<IMeasurable> GetRecords()
{
return records;
} // GetRecords
} // ItemReader
