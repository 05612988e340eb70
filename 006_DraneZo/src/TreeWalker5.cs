/*
 * Copies a marker scope's subtree under this node. Each child is cloned, its properties are
 * resolved against a name table, and it is closed once its own children are done. ReadIdentity
 * must run first, because it reads the class name and the name table that Process uses as the root
 * context. Process clears earlier children and then walks the scope recursively, with list items,
 * tables and other containers each descending through their own parts. Located errors during the
 * walk go to the error handler instead of propagating.
 */
using System;
internal abstract class TreeWalker5 : StyleBase {
    private ParseContext nameTable;
    private string mainElementName;
    /// <inheritdoc/>
    internal override void HandleCommand(IViewportInfo r, string localName, string namespaceURI) {
        // Only this one command name triggers EndPdf; any other name is ignored.
        if (StringDecoder2.GetString(1580666737).Equals(localName)) {
            this.EndPdf(r, localName, namespaceURI);
        }
    }
    /// <inheritdoc/>
    public override void ReadIdentity(ParseContext node) {
        base.ReadIdentity(node);
        this.mainElementName = node.GetProperty(PropertyId.PR_RETRIEVE_CLASS_NAME).GetStringValue();
        // A missing or empty class name is passed to ThrowArgumentExceptionIfNameIsEmpty before
        // the name table is stored.
        if (string.IsNullOrEmpty(this.mainElementName)) {
            this.ThrowArgumentExceptionIfNameIsEmpty(StringDecoder2.GetString(1580716775));
        }
        this.nameTable = node.GetContext();
    }
    private ParseContext GetPathAndResolveProperties(TreeNodeBase node, ParseContext contextNode) {
        return this.GetServices().GetReplacer().Replace(node, contextNode);
    }
    private void HandleWalkerSpecifics(Node10 scopeToProcess, Node10 prevIdent, MarkerClassHandler outlineReg, ParseContext nameTable) {
        if (scopeToProcess != null) {
            Node10 calledNode = scopeToProcess.CloneNode(prevIdent, true);
            // Tree nodes are defined with a fresh exclusive id, the scope's entry collection and a
            // context resolved through the replacer, and that context then serves their
            // descendants.
            if (scopeToProcess is TreeNodeBase) {
                ParseContext nameTableFromResolvedNode = this.GetPathAndResolveProperties((TreeNodeBase)calledNode, nameTable);
                MarkerClassHandler.EntryCollection assignOf = outlineReg.GetEntry(scopeToProcess);
                calledNode.DefineElement(scopeToProcess.GetValueType(), this.GetExclusiveId(), assignOf, nameTableFromResolvedNode);
                TreeNodeBase.AppendTo(calledNode, prevIdent);
                PropertyId generalForm = (PropertyId)calledNode.GetTypeCode();
                switch (generalForm) {
                case PropertyId.FO_LIST_ITEM:
                    FlowLayoutBlock lstItem = (FlowLayoutBlock)scopeToProcess;
                    this.HandleWalkerSpecifics(lstItem.GetFirstChild(), calledNode, outlineReg, nameTableFromResolvedNode);
                    this.HandleWalkerSpecifics(lstItem.GetSecondChild(), calledNode, outlineReg, nameTableFromResolvedNode);
                    break;
                // Tables descend through columns, header, footer and then body children, in that
                // order, so their clones are appended in that order.
                case PropertyId.FO_TABLE:
                    AssignNode unit = (AssignNode)scopeToProcess;
                    this.HandleNeighborLinks<ContainerNode3>(new ListCursor3<ContainerNode3>(unit.GetColumns()), calledNode, outlineReg, nameTableFromResolvedNode);
                    this.HandleWalkerSpecifics(unit.GetHeader(), calledNode, outlineReg, nameTableFromResolvedNode);
                    this.HandleWalkerSpecifics(unit.GetFooter(), calledNode, outlineReg, nameTableFromResolvedNode);
                    this.HandleNeighborLinks<Node10>(scopeToProcess.GetChildCursor(), calledNode, outlineReg, nameTableFromResolvedNode);
                    break;
                default:
                    this.HandleNeighborLinks<Node10>(scopeToProcess.GetChildCursor(), calledNode, outlineReg, nameTableFromResolvedNode);
                    break;
                }
            } else if (scopeToProcess is ChildBuilder) {
                ((ChildBuilder)calledNode).ReadIdentity(nameTable);
                TreeNodeBase.AppendTo(calledNode, prevIdent);
            } else if (scopeToProcess is XmlElementBuilder) {
                TreeNodeBase.AppendTo(calledNode, prevIdent);
            }
            calledNode.Close();
        }
    }
    private void HandleNeighborLinks<T>(IQueue<T> xmlNodeIterator, Node10 prevIdent, MarkerClassHandler outlineReg, ParseContext contextDescriptor) where T : class
    {
        Node10 parentToBe = null;
        if (xmlNodeIterator != null) {
            while (xmlNodeIterator.MoveNext()) {
                // Items that are not Node10 become null and are then skipped by
                // HandleWalkerSpecifics.
                Node10 tokenBeingTested = (object)xmlNodeIterator.Next() as Node10;
                parentToBe = tokenBeingTested;
                this.HandleWalkerSpecifics(parentToBe, prevIdent, outlineReg, contextDescriptor);
            }
        }
    }
    private void HandleNeighborLinks(MarkerClassHandler scopeNode) {
        this.HandleNeighborLinks<Node10>(scopeNode.GetChildCursor(), this, scopeNode, this.nameTable);
        StyleBase.Relink(this, null);
    }
    public void Process(MarkerClassHandler scope) {
        // A second Process call drops the references to earlier clones before walking again, so a
        // scope without a child cursor leaves this node with no children.
        if (this.firstChild != null) {
            this.lastScope = null;
            this.firstChild = null;
        }
        if (scope.GetChildCursor() != null) {
            try {
                this.HandleNeighborLinks(scope);
            } catch (LocatedException exp) {
                // The exception is not rethrown; the scope's marker class name and this node's id
                // go to the error handler.
                this.GetErrorHandler().NotifyUnsupportedNode(this, scope.GetMarkerClassName(), exp, this.GetExclusiveId());
            }
        }
    }
    public string GetClassName() {
        return this.mainElementName;
    }
}
