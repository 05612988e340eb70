namespace DraneZo.LowCode
{
  /// <summary>
  /// Represents options for decrypting a PDF document in DraneZo.LowCode.
  /// Inherits from OrganizerBaseOptions and provides the OwnerPassword property
  /// used to authenticate the document decryption.
  /// </summary>
  public class DecryptionOptions : OrganizerBaseOptions
  {
    /// <summary>
    /// The constructor assigns through the property, so the password is stored as given; null or
    /// empty is not rejected here.
    /// </summary>
    private string ownerPassword;

    /// <summary>Initializes a new instance of the <see cref="T:DraneZo.LowCode.DecryptionOptions" /> class.</summary>
    /// <param name="ownerPassword">The owner password.</param>
    public DecryptionOptions(string ownerPassword) => this.OwnerPassword = ownerPassword;

    /// <summary>Gets or sets the decryption owner password.</summary>
    public string OwnerPassword
    {
      get => this.ownerPassword;
      set => this.ownerPassword = value;
    }
  }
}
