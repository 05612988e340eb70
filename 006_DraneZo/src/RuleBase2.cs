/// <summary>
/// Base rule with default classifications for scopes and nodes.
/// </summary>
internal abstract class RuleBase2
{
    /// <summary>
    /// Checks the given text node.
    /// </summary>
    /// <param name="element">Node.</param>
    /// <param name="context">Scope context.</param>
    /// <returns><see langword="false"/> by default.</returns>
    public virtual bool __nc8fb41e595cffe61f801d7f9(TextNode5 element, ScopeContext2 context)
    {
        // Every node overload returns false, so a subclass only overrides the node kinds it
        // handles.
        return false;
    }

    /// <summary>
    /// Checks the given entity reference.
    /// </summary>
    /// <param name="element">Node.</param>
    /// <param name="context">Scope context.</param>
    /// <returns><see langword="false"/> by default.</returns>
    public virtual bool __nc8fb41e595cffe61f801d7f9(EntityReference2 element, ScopeContext2 context)
    {
        return false;
    }

    /// <summary>
    /// Checks the given entity reference node.
    /// </summary>
    /// <param name="element">Node.</param>
    /// <param name="context">Scope context.</param>
    /// <returns><see langword="false"/> by default.</returns>
    public virtual bool __nc8fb41e595cffe61f801d7f9(EntityReferenceNode element, ScopeContext2 context)
    {
        return false;
    }

    /// <summary>
    /// Checks the given document type.
    /// </summary>
    /// <param name="element">Node.</param>
    /// <param name="context">Scope context.</param>
    /// <returns><see langword="false"/> by default.</returns>
    public virtual bool __nc8fb41e595cffe61f801d7f9(XmlDocumentType2 element, ScopeContext2 context)
    {
        return false;
    }

    /// <summary>
    /// Checks the given processing instruction.
    /// </summary>
    /// <param name="element">Node.</param>
    /// <param name="context">Scope context.</param>
    /// <returns><see langword="false"/> by default.</returns>
    public virtual bool __nc8fb41e595cffe61f801d7f9(ProcessingInstructionNode element, ScopeContext2 context)
    {
        return false;
    }

    /// <summary>
    /// Checks the given comment.
    /// </summary>
    /// <param name="element">Node.</param>
    /// <param name="context">Scope context.</param>
    /// <returns><see langword="false"/> by default.</returns>
    public virtual bool __nc8fb41e595cffe61f801d7f9(CommentNode2 element, ScopeContext2 context)
    {
        return false;
    }

    /// <summary>
    /// Checks the given document type node.
    /// </summary>
    /// <param name="element">Node.</param>
    /// <param name="context">Scope context.</param>
    /// <returns><see langword="false"/> by default.</returns>
    public virtual bool __nc8fb41e595cffe61f801d7f9(DocumentTypeNode element, ScopeContext2 context)
    {
        return false;
    }

    /// <summary>
    /// Checks the given CDATA section.
    /// </summary>
    /// <param name="element">Node.</param>
    /// <param name="context">Scope context.</param>
    /// <returns><see langword="false"/> by default.</returns>
    public virtual bool __nc8fb41e595cffe61f801d7f9(CDataSectionNode element, ScopeContext2 context)
    {
        return false;
    }

    /// <summary>
    /// Checks the given element.
    /// </summary>
    /// <param name="element">Element.</param>
    /// <param name="context">Scope context.</param>
    /// <returns><see langword="false"/> by default.</returns>
    public virtual bool __n5e86a54b6ddd527ddee0fec7(Element6 element, ScopeContext2 context)
    {
        // Element entry and CanRestore default to false with no effect on the scope; a subclass
        // that pushes in one must pop in the other.
        return false;
    }

    /// <summary>
    /// Checks whether the given element can be restored.
    /// </summary>
    /// <param name="element">Element.</param>
    /// <param name="context">Scope context.</param>
    /// <returns><see langword="false"/> by default.</returns>
    public virtual bool CanRestore(Element6 element, ScopeContext2 context)
    {
        return false;
    }

    /// <summary>
    /// Classifies the given scope.
    /// </summary>
    /// <param name="element">Current scope.</param>
    /// <returns>Classification result.</returns>
    public virtual CheckResult ClassifyTarget(ScopeContext2 element)
    {
        // None means no decision, which differs from Accept; subclasses return Accept or Reject to
        // take part.
        return CheckResult.None;
    }

    /// <summary>
    /// Classifies a pair of scopes.
    /// </summary>
    /// <param name="element">Current scope.</param>
    /// <param name="previous">Previous scope.</param>
    /// <returns>Classification result.</returns>
    public virtual CheckResult ClassifyPair(ScopeContext2 element, ScopeContext2 previous)
    {
        return CheckResult.None;
    }

    /// <summary>
    /// Classifies a pair of scopes by the left flag.
    /// </summary>
    /// <param name="element">Current scope.</param>
    /// <param name="previous">Previous scope.</param>
    /// <returns>Classification result.</returns>
    public virtual CheckResult ClassifyLeftFlag(ScopeContext2 element, ScopeContext2 previous)
    {
        return CheckResult.None;
    }

    /// <summary>
    /// Classifies a pair of wrapped scopes.
    /// </summary>
    /// <param name="element">Current scope.</param>
    /// <param name="previous">Previous scope.</param>
    /// <returns>Classification result.</returns>
    public virtual CheckResult ClassifyWrapped(ScopeContext2 element, ScopeContext2 previous)
    {
        return CheckResult.None;
    }

    /// <summary>
    /// Classifies a pair of boxed scopes.
    /// </summary>
    /// <param name="element">Current scope.</param>
    /// <param name="previous">Previous scope.</param>
    /// <returns>Classification result.</returns>
    public virtual CheckResult ClassifyBoxed(ScopeContext2 element, ScopeContext2 previous)
    {
        return CheckResult.None;
    }

    /// <summary>
    /// Classifies a pair of scopes.
    /// </summary>
    /// <param name="element">Current scope.</param>
    /// <param name="previous">Previous scope.</param>
    /// <returns>Classification result.</returns>
    public virtual CheckResult __nafe6bf81469b5a5c393999cf(ScopeContext2 element, ScopeContext2 previous)
    {
        return CheckResult.None;
    }

    /// <summary>
    /// Checks whether this rule is a leaf.
    /// </summary>
    /// <returns>
    /// <see langword="false"/> by default.
    /// </returns>
    public virtual bool IsLeaf()
    {
        // Defaults describe a non-leaf, traversable, non-empty rule with no flags in default mode.
        return false;
    }

    /// <summary>
    /// Returns the flags of this rule.
    /// </summary>
    /// <returns>The flags.</returns>
    public virtual NodeFlags GetFlags()
    {
        return NodeFlags.None;
    }

    /// <summary>
    /// Checks whether this rule is empty.
    /// </summary>
    /// <returns>
    /// <see langword="false"/> by default.
    /// </returns>
    public virtual bool IsEmpty()
    {
        return false;
    }

    /// <summary>
    /// Returns the mode of this rule.
    /// </summary>
    /// <returns>The mode.</returns>
    public virtual ValueKind5 Mode()
    {
        return ValueKind5.Default;
    }

    /// <summary>
    /// Checks whether this rule can be traversed.
    /// </summary>
    /// <returns>
    /// <see langword="true"/> by default.
    /// </returns>
    public virtual bool IsTraversable()
    {
        return true;
    }
}
