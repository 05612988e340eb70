/*
 * Recognises tags that open with two braces followed by '%' or '<'. CanHandle only looks ahead on
 * a marked cursor. BuildStyle parses the tag, lets the model's TypeCheckHandler produce the style
 * key, and appends the tag with its leading spaces to the current target.
 */
using System.Linq;

internal sealed class TemplateParser3
    : PageElementHandler
{
    public override bool CanHandle(IDocumentModel2 model)
    {
        using (TextCursor cursor = model.GetCursor().Mark(false))
        {
            ReaderExtensions.ReadWhileAny(cursor, new char[] { ' ' });
            if (cursor.NextChar() != '{')
                return false;
            if (cursor.NextChar() != '{')
                return false;

            char ch = cursor.NextChar();
            switch (ch)
            {
                // More spaces may follow the opener, and then a letter, quote, apostrophe or slash
                // must come next. For example, "{{% if" and "{{</x" pass, while "{{%}" does not.
                case '%':
                case '<':
                    ReaderExtensions.ReadWhileAny(cursor, new char[] { ' ' });
                    ch = cursor.PeekChar();
                    return char.IsLetter(ch) || ch == '"' || ch == '\'' || ch == '/';
            }
            return false;
        }
    }

    public override SlotKey BuildStyle(IDocumentModel2 model)
    {
        TextCursor cursor = model.GetCursor();
        TextBuffer source = cursor.GetSource();
        int position = cursor.GetPosition();
        IndexRange whitespace = ReaderExtensions.ReadWhileAny(cursor, new char[] { ' ' });

        CompositeHandler tag = MarkupParser.ParseTag(source, cursor, model.GetRenderer());
        if (tag != null)
        {
            // First throws when the model has no TypeCheckHandler.
            PageElementHandler handler = model.GetHandlers().First(x => x is TypeCheckHandler);
            ((IAttachable)model).Attach(handler);
            SlotKey key = handler.BuildStyle(model);
            TargetWrapper target = (TargetWrapper)model.PeekNode().GetTarget();
            // The skipped spaces go in as a text node ahead of the tag, so the output keeps them.
            if (!whitespace.IsEmpty())
                target.AppendChild(model.GetRenderer().CreateTextNode(model.GetInput(), whitespace));
            target.AppendChild(tag);
            return key;
        }

        // No tag was parsed, so the cursor returns to before the skipped spaces and KindZero is
        // returned.
        cursor.Seek(position);
        return SlotKey.KindZero;
    }
}
