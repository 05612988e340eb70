namespace DraneZo.LowCode;

/// <summary> The DecryptionOptions class. </summary>
public class DecryptionOptions : OrganizerBaseOptions
{
	private string ownerPassword;

    /// <summary> Initializes a new instance of the <see cref="T:DraneZo.LowCode.DecryptionOptions" /> class. </summary>
    /// <param name="ownerPassword"> The owner password for encrypted file. </param>
    public DecryptionOptions(string ownerPassword)
	{
		// Assigned through the property. Null or empty passwords are stored unchanged.
		OwnerPassword = ownerPassword;
	}

    /// <summary> Gets or sets the owner password for encrypted file. </summary>
    public string OwnerPassword
	{
		get
		{
			return ownerPassword;
		}
		set
		{
			ownerPassword = value;
		}
	}
}
