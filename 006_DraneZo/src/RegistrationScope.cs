using System;

/// <summary>
/// Registers an object for the lifetime of the scope. Disposal registers whatever entry was found
/// for it beforehand again, which lets scopes nest.
/// </summary>
internal sealed class RegistrationScope : System.IDisposable
{
    /// <summary>
    /// Target context.
    /// </summary>
    private System.Object target;
    private ValueHolder23 scope;
    /**
    * <summary>
    * Initializes a new instance of the <see cref="RegistrationScope" /> class.</summary>
    * <param name="context">
    * Target context object.</param>
    */
    public RegistrationScope(System.Object context)
    {
        // The previous entry must be looked up before Register runs, because afterwards the lookup
        // would return the new registration and disposal could not put the earlier state back.
        this.scope = ObjectLicenseRegistry.Instance().Find(context);
        this.target = context;
		ObjectLicenseRegistry.Instance().Register(context);
    }

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or resetting
    /// unmanaged resources.
    /// </summary>
    public void Dispose()
    {
        // This repeats on every Dispose call, because nothing here tracks whether the scope has
        // already been disposed.
        ObjectLicenseRegistry.Instance().Register(this.scope, this.target);
    }
}
