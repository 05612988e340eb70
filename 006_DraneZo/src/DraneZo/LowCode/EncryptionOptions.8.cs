using DraneZo.Facades;

namespace DraneZo.LowCode
{
  /// <summary>
  /// Encryption options for processing PDF documents in the low-code API.
  /// This type inherits from OrganizerBaseOptions and configures identifiers,
  /// passwords, document privileges, and the cryptographic algorithm used to
  /// secure a PDF.
  /// </summary>
  public class EncryptionOptions : OrganizerBaseOptions
  {
    /// <summary>
    /// Every setting is also settable after construction, so later assignments override what the
    /// constructor set, including the default algorithm.
    /// </summary>
    private string ownerPassword;
    private string userPassword;
    private DraneZo.Facades.DocumentPrivilege documentPrivilege;
    private CryptoAlgorithm cryptoAlgorithm;

    /// <summary>Initializes a new instance of the <see cref="T:DraneZo.LowCode.EncryptionOptions" /> class.</summary>
    /// <param name="ownerPassword">Owner password.</param>
    /// <param name="userPassword">User password.</param>
    /// <param name="documentPrivilege">Document privileges.</param>
    /// <param name="cryptoAlgorithm">Crypto algorithm used for encryption.</param>
    public EncryptionOptions(
      string ownerPassword,
      string userPassword,
      DraneZo.Facades.DocumentPrivilege documentPrivilege,
      CryptoAlgorithm cryptoAlgorithm = CryptoAlgorithm.AESx256)
    {
      // Values go through the property setters unchecked, and the algorithm is AESx256 when the
      // argument is omitted.
      this.OwnerPassword = ownerPassword;
      this.UserPassword = userPassword;
      this.DocumentPrivilege = documentPrivilege;
      this.CryptoAlgorithm = cryptoAlgorithm;
    }

    /// <summary>Gets or sets owner password to access pdf document.</summary>
    public string OwnerPassword
    {
      get => this.ownerPassword;
      set => this.ownerPassword = value;
    }

    /// <summary>Gets or sets user password to access pdf document.</summary>
    public string UserPassword
    {
      get => this.userPassword;
      set => this.userPassword = value;
    }

    /// <summary>Gets or sets privileges for pdf document.</summary>
    public DraneZo.Facades.DocumentPrivilege DocumentPrivilege
    {
      get => this.documentPrivilege;
      set => this.documentPrivilege = value;
    }

    /// <summary>Gets or sets cryptographic algorithm for pdf encryption.</summary>
    public CryptoAlgorithm CryptoAlgorithm
    {
      get => this.cryptoAlgorithm;
      set => this.cryptoAlgorithm = value;
    }
  }
}
