internal sealed partial class DomBindings : IEntryAcceptor
{
    private sealed partial class BindingHandlers
    {
        /// <summary>
        /// Builds the Node4 type definition in three passes: properties via AddNrqItem, functions
        /// via AddJgzItem, then twelve named ushort constants via AddNamedValue. Each builder call
        /// returns the builder that the next call continues from, so the local is reassigned after
        /// every step. Entries that need more than a name, datum and accessor are written inline as
        /// delegates. The rest are method groups on Instance whose Select* methods below do the
        /// same configuration.
        /// </summary>
        internal void BuildNodeQueries(NodeDefinition.Builder2 definition)
        {
            // Binds the definition to Node4, so every getter and handler below takes a Node4 as
            // its first argument.
            NodeDefinition.Builder2 builder = definition.SetType<Node4>(10);
            builder = builder.WithParent(MessageSchema.SchemaSlot034);
            // The method group turns into the configuring delegate, so SelectNodeType runs against
            // the property builder exactly like the inline lambdas further down.
            builder = builder.AddNrqItem(Instance.SelectNodeType);
            builder = builder.AddNrqItem(delegate(PropertyDefinition.Builder2 property)
            {
                // Read-only string property; WithGetter supplies no setter, unlike the
                // WithAccessors entries for prefix, node value and text content.
                property.WithName(StringDecoder2.GetString(1580448264)).WithValueDatum(MessageSchema.StringColumn).WithGetter<Node4, string>(Instance.GetLocalName);
            });
            builder = builder.AddNrqItem(Instance.SelectNamespaceUri);
            builder = builder.AddNrqItem(Instance.SelectPrefix);
            builder = builder.AddNrqItem(Instance.SelectNodeName);
            builder = builder.AddNrqItem(delegate(PropertyDefinition.Builder2 property)
            {
                // The getter reads BaseURI directly in a lambda instead of going through a named
                // handler method.
                property.WithName(StringDecoder2.GetString(1580441157)).WithValueDatum(MessageSchema.StringColumn).WithGetter<Node4, string>(delegate(Node4 node)
                {
                    return node.BaseURI;
                });
            });
            builder = builder.AddNrqItem(Instance.SelectOwnerDocument);
            builder = builder.AddNrqItem(Instance.SelectParentNode);
            builder = builder.AddNrqItem(delegate(PropertyDefinition.Builder2 property)
            {
                // The value datum follows the getter's result type: SchemaSlot028 is used here for
                // Element6, while properties returning Node4 use SchemaSlot067.
                property.WithName(StringDecoder2.GetString(1580441191)).WithValueDatum(MessageSchema.SchemaSlot028).WithGetter<Node4, Element6>(Instance.GetParentElement);
            });
            builder = builder.AddNrqItem(delegate(PropertyDefinition.Builder2 property)
            {
                // The list-valued property gets its own datum, SchemaSlot070, matching the
                // NodeList4 that GetHqwiValue returns.
                property.WithName(StringDecoder2.GetString(1580441203)).WithValueDatum(MessageSchema.SchemaSlot070).WithGetter<Node4, NodeList4>(Instance.GetHqwiValue);
            });
            builder = builder.AddNrqItem(Instance.SelectFirstChild);
            builder = builder.AddNrqItem(delegate(PropertyDefinition.Builder2 property)
            {
                property.WithName(StringDecoder2.GetString(1580437678)).WithValueDatum(MessageSchema.SchemaSlot067).WithGetter<Node4, Node4>(Instance.GetLastChild);
            });
            builder = builder.AddNrqItem(Instance.SelectPreviousSibling);
            builder = builder.AddNrqItem(Instance.SelectNextSibling);
            builder = builder.AddNrqItem(Instance.SelectNodeValue);
            builder = builder.AddNrqItem(Instance.SelectTextContent);
            // For functions, the WithOption datum matches the handler's last type parameter, its
            // result: BooleanColumn for bool here, StringColumn for string, SchemaSlot067 for
            // Node4 and EnumColumn for DocumentPosition.
            builder = builder.AddJgzItem(delegate(FunctionBinding.Builder2 function)
            {
                function.WithName(StringDecoder2.GetString(1580441148)).WithOption(MessageSchema.BooleanColumn).WithHandler<Node4, bool>(Instance.HasChildNodes);
            });
            // NormalizeNodes sets no WithOption and its handler returns nothing, so this function
            // has no result datum.
            builder = builder.AddJgzItem(Instance.NormalizeNodes);
            // SelectCloneNode and SelectCloneNodeDeep register under the same string id. They
            // differ only by the Boolean rule the second one adds.
            builder = builder.AddJgzItem(Instance.SelectCloneNode);
            builder = builder.AddJgzItem(Instance.SelectCloneNodeDeep);
            builder = builder.AddJgzItem(Instance.SelectContainsNode);
            builder = builder.AddJgzItem(Instance.SelectCompareDocumentPosition);
            builder = builder.AddJgzItem(delegate(FunctionBinding.Builder2 function)
            {
                // Each AddRule contributes one argument of the given datum. Here a single
                // SchemaSlot067 rule feeds the second Node4 parameter of CompareDocumentPosition.
                // The same rule id is reused by the ancestor check near the end.
                function.WithName(StringDecoder2.GetString(1580441237)).WithOption(MessageSchema.EnumColumn).AddRule(StringDecoder2.GetString(1580672697), MessageSchema.SchemaSlot067, false).WithHandler<Node4, Node4, DocumentPosition>(Instance.CompareDocumentPosition);
            });
            builder = builder.AddJgzItem(Instance.SelectLookupPrefix);
            builder = builder.AddJgzItem(delegate(FunctionBinding.Builder2 function)
            {
                // The rule name reuses the id of the prefix property's name, and its StringColumn
                // datum feeds the string parameter of LookupNamespaceUri.
                function.WithName(StringDecoder2.GetString(1580438316)).WithOption(MessageSchema.StringColumn).AddRule(StringDecoder2.GetString(1580436971), MessageSchema.StringColumn, false).WithHandler<Node4, string, string>(Instance.LookupNamespaceUri);
            });
            builder = builder.AddJgzItem(delegate(FunctionBinding.Builder2 function)
            {
                // The rule reuses the id that names the namespace URI property. The handler is
                // HasAttribute, which takes that string and returns bool.
                function.WithName(StringDecoder2.GetString(1580439876)).WithOption(MessageSchema.BooleanColumn).AddRule(StringDecoder2.GetString(1580448294), MessageSchema.StringColumn, false).WithHandler<Node4, string, bool>(Instance.HasAttribute);
            });
            builder = builder.AddJgzItem(delegate(FunctionBinding.Builder2 function)
            {
                // Two rules are added in the same order as the handler's two Node4 parameters,
                // newChild then referenceChild. The first id is shared with the single rule of the
                // next-but-one entry, and both ids are shared with SelectReplaceChild.
                FunctionBinding.Builder2 binding = function.WithName(StringDecoder2.GetString(1580439919)).WithOption(MessageSchema.SchemaSlot067).AddRule(StringDecoder2.GetString(1580439928), MessageSchema.SchemaSlot067, false).AddRule(StringDecoder2.GetString(1580439821), MessageSchema.SchemaSlot067, false);
                binding.WithHandler<Node4, Node4, Node4, Node4>(delegate(Node4 node, Node4 newChild, Node4 referenceChild)
                {
                    // The result of InsertBefore is handed back as the function's SchemaSlot067
                    // value.
                    return node.InsertBefore(newChild, referenceChild);
                });
            });
            builder = builder.AddJgzItem(Instance.SelectReplaceChild);
            builder = builder.AddJgzItem(Instance.SelectInsertBefore);
            builder = builder.AddJgzItem(delegate(FunctionBinding.Builder2 function)
            {
                // Only one rule is added here, so RemoveChildNode receives the node plus a single
                // Node4 argument and returns a Node4.
                FunctionBinding.Builder2 binding = function.WithName(StringDecoder2.GetString(1580439868)).WithOption(MessageSchema.SchemaSlot067).AddRule(StringDecoder2.GetString(1580439928), MessageSchema.SchemaSlot067, false);
                binding.WithHandler<Node4, Node4, Node4>(Instance.RemoveChildNode);
            });
            builder = builder.AddJgzItem(Instance.BindStringSelector);
            builder = builder.AddJgzItem(delegate(FunctionBinding.Builder2 function)
            {
                // Same rule id and datum as the CompareDocumentPosition entry above, but the
                // result is a BooleanColumn produced by IsAncestorOf.
                FunctionBinding.Builder2 binding = function.WithName(StringDecoder2.GetString(1580436836)).WithOption(MessageSchema.BooleanColumn).AddRule(StringDecoder2.GetString(1580672697), MessageSchema.SchemaSlot067, false);
                binding.WithHandler<Node4, Node4, bool>(Instance.IsAncestorOf);
            });
            // Twelve constants follow with values 1 through 12, all on UshortColumn, the same
            // datum SelectNodeType uses for the node-type getter.
            builder = builder.AddNamedValue(StringDecoder2.GetString(1580440725), MessageSchema.UshortColumn, (ushort)1);
            builder = builder.AddNamedValue(StringDecoder2.GetString(1580440742), MessageSchema.UshortColumn, (ushort)2);
            builder = builder.AddNamedValue(StringDecoder2.GetString(1580441421), MessageSchema.UshortColumn, (ushort)3);
            builder = builder.AddNamedValue(StringDecoder2.GetString(1580441437), MessageSchema.UshortColumn, (ushort)4);
            builder = builder.AddNamedValue(StringDecoder2.GetString(1580441444), MessageSchema.UshortColumn, (ushort)5);
            builder = builder.AddNamedValue(StringDecoder2.GetString(1580441352), MessageSchema.UshortColumn, (ushort)6);
            builder = builder.AddNamedValue(StringDecoder2.GetString(1580441370), MessageSchema.UshortColumn, (ushort)7);
            builder = builder.AddNamedValue(StringDecoder2.GetString(1580441396), MessageSchema.UshortColumn, (ushort)8);
            builder = builder.AddNamedValue(StringDecoder2.GetString(1580441537), MessageSchema.UshortColumn, (ushort)9);
            builder = builder.AddNamedValue(StringDecoder2.GetString(1580441581), MessageSchema.UshortColumn, (ushort)10);
            builder = builder.AddNamedValue(StringDecoder2.GetString(1580441588), MessageSchema.UshortColumn, (ushort)11);
            // The final AddNamedValue result is not stored because nothing further is added before
            // the method returns.
            builder.AddNamedValue(StringDecoder2.GetString(1580441499), MessageSchema.UshortColumn, (ushort)12);
        }

        /// <summary>
        /// Registers the node-type property as read-only; the value comes from GetNodeType and is
        /// typed as UshortColumn.
        /// </summary>
        internal void SelectNodeType(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580441511)).WithValueDatum(MessageSchema.UshortColumn).WithGetter<Node4, ushort>(Instance.GetNodeType);
        }

        internal ushort GetNodeType(Node4 node)
        {
            return node.NodeType;
        }

        internal string GetLocalName(Node4 node)
        {
            return node.LocalName;
        }

        internal void SelectNamespaceUri(PropertyDefinition.Builder2 property)
        {
            // The property name id here is the same one used as a rule name by the HasAttribute
            // and LookupPrefix bindings.
            property.WithName(StringDecoder2.GetString(1580448294)).WithValueDatum(MessageSchema.StringColumn).WithGetter<Node4, string>(delegate(Node4 node)
            {
                return node.NamespaceURI;
            });
        }

        internal void SelectPrefix(PropertyDefinition.Builder2 property)
        {
            // WithAccessors pairs GetPrefix and SetPrefix, making prefix one of the three writable
            // properties in this definition.
            property.WithName(StringDecoder2.GetString(1580436971)).WithValueDatum(MessageSchema.StringColumn).WithAccessors<Node4, string>(Instance.GetPrefix, Instance.SetPrefix);
        }

        internal string GetPrefix(Node4 node)
        {
            return node.Prefix;
        }

        internal void SetPrefix(Node4 node, string value)
        {
            // Assigns straight through to the node; the binding does no conversion or checking of
            // the value.
            node.Prefix = value;
        }

        internal void SelectNodeName(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580441524)).WithValueDatum(MessageSchema.StringColumn).WithGetter<Node4, string>(Instance.GetNodeName);
        }

        internal string GetNodeName(Node4 node)
        {
            return node.NodeName;
        }

        internal void SelectOwnerDocument(PropertyDefinition.Builder2 property)
        {
            // SchemaSlot016 is the datum used for the DomDocument result of GetOwnerDocument.
            property.WithName(StringDecoder2.GetString(1580441179)).WithValueDatum(MessageSchema.SchemaSlot016).WithGetter<Node4, DomDocument>(Instance.GetOwnerDocument);
        }

        internal DomDocument GetOwnerDocument(Node4 node)
        {
            return node.OwnerDocument;
        }

        internal void SelectParentNode(PropertyDefinition.Builder2 property)
        {
            // Parent, first child, last child and both siblings all use SchemaSlot067, the datum
            // this definition uses for Node4 values.
            property.WithName(StringDecoder2.GetString(1580437644)).WithValueDatum(MessageSchema.SchemaSlot067).WithGetter<Node4, Node4>(Instance.GetParentNode);
        }

        internal Node4 GetParentNode(Node4 node)
        {
            return node.ParentNode;
        }

        internal Element6 GetParentElement(Node4 node)
        {
            return node.ParentElement;
        }

        /// <summary>
        /// Serves the property registered inline with SchemaSlot070 and returns the node's
        /// ChildNodeCollection.
        /// </summary>
        internal NodeList4 GetHqwiValue(Node4 node)
        {
            return node.ChildNodeCollection;
        }

        internal void SelectFirstChild(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580437663)).WithValueDatum(MessageSchema.SchemaSlot067).WithGetter<Node4, Node4>(Instance.GetFirstChild);
        }

        internal Node4 GetFirstChild(Node4 node)
        {
            return node.FirstChild;
        }

        internal Node4 GetLastChild(Node4 node)
        {
            return node.LastChild;
        }

        internal void SelectPreviousSibling(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580437694)).WithValueDatum(MessageSchema.SchemaSlot067).WithGetter<Node4, Node4>(Instance.GetPreviousSibling);
        }

        internal Node4 GetPreviousSibling(Node4 node)
        {
            return node.PreviousSibling;
        }

        internal void SelectNextSibling(PropertyDefinition.Builder2 property)
        {
            // Unlike its siblings, this getter is an inline lambda, so there is no named Get
            // method for the next sibling.
            property.WithName(StringDecoder2.GetString(1580438340)).WithValueDatum(MessageSchema.SchemaSlot067).WithGetter<Node4, Node4>(delegate(Node4 node)
            {
                return node.NextSibling;
            });
        }

        internal void SelectNodeValue(PropertyDefinition.Builder2 property)
        {
            // The getter is an inline lambda while the setter is the named SetNodeValue; both are
            // needed for WithAccessors to make the property writable.
            property.WithName(StringDecoder2.GetString(1580441090)).WithValueDatum(MessageSchema.StringColumn).WithAccessors<Node4, string>(delegate(Node4 node)
            {
                return node.NodeValue;
            }, Instance.SetNodeValue);
        }

        internal void SetNodeValue(Node4 node, string value)
        {
            node.NodeValue = value;
        }

        internal void SelectTextContent(PropertyDefinition.Builder2 property)
        {
            // Both accessors are named methods, so text content is readable and writable through
            // this binding.
            property.WithName(StringDecoder2.GetString(1580441106)).WithValueDatum(MessageSchema.StringColumn).WithAccessors<Node4, string>(Instance.GetTextContent, Instance.SetTextContent);
        }

        internal string GetTextContent(Node4 node)
        {
            return node.TextContent;
        }

        internal void SetTextContent(Node4 node, string value)
        {
            node.TextContent = value;
        }

        internal bool HasChildNodes(Node4 node)
        {
            return node.HasChildNodes();
        }

        internal void NormalizeNodes(FunctionBinding.Builder2 function)
        {
            // The handler has a single Node4 type argument and returns nothing; the call runs
            // purely for its effect on the node.
            function.WithName(StringDecoder2.GetString(1580441288)).WithHandler<Node4>(delegate(Node4 node)
            {
                node.Normalize();
            });
        }

        internal void SelectCloneNode(FunctionBinding.Builder2 function)
        {
            // This is the argument-free variant: CloneNode is called with no flag.
            function.WithName(StringDecoder2.GetString(1580441304)).WithOption(MessageSchema.SchemaSlot067).WithHandler<Node4, Node4>(Instance.CloneNode);
        }

        internal Node4 CloneNode(Node4 node)
        {
            return node.CloneNode();
        }

        internal void SelectCloneNodeDeep(FunctionBinding.Builder2 function)
        {
            // It shares its name id with SelectCloneNode and adds a BooleanColumn rule whose value
            // is passed as the deep flag to node.CloneNode.
            function.WithName(StringDecoder2.GetString(1580441304)).WithOption(MessageSchema.SchemaSlot067).AddRule(StringDecoder2.GetString(1580434435), MessageSchema.BooleanColumn, false).WithHandler<Node4, bool, Node4>(Instance.CloneNodeDeep);
        }

        internal Node4 CloneNodeDeep(Node4 node, bool deep)
        {
            return node.CloneNode(deep);
        }

        internal void SelectContainsNode(FunctionBinding.Builder2 function)
        {
            // The single rule, a SchemaSlot067 value, is the second node handed to ContainsNode,
            // and the result is a bool.
            function.WithName(StringDecoder2.GetString(1580441320)).WithOption(MessageSchema.BooleanColumn).AddRule(StringDecoder2.GetString(1580441338), MessageSchema.SchemaSlot067, false).WithHandler<Node4, Node4, bool>(Instance.ContainsNode);
        }

        internal bool ContainsNode(Node4 node, Node4 other)
        {
            // The result comes from IsEqualNode, called on the receiving node with the rule's node
            // as its argument.
            return node.IsEqualNode(other);
        }

        internal void SelectCompareDocumentPosition(FunctionBinding.Builder2 function)
        {
            // Reuses the rule id from SelectContainsNode. The handler is an inline lambda
            // returning IsSameNode for the two nodes, typed BooleanColumn.
            function.WithName(StringDecoder2.GetString(1580441226)).WithOption(MessageSchema.BooleanColumn).AddRule(StringDecoder2.GetString(1580441338), MessageSchema.SchemaSlot067, false).WithHandler<Node4, Node4, bool>(delegate(Node4 node, Node4 other)
            {
                return node.IsSameNode(other);
            });
        }

        /// <summary>
        /// Serves the inline binding in BuildNodeQueries that is typed EnumColumn, returning the
        /// DocumentPosition from the node itself.
        /// </summary>
        internal DocumentPosition CompareDocumentPosition(Node4 node, Node4 other)
        {
            return node.CompareDocumentPosition(other);
        }

        internal void SelectLookupPrefix(FunctionBinding.Builder2 function)
        {
            // Takes one StringColumn rule, the namespace URI, and returns a StringColumn result
            // from LookupPrefix.
            function.WithName(StringDecoder2.GetString(1580441275)).WithOption(MessageSchema.StringColumn).AddRule(StringDecoder2.GetString(1580448294), MessageSchema.StringColumn, false).WithHandler<Node4, string, string>(Instance.LookupPrefix);
        }

        internal string LookupPrefix(Node4 node, string namespaceUri)
        {
            return node.LookupPrefix(namespaceUri);
        }

        internal string LookupNamespaceUri(Node4 node, string prefix)
        {
            // Forwards to the node's lookupNamespaceURI, which is spelled in lower camel case on
            // Node4.
            return node.lookupNamespaceURI(prefix);
        }

        internal bool HasAttribute(Node4 node, string namespaceUri)
        {
            // Serves the function bound in BuildNodeQueries with a BooleanColumn result. The
            // string argument is passed to IsDefaultNamespace.
            return node.IsDefaultNamespace(namespaceUri);
        }

        internal void SelectReplaceChild(FunctionBinding.Builder2 function)
        {
            // Two SchemaSlot067 rules in the same order as ReplaceChild's parameters, newContent
            // then oldNode, with rule ids shared with the inline InsertBefore binding.
            function.WithName(StringDecoder2.GetString(1580439809)).WithOption(MessageSchema.SchemaSlot067).AddRule(StringDecoder2.GetString(1580439928), MessageSchema.SchemaSlot067, false).AddRule(StringDecoder2.GetString(1580439821), MessageSchema.SchemaSlot067, false).WithHandler<Node4, Node4, Node4, Node4>(Instance.ReplaceChild);
        }

        internal Node4 ReplaceChild(Node4 node, Node4 newContent, Node4 oldNode)
        {
            return node.ReplaceChild(newContent, oldNode);
        }

        internal void SelectInsertBefore(FunctionBinding.Builder2 function)
        {
            // One SchemaSlot067 rule feeds AppendChildNode's single Node4 argument, and its Node4
            // result is returned under SchemaSlot067.
            function.WithName(StringDecoder2.GetString(1580439826)).WithOption(MessageSchema.SchemaSlot067).AddRule(StringDecoder2.GetString(1580439821), MessageSchema.SchemaSlot067, false).WithHandler<Node4, Node4, Node4>(Instance.AppendChildNode);
        }
    }
}
