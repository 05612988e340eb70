/*
 * Recognizes a checkbox at the start of an empty list item and rebuilds that item as a task item.
 * MatchesStart only checks the text and the innermost open scope. ParseTaskItem then consumes the
 * indent and the three bracket characters, replaces the open list item with a task list item that
 * has the same marker, prefixes, children and properties, and lets the list item rule continue
 * parsing. Blocks that are ResultFactory2 have their remaining steps passed on to the first
 * BlockNode4 rule, and other blocks get the base behaviour.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class TaskListBlockParser : BlockParser
{
    public override bool MatchesStart(IDocumentContext2 context)
    {
        using (CharReader reader = context.GetStyleSheet().OpenReader(false))
        {
            OwnerRef start = reader.GetPosition();
            CharSpan2 indent = TextScanner2.ReadWhile(reader, CharClassifier.IsWhitespace);
            // More than three columns of indent is rejected, so four spaces before the bracket
            // fail while three pass.
            if (Escaper.GetColumnWidth(start.GetText(indent)) > 3)
            {
                return false;
            }

            char ch = reader.Read();
            if (ch != '[')
            {
                return false;
            }

            ch = reader.Read();
            // Only a space, a lowercase x or an uppercase X may sit between the brackets.
            if (ch != ' ' && ch != 'x' && ch != 'X')
            {
                return false;
            }

            ch = reader.Read();
            if (ch != ']')
            {
                return false;
            }

            ch = reader.Read();
            // The closing bracket needs a space or a tab after it, so "[x]done" fails.
            if (ch != ' ' && ch != '\t')
            {
                return false;
            }

            // Some text must follow the separator, so "[x] " at the end of the input fails.
            if (TextScanner2.IsAtEnd(reader))
            {
                return false;
            }

            ListItemBlock item = context.GetFirstNode().GetBlock() as ListItemBlock;
            // The innermost open scope must be a list item with no children yet, so the checkbox
            // is accepted only as the first content of its item.
            if (item == null || item.GetFirstChild() != null)
            {
                return false;
            }

            return true;
        }
    }

    public override ParseResult ParseTaskItem(IDocumentContext2 context)
    {
        using (CharReader reader = context.GetStyleSheet().OpenReader())
        {
            OwnerRef start = reader.GetPosition();
            // The indent, the brackets and the mark are read without further checks, because
            // MatchesStart has already accepted this same text. The space after the closing
            // bracket is left unread.
            InlineNode indent = context.GetFactory().CreateInline(start, TextScanner2.ReadWhile(reader, CharClassifier.IsWhitespace));
            ParseNode openBracket = context.GetFactory().CreateToken(start, TextScanner2.ReadChar(reader));
            ParseNode mark = context.GetFactory().CreateToken(start, TextScanner2.ReadChar(reader));
            ParseNode closeBracket = context.GetFactory().CreateToken(start, TextScanner2.ReadChar(reader));

            ParseScope scope = context.GetFirstNode();
            ListItemBlock item = (ListItemBlock)scope.GetBlock();
            // The properties are saved before the scope is removed so that they can be copied onto
            // the replacement item.
            IEnumerable<KeyValuePair<string, object>> properties = scope.GetProperties();
            context.RemoveNode(scope);

            Template marker = context.GetFactory().CreateTaskMarker(openBracket, mark, closeBracket);
            // An empty indent adds no prefix node.
            if (!indent.GetSpan().IsEmpty())
            {
                marker.GetPrefix().Add(indent);
            }

            Container4 taskItem = context.GetFactory().CreateListItem(item.GetMarker(), marker);
            foreach (InlineNode prefix in item.GetPrefix())
            {
                taskItem.GetPrefix().Add(prefix);
            }
            foreach (ParseNode child in item.GetChildren())
            {
                taskItem.GetChildren().Add(child);
            }

            // The new item has its own scope, which is looked up here before the saved properties
            // are set on it.
            scope = context.FindNode(taskItem);
            foreach (KeyValuePair<string, object> property in properties)
            {
                scope.SetProperty<object>(property.Key, property.Value);
            }

            // First throws InvalidOperationException when no BlockNode4 rule is registered.
            // Otherwise, parsing continues under that rule with the new item in place.
            return context.GetRules().First(rule => rule is BlockNode4).ParseTaskItem(context);
        }
    }

    public override ParseResult CompileNode(ParseScope scope, IDocumentContext2 context)
    {
        // Task items built here are handled by the list item rule, so each later step for them is
        // forwarded to that rule in the same way.
        if (scope.GetBlock() is ResultFactory2)
        {
            return context.GetRules().First(rule => rule is BlockNode4).CompileNode(scope, context);
        }
        return base.CompileNode(scope, context);
    }

    public override bool CanHandle(ParseScope scope, SourceRange range, IDocumentContext2 context)
    {
        if (scope.GetBlock() is ResultFactory2)
        {
            return context.GetRules().First(rule => rule is BlockNode4).CanHandle(scope, range, context);
        }
        return base.CanHandle(scope, range, context);
    }

    public override void Render(ParseScope scope, TreeNode node, IDocumentContext2 context)
    {
        if (scope.GetBlock() is ResultFactory2)
        {
            context.GetRules().First(rule => rule is BlockNode4).Render(scope, node, context);
            return;
        }
        base.Render(scope, node, context);
    }

    public override void Write(ParseScope scope, IDocumentContext2 context)
    {
        if (scope.GetBlock() is ResultFactory2)
        {
            context.GetRules().First(rule => rule is BlockNode4).Write(scope, context);
            return;
        }
        base.Write(scope, context);
    }

    public override void Validate(ParseScope scope, IDocumentContext2 context)
    {
        if (scope.GetBlock() is ResultFactory2)
        {
            context.GetRules().First(rule => rule is BlockNode4).Validate(scope, context);
            return;
        }
        base.Validate(scope, context);
    }
}
