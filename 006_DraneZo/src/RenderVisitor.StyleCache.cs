internal sealed partial class RenderVisitor : TokenVisitorBase, IValueVisitor
{
    /// <summary>
    /// Sets the writer's skip flag, then visits the target under the block-style handler. Only when
    /// an initializer exists does it reset the token info, write a separator punctuator and visit
    /// the initializer under the line-style handler. Each handler delegate is created on first use
    /// and kept in a static Cache field, so later calls reuse the same instance.
    /// </summary>
    object IValueVisitor.Visit(SessionArgs args) { GetWriter().SetSkipFlag(); GetTokenInfo().SetHandler(StringTable2.GetString2(2122290804), RenderVisitor.Cache.CachedBlockStyle ?? (RenderVisitor.Cache.CachedBlockStyle = new ResultProvider(RenderVisitor.Cache.Instance.CreateBlockStyle))); VisitNode((Node3)args.GetTarget()); if (args.GetInitializer() != null) { GetTokenInfo().Reset(); GetWriter().WritePunctuator(StringTable2.GetString2(2122244994), TokenWriter.TokenFlags.Separator, GetTokenInfo()); GetTokenInfo().SetHandler(StringTable2.GetString2(2122290894), RenderVisitor.Cache.CachedLineStyle ?? (RenderVisitor.Cache.CachedLineStyle = new ResultProvider(RenderVisitor.Cache.Instance.CreateLineStyle))); VisitNode((Node3)args.GetInitializer()); } return args; }
    /// <summary>
    /// Writes an opening punctuator and a second punctuator, then visits the expression under the
    /// connection-style handler. It resets the token info before the closing punctuator, the same
    /// reset-then-close order the other methods here use.
    /// </summary>
    object IValueVisitor.NotifyConnection(ConnectionArgs args) { GetWriter().WritePunctuator(StringTable2.GetString2(2122307309), TokenWriter.TokenFlags.Opening, GetTokenInfo()); GetWriter().WritePunctuator(StringTable2.GetString2(2122301610), GetTokenInfo()); GetTokenInfo().SetHandler(StringTable2.GetString2(2122290804), RenderVisitor.Cache.CachedConnectionStyle ?? (RenderVisitor.Cache.CachedConnectionStyle = new ResultProvider(RenderVisitor.Cache.Instance.CreateConnectionStyle))); VisitNode((Node3)args.GetExpression()); GetTokenInfo().Reset(); GetWriter().WritePunctuator(StringTable2.GetString2(2122307285), TokenWriter.TokenFlags.Closing, GetTokenInfo()); return args; }
    /// <summary>
    /// Writes the same three punctuator keys that frame NotifyConnection, with nothing between them
    /// and no handler change, so no child is visited.
    /// </summary>
    object IValueVisitor.NotifyRequest(RequestArgs args) { GetWriter().WritePunctuator(StringTable2.GetString2(2122307309), TokenWriter.TokenFlags.Opening, GetTokenInfo()); GetWriter().WritePunctuator(StringTable2.GetString2(2122301610), GetTokenInfo()); GetWriter().WritePunctuator(StringTable2.GetString2(2122307285), TokenWriter.TokenFlags.Closing, GetTokenInfo()); return args; }
    /// <summary>
    /// Visits the name under the text-style handler, then every child through VisitNodes with the
    /// token-styles factory and an empty separator. The closing part is visited only when
    /// GetClosing returns a node. No punctuators are written and the token info is never reset.
    /// </summary>
    object IValueVisitor.NotifyResponse(ResponseArgs args) { GetTokenInfo().SetHandler(StringTable2.GetString2(2121155599), RenderVisitor.Cache.CachedTextStyle ?? (RenderVisitor.Cache.CachedTextStyle = new ResultProvider(RenderVisitor.Cache.Instance.CreateTextStyle))); VisitNode(args.GetName()); GetTokenInfo().SetHandler<JsxNode>(StringTable2.GetString2(2121155684), RenderVisitor.Cache.CachedTokenStyles ?? (RenderVisitor.Cache.CachedTokenStyles = new NodeFactory<JsxNode>(RenderVisitor.Cache.Instance.CreateTokenStyles))); this.VisitNodes<JsxNode>(args.GetChildren(), string.Empty); if (args.GetClosing() != null) { GetTokenInfo().SetHandler(StringTable2.GetString2(2121155667), RenderVisitor.Cache.CachedTrailingStyle ?? (RenderVisitor.Cache.CachedTrailingStyle = new ResultProvider(RenderVisitor.Cache.Instance.CreateTrailingStyle))); VisitNode(args.GetClosing()); } return args; }
    /// <summary>
    /// Produces no output and just returns its argument.
    /// </summary>
    object IValueVisitor.NotifyMessage(MessageArgs args) { return args; }
    /// <summary>
    /// Surrounds the items with opening and closing punctuators. The items are visited as a list
    /// under the cast-style handler, with false as the trailing-comma argument that NotifyProgress
    /// computes instead.
    /// </summary>
    object IValueVisitor.NotifyPacket(PacketArgs args) { GetWriter().WritePunctuator(StringTable2.GetString2(2122302431), TokenWriter.TokenFlags.Opening, GetTokenInfo()); GetTokenInfo().SetHandler(StringTable2.GetString2(2121158603), RenderVisitor.Cache.CachedCastStyle ?? (RenderVisitor.Cache.CachedCastStyle = new ResultProvider(RenderVisitor.Cache.Instance.CreateCastStyle))); VisitList(args.GetItems(), TokenVisitorBase.CreateListStyle(false)); GetTokenInfo().Reset(); GetWriter().WritePunctuator(StringTable2.GetString2(2122301679), TokenWriter.TokenFlags.Closing, GetTokenInfo()); return args; }
    /// <summary>
    /// Writes the argument's text directly as an identifier token under the member-style handler;
    /// no child node is visited.
    /// </summary>
    object IValueVisitor.NotifyFrame(FrameArgs args) { GetTokenInfo().SetHandler(StringTable2.GetString2(2122290804), RenderVisitor.Cache.CachedMemberStyle ?? (RenderVisitor.Cache.CachedMemberStyle = new ResultProvider(RenderVisitor.Cache.Instance.CreateMemberStyle))); GetWriter().WriteIdentifier(args.GetText(), GetTokenInfo()); return args; }
    /// <summary>
    /// Writes left, separator, right. The left side is visited under the update-style handler, and
    /// the token info is reset before the separator, so the right side is visited under the
    /// index-style handler alone.
    /// </summary>
    object IValueVisitor.NotifyUpdate(UpdateArgs args) { GetTokenInfo().SetHandler(StringTable2.GetString2(2122285449), RenderVisitor.Cache.CachedUpdateStyle ?? (RenderVisitor.Cache.CachedUpdateStyle = new ResultProvider(RenderVisitor.Cache.Instance.CreateUpdateStyle))); VisitNode((Node3)args.GetLeft()); GetTokenInfo().Reset(); GetWriter().WritePunctuator(StringTable2.GetString2(2122308553), TokenWriter.TokenFlags.Separator, GetTokenInfo()); GetTokenInfo().SetHandler(StringTable2.GetString2(2121790339), RenderVisitor.Cache.CachedIndexStyle ?? (RenderVisitor.Cache.CachedIndexStyle = new ResultProvider(RenderVisitor.Cache.Instance.CreateIndexStyle))); VisitNode((Node3)args.GetRight()); return args; }
    /// <summary>
    /// Same left, separator, right shape as NotifyUpdate: the object under binary style and the
    /// property under unary style, split by a different punctuator.
    /// </summary>
    object IValueVisitor.NotifyPayment(PaymentArgs args) { GetTokenInfo().SetHandler(StringTable2.GetString2(2121155656), RenderVisitor.Cache.CachedBinaryStyle ?? (RenderVisitor.Cache.CachedBinaryStyle = new ResultProvider(RenderVisitor.Cache.Instance.CreateBinaryStyle))); VisitNode((Node3)args.GetObject()); GetTokenInfo().Reset(); GetWriter().WritePunctuator(StringTable2.GetString2(2122307321), TokenWriter.TokenFlags.Separator, GetTokenInfo()); GetTokenInfo().SetHandler(StringTable2.GetString2(2122290804), RenderVisitor.Cache.CachedUnaryStyle ?? (RenderVisitor.Cache.CachedUnaryStyle = new ResultProvider(RenderVisitor.Cache.Instance.CreateUnaryStyle))); VisitNode((Node3)args.GetProperty()); return args; }
    /// <summary>
    /// Writes an opening punctuator, the name, then each attribute via VisitNodes. A self-closing
    /// node gets an extra NoSpace punctuator under the newline-style handler before the shared
    /// reset and closing punctuator.
    /// </summary>
    object IValueVisitor.NotifyStatus(StatusArgs args) { GetWriter().WritePunctuator(StringTable2.GetString2(2122307309), TokenWriter.TokenFlags.Opening, GetTokenInfo()); GetTokenInfo().SetHandler(StringTable2.GetString2(2122290804), RenderVisitor.Cache.CachedLabelStyle ?? (RenderVisitor.Cache.CachedLabelStyle = new ResultProvider(RenderVisitor.Cache.Instance.CreateLabelStyle))); VisitNode((Node3)args.GetName()); GetTokenInfo().SetHandler<JsxNode>(StringTable2.GetString2(2121423519), RenderVisitor.Cache.CachedCommentStyles ?? (RenderVisitor.Cache.CachedCommentStyles = new NodeFactory<JsxNode>(RenderVisitor.Cache.Instance.CreateCommentStyles))); this.VisitNodes<JsxNode>(args.GetAttributes(), string.Empty); if (args.IsSelfClosing()) { GetTokenInfo().SetHandler(StringTable2.GetString2(2121155768), RenderVisitor.Cache.CachedNewlineStyle ?? (RenderVisitor.Cache.CachedNewlineStyle = new ResultProvider(RenderVisitor.Cache.Instance.CreateNewlineStyle))); GetWriter().WritePunctuator(StringTable2.GetString2(2122301610), TokenWriter.TokenFlags.NoSpace, GetTokenInfo()); } GetTokenInfo().Reset(); GetWriter().WritePunctuator(StringTable2.GetString2(2122307285), TokenWriter.TokenFlags.Closing, GetTokenInfo()); return args; }
    /// <summary>
    /// Writes the opening and closing punctuators. Only when HasSlash is true, one more punctuator
    /// goes between them under the scope-style handler, with the token info reset right after it.
    /// </summary>
    object IValueVisitor.NotifyError(ErrorArgs args) { GetWriter().WritePunctuator(StringTable2.GetString2(2122307309), TokenWriter.TokenFlags.Opening, GetTokenInfo()); if (args.HasSlash()) { GetTokenInfo().SetHandler(StringTable2.GetString2(2121155768), RenderVisitor.Cache.CachedScopeStyle ?? (RenderVisitor.Cache.CachedScopeStyle = new ResultProvider(RenderVisitor.Cache.Instance.CreateScopeStyle))); GetWriter().WritePunctuator(StringTable2.GetString2(2122301610), GetTokenInfo()); GetTokenInfo().Reset(); } GetWriter().WritePunctuator(StringTable2.GetString2(2122307285), TokenWriter.TokenFlags.Closing, GetTokenInfo()); return args; }
    /// <summary>
    /// Writes two opening punctuators, the first flagged NoSpace, then the elements as a list. The
    /// list's trailing-comma setting comes from HasTrailingComma, computed before the type-style
    /// handler is installed. A single closing punctuator follows the reset.
    /// </summary>
    object IValueVisitor.NotifyProgress(ProgressArgs args) { GetWriter().WritePunctuator(StringTable2.GetString2(2122302431), TokenWriter.TokenFlags.Opening | TokenWriter.TokenFlags.NoSpace, GetTokenInfo()); bool trailing = HasTrailingComma(args, args.GetElements()); GetTokenInfo().SetHandler(StringTable2.GetString2(2121158627), RenderVisitor.Cache.CachedTypeStyle ?? (RenderVisitor.Cache.CachedTypeStyle = new ResultProvider(RenderVisitor.Cache.Instance.CreateTypeStyle))); GetWriter().WritePunctuator(StringTable2.GetString2(2121630770), TokenWriter.TokenFlags.Opening, GetTokenInfo()); VisitList(args.GetElements(), TokenVisitorBase.CreateListStyle(trailing)); GetTokenInfo().Reset(); GetWriter().WritePunctuator(StringTable2.GetString2(2122301679), TokenWriter.TokenFlags.Closing, GetTokenInfo()); return args; }
    /// <summary>
    /// Writes the text as one JsxText literal token, with no handler change.
    /// </summary>
    object IValueVisitor.NotifyClose(CloseArgs args) { GetWriter().WriteLiteral(args.GetText(), TokenType2.JsxText, GetTokenInfo()); return args; }
    /// <summary>
    /// Gives JSX elements of the extension kind the top score, int.MaxValue, and spread attributes
    /// 200, both with precedence 0. Every other node, including other JSX kinds, gets the base
    /// class score.
    /// </summary>
    protected override int GetMatchScore(Node2 node, out int precedence) { JsxNode jsx = node as JsxNode; if (node.GetNodeKind() == NodeKind3.Extension && jsx != null) { switch (jsx.GetJsxKind()) { case JsxNodeKind.Element: precedence = 0; return int.MaxValue; case JsxNodeKind.SpreadAttribute: precedence = 0; return 200; } } return base.GetMatchScore(node, out precedence); }
    [System.Serializable]
    private sealed partial class Cache
    {
        /// <summary>
        /// Each field holds the delegate for one style and stays null until the matching visitor
        /// method first needs it. The delegates are bound to the single Instance, so all visitors
        /// share them.
        /// </summary>
        public static ResultProvider CachedBlockStyle;
        public static ResultProvider CachedLineStyle;
        public static ResultProvider CachedConnectionStyle;
        public static ResultProvider CachedTextStyle;
        public static NodeFactory<JsxNode> CachedTokenStyles;
        public static ResultProvider CachedTrailingStyle;
        public static ResultProvider CachedCastStyle;
        public static ResultProvider CachedMemberStyle;
        public static ResultProvider CachedUpdateStyle;
        public static ResultProvider CachedIndexStyle;
        public static ResultProvider CachedBinaryStyle;
        public static ResultProvider CachedUnaryStyle;
        public static ResultProvider CachedLabelStyle;
        public static NodeFactory<JsxNode> CachedCommentStyles;
        public static ResultProvider CachedNewlineStyle;
        public static ResultProvider CachedScopeStyle;
        public static ResultProvider CachedTypeStyle;
        /// <summary>
        /// Created once during type initialization; every cached delegate targets this object's
        /// Create methods.
        /// </summary>
        public static readonly RenderVisitor.Cache Instance = new RenderVisitor.Cache();
    }
}
