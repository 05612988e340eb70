internal sealed partial class EmitVisitor : Session2, IVisitor {
    /// <summary>
    /// The first key is always emitted. The second key is emitted only when it is non-null, and
    /// only then are dlkq and a TokenKind 2 separator written before it, so a single-key pair
    /// produces no separator.
    /// </summary>
    object IVisitor.Visit(StylePair pair) {
        etct().dljc();
        etcv().dlkr(StringDecoder2.GetString(1579566753), new hcz(EmitVisitor.iwv.ctnm));
        eted((ElementBase)pair.FirstKey());
        if (pair.SecondKey() != null) {
            etcv().dlkq();
            etct().dljk(StringDecoder2.GetString(1580636868), (ContentWriter4.TokenKind)2, etcv());
            etcv().dlkr(StringDecoder2.GetString(1579565385), new hcz(EmitVisitor.iwv.ctnn));
            eted((ElementBase)pair.SecondKey());
        }
        return pair;
    }
    /// <summary>
    /// Writes an opening token of kind 1 and a second token, then the wrapped element under its own
    /// label. It then calls dlkq and writes a kind 4 closing token, so the wrapped content always
    /// sits between the kind 1 and kind 4 tokens.
    /// </summary>
    object IVisitor.Visit(WrappedNode3 node) {
        etct().dljk(StringDecoder2.GetString(1580706448), (ContentWriter4.TokenKind)1, etcv());
        etct().dljk(StringDecoder2.GetString(1580711127), etcv());
        etcv().dlkr(StringDecoder2.GetString(1579565392), new hcz(EmitVisitor.iwv.ctno));
        eted((ElementBase)node.GetWrapped());
        etcv().dlkq();
        etct().dljk(StringDecoder2.GetString(1580706472), (ContentWriter4.TokenKind)4, etcv());
        return node;
    }
    /// <summary>
    /// Uses the same three string keys and token kinds as the WrappedNode3 visit, but with no label
    /// and no inner content between them.
    /// </summary>
    object IVisitor.Visit(VisitorAcceptor acceptor) {
        etct().dljk(StringDecoder2.GetString(1580706448), (ContentWriter4.TokenKind)1, etcv());
        etct().dljk(StringDecoder2.GetString(1580711127), etcv());
        etct().dljk(StringDecoder2.GetString(1580706472), (ContentWriter4.TokenKind)4, etcv());
        return acceptor;
    }
    /// <summary>
    /// The start element is emitted first, then the children through etee with an empty separator
    /// string. The children label uses the generic dlkr with an ElementSelector instead of an hcz.
    /// The end element and its label are added only when GetEnd is non-null.
    /// </summary>
    object IVisitor.Visit(ElementNode3 element) {
        etcv().dlkr(StringDecoder2.GetString(1579565431), new hcz(EmitVisitor.iwv.ctnp));
        eted(element.GetStart());
        etcv().dlkr<ProcessorBase>(StringDecoder2.GetString(1579565335), new ElementSelector<ProcessorBase>(EmitVisitor.iwv.ctmz));
        this.etee<ProcessorBase>(element.GetChildren(), string.Empty);
        if (element.GetEnd() != null) {
            etcv().dlkr(StringDecoder2.GetString(1579565369), new hcz(EmitVisitor.iwv.ctnl));
            eted(element.GetEnd());
        }
        return element;
    }
    /// <summary>
    /// CastNode writes nothing and is returned unchanged.
    /// </summary>
    object IVisitor.Visit(CastNode node) {
        return node;
    }
    /// <summary>
    /// The expression goes through etdq with Session2.etdm(false) rather than eted. The
    /// SpreadWrapper2 visit instead passes a flag computed by eteb.
    /// </summary>
    object IVisitor.Visit(ExpressionHolder holder) {
        etct().dljk(StringDecoder2.GetString(1580711842), (ContentWriter4.TokenKind)1, etcv());
        etcv().dlkr(StringDecoder2.GetString(1579565529), new hcz(EmitVisitor.iwv.ctnk));
        etdq(holder.GetExpression(), Session2.etdm(false));
        etcv().dlkq();
        etct().dljk(StringDecoder2.GetString(1580711058), (ContentWriter4.TokenKind)4, etcv());
        return holder;
    }
    /// <summary>
    /// The identifier's own name is written through dlje, not looked up by a string key.
    /// </summary>
    object IVisitor.Visit(IdentifierNode identifier) {
        etcv().dlkr(StringDecoder2.GetString(1579565553), new hcz(EmitVisitor.iwv.ctnj));
        etct().dlje(identifier.GetName(), etcv());
        return identifier;
    }
    /// <summary>
    /// Same shape as the NodePair4 visit: left side (alag), dlkq, a kind 2 separator, then right
    /// side (alai), each under its own label.
    /// </summary>
    object IVisitor.Visit(AssignmentNode assignment) {
        etcv().dlkr(StringDecoder2.GetString(1579565464), new hcz(EmitVisitor.iwv.ctni));
        eted((ElementBase)assignment.alag());
        etcv().dlkq();
        etct().dljk(StringDecoder2.GetString(1580704052), (ContentWriter4.TokenKind)2, etcv());
        etcv().dlkr(StringDecoder2.GetString(1579565499), new hcz(EmitVisitor.iwv.ctnh));
        eted((ElementBase)assignment.alai());
        return assignment;
    }
    object IVisitor.Visit(NodePair4 pair) {
        etcv().dlkr(StringDecoder2.GetString(1579565140), new hcz(EmitVisitor.iwv.ctng));
        eted((ElementBase)pair.Start());
        etcv().dlkq();
        etct().dljk(StringDecoder2.GetString(1580706436), (ContentWriter4.TokenKind)2, etcv());
        etcv().dlkr(StringDecoder2.GetString(1579565174), new hcz(EmitVisitor.iwv.ctnf));
        eted((ElementBase)pair.End());
        return pair;
    }
    /// <summary>
    /// Operand first, then the filter children through etee with an empty separator. The closing
    /// dlkq and kind 4 token are written whether or not the filter is inverted.
    /// </summary>
    object IVisitor.Visit(FilterExpression filter) {
        etct().dljk(StringDecoder2.GetString(1580706448), (ContentWriter4.TokenKind)1, etcv());
        etcv().dlkr(StringDecoder2.GetString(1579565077), new hcz(EmitVisitor.iwv.ctne));
        eted((ElementBase)filter.GetOperand());
        etcv().dlkr<ProcessorBase>(StringDecoder2.GetString(1579565112), new ElementSelector<ProcessorBase>(EmitVisitor.iwv.ctna));
        this.etee<ProcessorBase>(filter.GetFilter(), string.Empty);
        if (filter.IsInverted()) {
            etcv().dlkr(StringDecoder2.GetString(1579565269), new hcz(EmitVisitor.iwv.ctnd));
            // Only an inverted filter gets this extra token, marked with kind 16384. It reuses the
            // string key of the middle token in the WrappedNode3 visit.
            etct().dljk(StringDecoder2.GetString(1580711127), (ContentWriter4.TokenKind)16384, etcv());
        }
        etcv().dlkq();
        etct().dljk(StringDecoder2.GetString(1580706472), (ContentWriter4.TokenKind)4, etcv());
        return filter;
    }
    /// <summary>
    /// The kind 1 and kind 4 tokens are always written. For a non-opening fragment nothing sits
    /// between them.
    /// </summary>
    object IVisitor.Visit(OpeningFragmentNode fragment) {
        etct().dljk(StringDecoder2.GetString(1580706448), (ContentWriter4.TokenKind)1, etcv());
        if (fragment.IsOpening()) {
            etcv().dlkr(StringDecoder2.GetString(1579565297), new hcz(EmitVisitor.iwv.ctnc));
            etct().dljk(StringDecoder2.GetString(1580711127), etcv());
            etcv().dlkq();
        }
        etct().dljk(StringDecoder2.GetString(1580706472), (ContentWriter4.TokenKind)4, etcv());
        return fragment;
    }
    object IVisitor.Visit(SpreadWrapper2 spread) {
        // This opening token uses kind 16385 instead of the plain kind 1 used by the other opening
        // tokens.
        etct().dljk(StringDecoder2.GetString(1580711842), (ContentWriter4.TokenKind)16385, etcv());
        // The flag is computed from the spread and its target. It selects the argument given to
        // Session2.etdm when the target is emitted below.
        bool flag = eteb(spread, spread.GetTarget());
        etcv().dlkr(StringDecoder2.GetString(1579565228), new hcz(EmitVisitor.iwv.ctnb));
        etct().dljk(StringDecoder2.GetString(1581071795), (ContentWriter4.TokenKind)1, etcv());
        etdq(spread.GetTarget(), Session2.etdm(flag));
        etcv().dlkq();
        etct().dljk(StringDecoder2.GetString(1580711058), (ContentWriter4.TokenKind)4, etcv());
        return spread;
    }
    /// <summary>
    /// Text content is written as-is through dlji with TokenKind4 value 255, with no label.
    /// </summary>
    object IVisitor.Visit(TextNode8 text) {
        etct().dlji(text.GetContent(), (TokenKind4)255, etcv());
        return text;
    }
    /// <summary>
    /// Only extension hosts that are ProcessorBase get special handling. The Element config returns
    /// int.MaxValue and SpreadAttribute returns 200, both with order 0. Any other config, or any
    /// other host, falls through to the base implementation.
    /// </summary>
    protected override int GetSortOrder(ListBackedPropertyHost host, out int order) {
        if (host.__n686925330d459d290ed31a95() == NodeKind5.Extension && host is ProcessorBase processor) {
            JsxNodeKind kind = processor.GetConfig();
            if (kind == JsxNodeKind.Element) {
                order = 0;
                return int.MaxValue;
            }
            if (kind == JsxNodeKind.SpreadAttribute) {
                order = 0;
                return 200;
            }
        }
        return base.GetSortOrder(host, out order);
    }
}
