using System;
using System.Drawing;
using System.IO;
using DraneZo.Forms;

namespace DraneZo.LowCode;

/// <summary>
/// Options for Timestamp plugin.
/// </summary>
public sealed class TimestampOptions : PdfConverterOptions
{
    /// <summary>
    /// The PFX stream, its password and the ownership flag are readonly and set once by a
    /// constructor. The parameterless constructor leaves the stream null, which means timestamp
    /// only.
    /// </summary>
    private readonly Stream pfxStream;
    private readonly string pfxPassword;
    private readonly bool pfxStreamWasOwned;
    private string serverUrl;
    private string basicAuthCredentials;
    private DigestHashAlgorithm digestHashAlgorithm;
    private int pageNumber;
    private string sigReason;
    private string sigContact;
    private string sigLocation;
    private bool visible;
    private System.Drawing.Rectangle rectangle;

    /// <summary>
    /// Creates new instance of the <see cref="TimestampOptions"/> class using PFX path and password.
    /// </summary>
    /// <param name="pfxPath">The path to the PFX certificate.</param>
    /// <param name="password">The PFX certificate password.</param>
    public TimestampOptions(string pfxPath, string password)
        : this()
    {
        // A null or empty path is rejected before any file is opened.
        if (string.IsNullOrEmpty(pfxPath))
        {
            throw new ArgumentException(PluginMessages.ErrorFileNameArgumentMissed);
        }

        // The file stays open from construction until Timestamp.CleanupOptions disposes it.
        // FileShare.Read lets other readers open the certificate meanwhile.
        this.pfxStream = new FileStream(pfxPath, FileMode.Open, FileAccess.Read, FileShare.Read);
        this.pfxPassword = password;
        // Marks the stream as opened here, so the plugin disposes it after processing.
        this.pfxStreamWasOwned = true;
    }

    /// <summary>
    /// Creates new instance of the <see cref="TimestampOptions"/> class using PFX stream and password.
    /// </summary>
    /// <param name="pfxStream">The stream of the PFX certificate.</param>
    /// <param name="password">The PFX certificate password.</param>
    public TimestampOptions(Stream pfxStream, string password)
        : this()
    {
        if (pfxStream == null)
        {
            throw new ArgumentNullException(nameof(pfxStream));
        }

        this.pfxStream = pfxStream;
        this.pfxPassword = password;
        // A caller-supplied stream is never disposed by the plugin.
        this.pfxStreamWasOwned = false;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TimestampOptions"/> class.
    /// </summary>
    public TimestampOptions()
    {
        // Defaults: first page, empty signature texts, hidden signature, SHA-256. ServerUrl stays
        // null, so Process rejects these options until it is set.
        this.PageNumber = 1;
        this.SigReason = string.Empty;
        this.SigContact = string.Empty;
        this.SigLocation = string.Empty;
        this.Visible = false;
        // The default signature area is at x 100, y 100, and is 200 wide by 100 high.
        this.Rectangle = new System.Drawing.Rectangle(100, 100, 200, 100);
        this.DigestHashAlgorithm = DigestHashAlgorithm.Sha256;
    }

    /// <summary>
    /// Gets the PFX certificate stream.
    /// </summary>
    /// <returns>The PFX certificate stream.</returns>
    internal Stream GetPfxStream()
    {
        return this.pfxStream;
    }

    /// <summary>
    /// Gets the PFX certificate password.
    /// </summary>
    /// <returns>The PFX certificate password.</returns>
    internal string GetPfxPassword()
    {
        return this.pfxPassword;
    }

    /// <summary>
    /// Gets a value indicating whether the PFX stream is owned by the plugin and must be disposed.
    /// </summary>
    /// <returns>True if the stream is owned by the plugin.</returns>
    internal bool IsFileBased()
    {
        // True only for the path constructor, where the options own the stream they opened.
        return this.pfxStreamWasOwned;
    }

    /// <summary>
    /// Gets or sets the timestamp server URL.
    /// </summary>
    public string ServerUrl
    {
        get => this.serverUrl;
        set => this.serverUrl = value;
    }

    /// <summary>
    /// Gets or sets the basic authentication credentials for the timestamp server.
    /// </summary>
    public string BasicAuthCredentials
    {
        get => this.basicAuthCredentials;
        set => this.basicAuthCredentials = value;
    }

    /// <summary>
    /// Gets or sets the digest hash algorithm used for the timestamp request.
    /// </summary>
    public DigestHashAlgorithm DigestHashAlgorithm
    {
        get => this.digestHashAlgorithm;
        set => this.digestHashAlgorithm = value;
    }

    /// <summary>
    /// Gets or sets the document page number.
    /// </summary>
    public int PageNumber
    {
        get => this.pageNumber;
        set => this.pageNumber = value;
    }

    /// <summary>
    /// Gets or sets the signature reason.
    /// </summary>
    public string SigReason
    {
        get => this.sigReason;
        set => this.sigReason = value;
    }

    /// <summary>
    /// Gets or sets the signature contact.
    /// </summary>
    public string SigContact
    {
        get => this.sigContact;
        set => this.sigContact = value;
    }

    /// <summary>
    /// Gets or sets the signature location.
    /// </summary>
    public string SigLocation
    {
        get => this.sigLocation;
        set => this.sigLocation = value;
    }

    /// <summary>
    /// Gets or sets a value indicating whether the signature is visible.
    /// </summary>
    public bool Visible
    {
        get => this.visible;
        set => this.visible = value;
    }

    /// <summary>
    /// Gets or sets the rectangle of the visible signature.
    /// </summary>
    public System.Drawing.Rectangle Rectangle
    {
        get => this.rectangle;
        set => this.rectangle = value;
    }

    /// <summary>
    /// Gets the name of operation.
    /// </summary>
    public override string OperationName => PluginMessages.OperationNameTimestamp;
}
