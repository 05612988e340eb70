// ReSharper disable once CheckNamespace
namespace DraneZo.Security;

/// <summary>
/// Represents the options for signature validation.
/// </summary>
public sealed class ValidationOptions
{
    /// <summary>
    /// Defaults are no validation mode, the Auto method, a 10000 ms (10 second) request timeout and
    /// no certificate chain check.
    /// </summary>
    public ValidationOptions()
    {
        this.ValidationMode = ValidationMode.None;
        this.ValidationMethod = ValidationMethod.Auto;
        RequestTimeout = 10000;
        CheckCertificateChain = false;
    }

    /// <summary>
    /// Validation mode.
    /// </summary>
    public ValidationMode ValidationMode
    {
        get;
        set;
    }
    
    /// <summary>
    /// ValidationMethod.
    /// </summary>
    public ValidationMethod ValidationMethod
    {
        get;
        set;
    }
    
    /// <summary>
    /// Request timeout in milliseconds, 10 seconds by default.
    /// </summary>
    public int RequestTimeout { get; set; }
    
    /// <summary>
    /// Specifies whether the certificate chain should be checked, false by default.
    /// </summary>
    public bool CheckCertificateChain { get; set; }
}
