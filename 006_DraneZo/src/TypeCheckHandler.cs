/*
 * A page element handler that applies when TryMatchChar fails at the marked cursor. BuildStyle and
 * GetDefaultStyle both take the rest of the cursor's source from its position. They attach it as a
 * child, either to a new renderer node pushed onto the model or to the given host, and both return
 * SlotKey.KindFive.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

internal sealed class TypeCheckHandler : PageElementHandler
{
	public override bool CanHandle(IDocumentModel2 model)
	{
		return !ReaderExtensions.TryMatchChar(model.GetCursor().Mark());
	}
	public override SlotKey BuildStyle(IDocumentModel2 model)
	{
		TextCursor cursor = model.GetCursor().Mark();
		TextBuffer spanRect = cursor.GetSource().SliceFrom(cursor.GetPosition());
		model.PushNode(model.GetRenderer().CreateNode(false)).AddChild(spanRect);
		return SlotKey.KindFive;
	}
	public override SlotKey GetDefaultStyle(HostObject host, IDocumentModel2 model)
	{
		TextCursor cursor = model.GetCursor().Mark();
		TextBuffer spanRect = cursor.GetSource().SliceFrom(cursor.GetPosition());
		host.AddChild(spanRect);
		return SlotKey.KindFive;
	}
	public override void RefreshPage(HostObject host, IDocumentModel2 model)
	{
		HostObject current = model.PeekNode();
		if (current != null)
		{
			if (current.GetFrame() is IndentedTextNode)
			{
				// Before the base refresh, a top node whose frame is an IndentedTextNode is
				// released; with no top node, or any other frame, the base runs directly.
				current.Release();
			}
		}
		base.RefreshPage(host, model);
	}

	public override bool HasFlag(HostObject host, IDelimiterRule rule, IDocumentModel2 model)
	{
		if (rule == null)
		{
			// A null rule counts as having the flag without asking the base class.
			return true;
		}
		return base.HasFlag(host, rule, model);
	}
} /* end class */
