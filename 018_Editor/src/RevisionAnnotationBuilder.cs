/*
 * Annotates a tracked-change node in the output tree. A deleted inline or shape gets a
 * HorizontalRule prepended to its parent; an inserted one gets a ContentElement. The new element
 * is stamped with the matching revision's time, and its style declarations receive the author and
 * the formatted time. The match is the first revision of the right type whose ParentNode equals
 * the node.
 */
using System;

internal static class RevisionAnnotationBuilder {
	internal static TimestampedElement BuildRevisionAnnotation(ZenbeMex.Node node, Element3 parent, CssStylesheet stylesheet) {
		bool isDeleted;
		bool isInserted;
		ZenbeMex.Inline inline = node as ZenbeMex.Inline;
		ZenbeMex.Drawing.ShapeBase shape = node as ZenbeMex.Drawing.ShapeBase;
		// Only Inline and ShapeBase nodes are read for revision flags. Any other node type is
		// rejected with ArgumentException.
		if (inline!=null) {
			isDeleted = inline.IsDeleteRevision;
			isInserted = inline.IsInsertRevision;
		} else if (shape!=null) {
			isDeleted = shape.IsDeleteRevision;
			isInserted = shape.IsInsertRevision;
		} else {
			throw new ArgumentException(string.Format(StringResolver.bsm(-1069163974), node.GetType().FullName), StringResolver.bsm(-1069163111));
		}
		// Deletion is tested first, so a node flagged both ways is treated as deleted.
		if (isDeleted) {
			// The element is prepended before the revision search. If no revision matches and the
			// method throws, the parent already holds the new element.
			HorizontalRule rule = parent.PrependElement<HorizontalRule>(new HorizontalRule());
			DeclarationCollection declarations = StyleEntries.GetOrCreateEntries(rule, null, stylesheet);
			// node.Document must be a ZenbeMex.Document, or the cast throws InvalidCastException.
			ZenbeMex.RevisionCollection revisions = ((ZenbeMex.Document)node.Document).Revisions;
			bool found = false;
			for (int i = 0; i<revisions.Count; i++) {
				ZenbeMex.Revision revision = revisions[i];
				if (revision.RevisionType==ZenbeMex.RevisionType.Deletion&&revision.ParentNode.Equals(node)) {
					rule.SetTimestamp(revision.DateTime);
					// An author entry is added only when the author is not blank. The time entry
					// is always added.
					if (!StringHelpers.IsBlank(revision.Author)) {
						declarations.Add(new CssDeclaration2(StringResolver.bsm(-1069163114), revision.Author));
					}
					declarations.Add(new CssDeclaration2(StringResolver.bsm(-1069163076), revision.DateTime.ToString(StringResolver.bsm(-1069171222))));
					found = true;
					break;
				}
			}
			if (!found) {
				throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069163176), StringResolver.bsm(-1069163214), node.GetType().FullName));
			}
			return rule;
		}
		if (isInserted) {
			ContentElement content = parent.PrependElement<ContentElement>(new ContentElement());
			DeclarationCollection declarations = StyleEntries.GetOrCreateEntries(content, null, stylesheet);
			ZenbeMex.RevisionCollection revisions = ((ZenbeMex.Document)node.Document).Revisions;
			bool found = false;
			for (int i = 0; i<revisions.Count; i++) {
				ZenbeMex.Revision revision = revisions[i];
				if (revision.RevisionType==ZenbeMex.RevisionType.Insertion&&revision.ParentNode.Equals(node)) {
					content.SetTimestamp(revision.DateTime);
					if (!StringHelpers.IsBlank(revision.Author)) {
						declarations.Add(new CssDeclaration2(StringResolver.bsm(-1069163114), revision.Author));
					}
					declarations.Add(new CssDeclaration2(StringResolver.bsm(-1069163076), revision.DateTime.ToString(StringResolver.bsm(-1069171222))));
					found = true;
					break;
				}
			}
			if (!found) {
				throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069163176), StringResolver.bsm(-1069163315), node.GetType().FullName));
			}
			return content;
		}
		// Reached only when the node is flagged neither as a deletion nor as an insertion.
		throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069163304), node.GetType().FullName));
	}
}
