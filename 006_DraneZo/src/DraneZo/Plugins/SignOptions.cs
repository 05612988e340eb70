using System.IO;

namespace DraneZo.Plugins;

/// <summary>
/// Provides options for signing PDF documents.
/// Supports single or multiple input/output.
/// </summary>
public sealed class SignOptions : OrganizerBaseOptions
{
    /// <summary>
    /// The same certificate stream is read for every input signed with these options.
    /// </summary>
    internal Stream pfxStream;

    internal string pfxPassword;
    private int _pageNumber;

    private bool _visible;

    private Rectangle _rectangle;

    private string _reason;

    private string _contact;

    private string _location;

    private string _name;

    /// <summary>
    /// Private, so every instance has a certificate source; both public constructors chain here for
    /// the defaults.
    /// </summary>
    private SignOptions()
    {
        // PageNumber is 1-based, and the first page is the default.
        PageNumber = 1;
        Visible = true;
        // Corners (10,10) and (110,110) give a box 100 wide and 100 high with its lower left at
        // (10,10).
        Rectangle = new Rectangle(10f, 10f, 110f, 110f, true);
        Reason = string.Empty;
        Contact = string.Empty;
        Location = string.Empty;
        // A null Name makes signing create a new field on PageNumber instead of looking up an
        // existing one.
        this.Name = null;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SignOptions" /> class with default configuration values settings.
    /// </summary>
    /// <param name="pfx">Path to file to use as a container for certificate.</param>
    /// <param name="password">Private key password.</param>
    public SignOptions(string pfx, string password)
        : this()
    {
        // The file is read into memory right away, so a missing or locked file throws at
        // construction and no file handle stays open.
        this.pfxStream = new MemoryStream(File.ReadAllBytes(pfx));
        pfxPassword = password;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SignOptions" /> class with default configuration values settings.
    /// </summary>
    /// <param name="pfx">Byte stream to use as a container for certificate.</param>
    /// <param name="password">Private key password.</param>
    public SignOptions(Stream pfx, string password)
        : this()
    {
        // The caller's stream is kept as given.
        this.pfxStream = pfx;
        pfxPassword = password;

    }

    /// <summary>
    /// Page number where the custom signature will be placed on. If Name equal to null.
    /// </summary>
    public int PageNumber
    {
        get { return _pageNumber; }
        set { _pageNumber = value; }
    }

    /// <summary>
    /// Visibility of signature field.
    /// </summary>
    public bool Visible
    {
        get { return _visible; }
        set { _visible = value; }
    }

    /// <summary>
    /// Signature field placement in default visualization coordinates system.
    /// </summary>
    /// Lower left corner is X=0, Y=0. Default value is X=10, Y=10, Width=100, Height=100.
    public Rectangle Rectangle
    {
        get { return _rectangle; }
        set { _rectangle = value; }
    }

    /// <summary>
    ///Signature reason string.
    /// </summary>
    public string Reason
    {
        get { return _reason; }
        set { _reason = value; }
    }

    /// <summary>
    /// Signature contact string.
    /// </summary>
    public string Contact
    {
        get { return _contact; }
        set { _contact = value; }
    }

    /// <summary>
    ///Signature location string.
    /// </summary>
    public string Location
    {
        get { return _location; }
        set { _location = value; }
    }

    /// <summary>
    /// Specifies name for existend SignatureField for signing. If not specified then new
    /// field will be created.
    /// </summary>
    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }
}
