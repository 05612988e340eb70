/// <summary>
/// Visitor over script and document nodes, with one Visit overload per node type and thirty-six in
/// all. C# picks the overload from the argument's compile-time type, so a node typed as a base
/// class does not reach its own overload unless it is cast or dispatched through the node itself.
/// </summary>
internal 
    interface IVisitor5 {
        /// <summary>
        /// Adding a node type means adding an overload here, which every implementing class must
        /// then define.
        /// </summary>
        void  Visit(ModelContainer  node) ;
        void  Visit(AttributeSource  node) ;
        void  Visit(TextNode  node) ;
        void  Visit(CommentNode2  node) ;
        void  Visit(DocumentNode  node) ;
        void  Visit(AttributeNode3  node) ;
        void  Visit(DeclarationNode  node) ;
        void  Visit(ScriptNode  node) ;
        void  Visit(ImportNode  node) ;
        void  Visit(ExportNode  node) ;
        void  Visit(SymbolBinding  node) ;
        void  Visit(LabelNode  node) ;
        void  Visit(BlockNode  node) ;
        void  Visit(LoopNode  node) ;
        void  Visit(VisitableWrapper  node) ;
        void  Visit(PayloadWrapper  node) ;
        void  Visit(TryNode  node) ;
        void  Visit(CatchNode  node) ;
        void  Visit(SwitchNode  node) ;
        void  Visit(CaseNode  node) ;
        void  Visit(BreakNode  node) ;
        void  Visit(ExpressionNode2  node) ;
        void  Visit(ValueWrapper3  node) ;
        void  Visit(AssignmentNode  node) ;
        void  Visit(CallNode  node) ;
        void  Visit(NewNode  node) ;
        void  Visit(GraphNode  node) ;
        void  Visit(NamedValue  node) ;
        void  Visit(IndexNode  node) ;
        void  Visit(LiteralNode  node) ;
        void  Visit(UnaryNode  node) ;
        void  Visit(BinaryNode  node) ;
        void  Visit(ConditionNode  node) ;
        void  Visit(LambdaNode  node) ;
        void  Visit(TypeNode  node) ;
        void  Visit(ModelChild  node) ;
    }
