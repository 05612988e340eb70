using System;
using System.IO;

/// <summary>
/// Provided for internal purposes only.
/// </summary>
internal sealed class ProcessingScope : IDisposable
{
    /// <summary> 
    /// Reference to the root scope.
    /// The root scope refers to itself.
    /// </summary>
    private ProcessingScope root;

    private ResourceResolver3 resolver;

    private BaseVisitor visitor;

    private IDisposable toDispose;

    private bool isOwned;

    /// <summary>
    /// Gets the resolver of the root scope.
    /// </summary>
    internal ResourceResolver3 GetEngine()
    {
        return this.root.resolver;
    }

    /// <summary>
    /// Gets the visitor of the root scope.
    /// </summary>
    internal BaseVisitor GetContext()
    {
        return this.root.visitor;
    }

    internal bool GetIsOwned()
    {
        return this.isOwned;
    }

    /// <summary>
    /// Creates child instance of this class.
    /// </summary>
    public ProcessingScope Clone()
    {
        return new ProcessingScope(this);
    }

    internal void SetIsOwned(bool value)
    {
        this.isOwned = value;
    }

    #region Constructors and Destructors

    /// <summary>
    /// Create root instance of the scope class.
    /// </summary>
    private ProcessingScope(TextWriter content, WriterSettings settings, Url baseUrl)
    {
        // A root scope refers to itself, so GetEngine and GetContext work the same on root and
        // child scopes.
        this.root = this;
        this.SetIsOwned(settings.GetIsStandalone());

        this.visitor = (BaseVisitor)settings.GetFactory().CreateVisitor(settings, content);
        // A resolver supplied in the settings is used as is and never disposed here. Only a
        // resolver created here has its begun scope kept for Dispose.
        if (settings.GetResolver() == null)
        {
            if (settings.GetCanCreateResolver())
            {
                this.resolver = new ResourceResolver3(settings.GetConfiguration());
                // The document URL takes priority and baseUrl is only a fallback.
                toDispose = this.resolver.BeginScope(settings.GetDocumentUrl() ?? baseUrl);
                this.resolver.GetSession().Configure(settings.GetSessionOptions());
                return;
            }
        }

        // Also reached when no resolver is given and none may be created, which leaves the
        // resolver null.
        this.resolver = settings.GetResolver();
    }

    /// <summary>
    /// Create a dependant instance that shares the root of the provided one.
    /// </summary> 
    private ProcessingScope(ProcessingScope parent)
    {
        // A child shares only the root. Its own resolver, visitor and disposable stay null, so
        // disposing a child releases nothing of the root's.
        this.root = parent.root;
    }

    #endregion
    public void Dispose()
    {
        // Once the references are cleared, GetEngine and GetContext on this instance throw
        // NullReferenceException.
        root = null;
        resolver = null;
        visitor = null;
        // toDispose is cleared after disposal, so a second Dispose does nothing.
        if (toDispose != null)
        {
            toDispose.Dispose();
            toDispose = null;
        }
    }

    private static Url ResolveBaseUrl(StyleSheet sheet)
    {
        // An explicit href wins over the owner document's address.
        if (sheet.GetHref() != null)
        {
            return new Url(sheet.GetHref());
        }
        else if (sheet.OwnerNode != null)
        {
            return DomDocument.DocumentAccessors.GetResolver(Node4.NodeAccess.GetOwnerDocument(sheet.OwnerNode));
        }

        else
        {
            return null;
        }

    }

    private static Url ResolveBaseUrl(ICssRuleList rules)
    {
        if (rules.Length != 0)
        {
            // Only the first rule is used, on the assumption that all rules in the list share a
            // stylesheet.
            return ResolveBaseUrl(rules[0]);
        }
        else
            return null;
    }

    private static Url ResolveBaseUrl(ICssRule rule)
    {
        if (rule.ParentStyleSheet != null)
            return ResolveBaseUrl(rule.ParentStyleSheet);

        return null;
    }

    private static Url ResolveBaseUrl(ICssStyleDeclaration declaration)
    {
        if (declaration.ParentRule2 != null)
            return ResolveBaseUrl(declaration.ParentRule2);

        return null;
    }

}
