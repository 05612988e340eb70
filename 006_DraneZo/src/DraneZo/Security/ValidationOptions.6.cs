namespace DraneZo.Security;

/// <summary>
/// Represents revocation validation options.
/// </summary>
public sealed class ValidationOptions
{
    private ValidationMode validationMode;

    private ValidationMethod validationMethod;

    private int requestTimeout;

    private bool checkCertificateChain;

    /// <summary>
    /// Initializes a new instance of the <see cref="T:DraneZo.Security.ValidationOptions" /> class.
    /// </summary>
    public ValidationOptions()
    {
        // Defaults are mode None, method Auto, timeout 10000 and no chain check. The setters
        // accept any value unchecked.
        ValidationMode = ValidationMode.None;
        ValidationMethod = ValidationMethod.Auto;
        RequestTimeout = 10000;
        CheckCertificateChain = false;
    }

    /// <summary>
    /// Gets the validation mode.
    /// </summary>
    public ValidationMode ValidationMode
    {
        get
        {
            return validationMode;
        }
        set
        {
            validationMode = value;
        }
    }

    /// <summary>
    /// Gets the validation method.
    /// </summary>
    public ValidationMethod ValidationMethod
    {
        get
        {
            return validationMethod;
        }
        set
        {
            validationMethod = value;
        }
    }

    /// <summary>
    /// Gets the request timeout for validation.
    /// </summary>
    public int RequestTimeout
    {
        get
        {
            return requestTimeout;
        }
        set
        {
            requestTimeout = value;
        }
    }

    /// <summary>
    /// Gets a value indicating whether OCSP check should include the check of the certificate chain.
    /// </summary>
    public bool CheckCertificateChain
    {
        get
        {
            return checkCertificateChain;
        }
        set
        {
            checkCertificateChain = value;
        }
    }
}
