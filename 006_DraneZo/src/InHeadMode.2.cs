/*
 * Handles tree-builder tokens for this insertion mode. Whitespace and comments are inserted, an
 * html start tag is handed to the InBody mode, and a body or frameset start tag inserts the
 * element and switches mode. Tags that belong in the head are reported but still processed by the
 * InHead mode, with the head element pushed back for the duration. Any other token goes to
 * ProcessAnythingElse, which inserts an implied body and reprocesses the token in InBody.
 */
using System;

internal sealed class InHeadMode : InsertionMode
{
	public override bool ProcessToken(Token token, TreeBuilder builder)
	{
		if (token.GetKind() == TokenEventKind.Character && ((Token.CharacterToken)token).IsWhitespace())
		{
			builder.Insert((Token.CharacterToken)token);
		}
		else if (token.GetKind() == TokenEventKind.Comment)
		{
			builder.Insert((Token.CommentToken)token);
		}
		else if (token.GetKind() == TokenEventKind.Doctype)
		{
			// A doctype is reported and otherwise ignored.
			builder.ReportError(this);
		}
		else if (token.GetKind() == TokenEventKind.StartTag)
		{
			Token.StartTagToken startTag = (Token.StartTagToken)token;
			ElementName elementName = startTag.GetName(builder.Names);
			if (NodeKinds.Html.Html.Equals(elementName))
			{
				return InsertionMode.InBody.ProcessToken(token, builder);
			}
			if (NodeKinds.Html.Body.Equals(elementName))
			{
				builder.Insert(startTag);
				// Clears the frameset-ok flag once an explicit body start tag is seen.
				builder.SetFramesetOk(false);
				builder.SetMode(InsertionMode.InBody);
			}
			else if (NodeKinds.Html.Frameset.Equals(elementName))
			{
				builder.Insert(startTag);
				builder.SetMode(InsertionMode.InFrameset);
			}
			else if (NodeKinds.Html.Base.Equals(elementName) || NodeKinds.Html.Basefont.Equals(elementName) || NodeKinds.Html.Bgsound.Equals(elementName) || NodeKinds.Html.Link.Equals(elementName) || NodeKinds.Html.Meta.Equals(elementName) || NodeKinds.Html.Noframes.Equals(elementName) || NodeKinds.Html.Script.Equals(elementName) || NodeKinds.Html.Style.Equals(elementName) || NodeKinds.Html.Template.Equals(elementName) || NodeKinds.Html.Title.Equals(elementName))
			{
				builder.ReportError(this);
				// The head element is pushed back so InHead processing inserts into it, then
				// removed from the open elements so the stack is as before.
				AttributeContext head = builder.GetHeadElement();
				builder.PushOpenElement(head);
				InsertionMode.InHead.ProcessToken(token, builder);
				builder.GetOpenElements().Remove(head);
			}
			else
			{
				if (NodeKinds.Html.Head.Equals(elementName))
				{
					// A further head start tag is reported and dropped, returning false.
					builder.ReportError(this);
					return false;
				}
				ProcessAnythingElse(token, builder);
			}
		}
		else if (token.GetKind() == TokenEventKind.EndTag)
		{
			ElementName endName = ((Token.EndTagToken)token).GetName(builder.Names);
			if (NodeKinds.Html.Template.Equals(endName))
			{
				return InsertionMode.InHead.ProcessToken(token, builder);
			}
			// Only these end tags imply a body; any other end tag is reported and ignored.
			if (NodeKinds.Html.Body.Equals(endName) || NodeKinds.Html.Html.Equals(endName) || NodeKinds.Html.Br.Equals(endName))
			{
				ProcessAnythingElse(token, builder);
			}
			else
			{
				builder.ReportError(this);
				return false;
			}
		}
		else
		{
			return ProcessAnythingElse(token, builder);
		}
		return true;
	}

	public override bool ProcessAnythingElse(Token token, TreeBuilder builder)
	{
		// Inserts a body element, switches to InBody and returns the result of reprocessing the
		// token there.
		builder.Insert(NodeKinds.Html.Body);
		builder.SetMode(InsertionMode.InBody);
		return builder.Reprocess(token);
	}
}
