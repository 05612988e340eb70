/// <summary>
/// A LayoutRun visitor that records the members of each syntax node. The two Describe overrides
/// prefix a kind name with a fixed string for ProcessorBase and ExtensionPackage nodes, and defer
/// to the base for all others. Each Visit calls ehof with the node inside a using block, passes
/// labelled members to ehoh, disposes the returned object when the block ends, and returns the same
/// node it was given.
/// </summary>
internal sealed class ExpressionWriter : LayoutRun, IVisitor
{
    protected override string DescribeExpression(ElementBase node)
    {
        if (node is ProcessorBase)
        {
            ProcessorBase processor = (ProcessorBase)node;
            string prefix = StringDecoder2.GetString(1579565902);
            JsxNodeKind kind = processor.GetConfig();
            // Enum ToString yields the member name, or the number itself for an undefined value.
            return prefix + kind.ToString();
        }

        return base.DescribeExpression(node);
    }

    protected override string DescribeOperand(NamedValue6 node)
    {
        if (node is ExtensionPackage)
        {
            ExtensionPackage extensionPackage = (ExtensionPackage)node;
            string prefix = StringDecoder2.GetString(1579565902);
            TokenKind kind = extensionPackage.GetPackage();
            return prefix + kind.ToString();
        }

        // Operands that are not ExtensionPackage get the base description.
        return base.DescribeOperand(node);
    }

    object IVisitor.Visit(StylePair node)
    {
        using (LayoutRun.peq ___ = ehof(node))
        {
            this.ehoh(StringDecoder2.GetString(1580696750), (ElementBase)node.FirstKey());
            this.ehoh(StringDecoder2.GetString(1580704460), (ElementBase)node.SecondKey());
        }

        return node;
    }

    object IVisitor.Visit(WrappedNode3 node)
    {
        using (LayoutRun.peq ___ = ehof(node))
        {
            this.ehoh(StringDecoder2.GetString(1580696750), (ElementBase)node.GetWrapped());
        }

        return node;
    }

    object IVisitor.Visit(VisitorAcceptor node)
    {
        using (LayoutRun.peq ___ = ehof(node))
        {
        }

        return node;
    }

    object IVisitor.Visit(ElementNode3 node)
    {
        using (LayoutRun.peq ___ = ehof(node))
        {
            this.ehoh(StringDecoder2.GetString(1579565888), node.GetStart());
            // Children go through the generic ehoh overload typed to ProcessorBase, between the
            // start and end members.
            this.ehoh<ProcessorBase>(StringDecoder2.GetString(1580448734), node.GetChildren());
            this.ehoh(StringDecoder2.GetString(1579565935), node.GetEnd());
        }

        return node;
    }

    object IVisitor.Visit(CastNode node)
    {
        using (LayoutRun.peq ___ = ehof(node))
        {
        }

        return node;
    }

    object IVisitor.Visit(ExpressionHolder node)
    {
        using (LayoutRun.peq ___ = ehof(node))
        {
            this.ehoh(StringDecoder2.GetString(1580434602), (ElementBase)node.GetExpression());
        }

        return node;
    }

    object IVisitor.Visit(IdentifierNode node)
    {
        using (LayoutRun.peq ___ = ehof(node))
        {
            this.ehoh(StringDecoder2.GetString(1580696750), node.GetName());
        }

        return node;
    }

    object IVisitor.Visit(AssignmentNode node)
    {
        using (LayoutRun.peq ___ = ehof(node))
        {
            this.ehoh(StringDecoder2.GetString(1580443982), (ElementBase)node.alag());
            this.ehoh(StringDecoder2.GetString(1580670500), (ElementBase)node.alai());
        }

        return node;
    }

    object IVisitor.Visit(NodePair4 node)
    {
        using (LayoutRun.peq ___ = ehof(node))
        {
            this.ehoh(StringDecoder2.GetString(1580384189), (ElementBase)node.Start());
            this.ehoh(StringDecoder2.GetString(1580696750), (ElementBase)node.End());
        }

        return node;
    }

    object IVisitor.Visit(FilterExpression node)
    {
        using (LayoutRun.peq ___ = ehof(node))
        {
            this.ehoh(StringDecoder2.GetString(1580696750), (ElementBase)node.GetOperand());
            // The inversion flag is passed as a plain boolean, not cast to ElementBase like the
            // operand.
            this.ehoh(StringDecoder2.GetString(1579565946), node.IsInverted());
            // The filter member is recorded through the ProcessorBase overload, as the element
            // children are above.
            this.ehoh<ProcessorBase>(StringDecoder2.GetString(1580689171), node.GetFilter());
        }

        return node;
    }

    object IVisitor.Visit(OpeningFragmentNode node)
    {
        using (LayoutRun.peq ___ = ehof(node))
        {
            this.ehoh(StringDecoder2.GetString(1579565946), node.IsOpening());
        }

        return node;
    }

    object IVisitor.Visit(SpreadWrapper2 node)
    {
        using (LayoutRun.peq ___ = ehof(node))
        {
            this.ehoh(StringDecoder2.GetString(1579610357), (ElementBase)node.GetTarget());
        }

        return node;
    }

    object IVisitor.Visit(TextNode8 node)
    {
        using (LayoutRun.peq ___ = ehof(node))
        {
            this.ehoh(StringDecoder2.GetString(1580704460), node.GetLabel());
            this.ehoh(StringDecoder2.GetString(1581204595), node.GetContent());
        }

        return node;
    }
}
