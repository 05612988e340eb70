/// <summary>
/// Walks a source file's type declarations and their member declarations as a visitor, defining
/// each declaration in a scope frame and passing grouped selector candidates to a MemberBinder.
/// Paint(SourceFile) must run first, because it creates the sink and scope that the other overloads
/// use.
/// </summary>
internal sealed class ScopeBuilder : IPaintable
{
    private readonly SemanticModel _model;
    private readonly ISelectorSource _selectorSource;
    private Scope2 _scope;
    private Scope2.ScopeFrame _frame;
    private OutputSink2 _sink;

    public ScopeBuilder(SemanticModel model, ISelectorSource selectorSource)
    {
        _model = model;
        _selectorSource = selectorSource;
    }

    public OutputSink2 GetSink()
    {
        return _sink;
    }

    private void SetSink(OutputSink2 sink)
    {
        _sink = sink;
    }

    public void Paint(SourceFile file)
    {
        // Each file paint replaces the sink, so GetSink returns the latest file's sink.
        SetSink(new ListSink());
        _scope = _model.CreateScope(file);
        GetSink().Begin(_scope);
        foreach (TypeDeclaration item in file.GetTypes())
        {
            item.Accept(this);
        }
    }

    public void Paint(TypeDeclaration type)
    {
        // Declarations of this type define their entries into this newest frame.
        _frame = _scope.PushFrame();
        foreach (Declaration item in type.GetDeclarations())
        {
            item.Accept(this);
        }
    }

    public void Paint(Declaration declaration)
    {
        Scope2.ScopeEntry entry = _frame.Define(declaration.GetName(), declaration.GetKind());
        foreach (Candidate child in _selectorSource.GetCandidates(declaration))
        {
            // Other candidates are skipped.
            if (child is not CandidateGroup { } group)
            {
                continue;
            }
            // Each group gets a fresh binder tied to the same scope entry.
            MemberBinder binder = new MemberBinder(_model, entry);
            foreach (GroupMember item in group.GetMembers())
            {
                binder.Paint(item);
            }
        }
    }
}
