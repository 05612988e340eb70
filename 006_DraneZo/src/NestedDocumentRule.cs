/*
 * Runs a document node as a nested step. An opening instance duplicates the current stack entry,
 * removes one queue item, and queues a closing instance and a reset clone of the document. The
 * closing instance later pops that duplicated entry.
 */
using System;
[Serializable]
internal sealed class NestedDocumentRule : ActionBase
{
    private bool isClosing;

    private NestedDocumentRule(bool closing)
    {
        isClosing = closing;
    }

    public override string GetTitle()
    {
        return StringTable2.GetString2(-1500191349);
    }

    public override bool Apply(ActionContext context)
    {
        bool result;
        DocumentNode copy;
        bool opening = !isClosing;
        if (opening)
        {
            // With no document node in the context, an EmptyValue is dispatched in its place and
            // the rule reports success.
            bool noDocument = !context.HasItemOfType(typeof(DocumentNode));
            if (noDocument)
            {
                Dispatcher.Push(context, new EmptyValue());
                result = true;
            }
            else
            {
                DocumentNode document = context.GetDocumentNode();
                // Duplicates the top stack entry for the nested run; the closing branch pops it
                // again.
                context.GetStack().Push(context.GetStack().GetCurrent());
                copy = (DocumentNode)document.Clone();
                copy.Reset();
                context.GetQueue().Pop();
                ((ActionQueue)context.GetQueue()).Push(new NestedDocumentRule(true));
                ((ActionQueue)context.GetQueue()).Push(copy);
                result = false;
            }
        }
        else
        {
            // Closing instance: drops the entry the opening branch pushed, restoring the previous
            // stack top.
            context.GetStack().Pop();
            result = true;
        }
        return result;
    }
}
