namespace DraneZo.LowCode;

/// <summary> The options for encryption. </summary>
public class EncryptionOptions : OrganizerBaseOptions
{
	private string ownerPassword;

	private string userPassword;

	private DraneZo.Facades.DocumentPrivilege documentPrivilege;

	/// <summary>
	/// Set only from the constructor, where it defaults to AESx256.
	/// </summary>
	private CryptoAlgorithm cryptoAlgorithm;

    /// <summary> Initializes a new instance of the <see cref="T:DraneZo.LowCode.EncryptionOptions" /> class. </summary>
    /// <param name="ownerPassword"> The owner password for encryption. </param>
    /// <param name="userPassword"> The user password for encryption. </param>
    /// <param name="documentPrivilege"> The privileges for encryption. </param>
    /// <param name="cryptoAlgorithm"> The encryption algorithm by default <see cref="F:DraneZo.CryptoAlgorithm.AESx256" />. </param>
    public EncryptionOptions(string ownerPassword, string userPassword, DraneZo.Facades.DocumentPrivilege documentPrivilege, CryptoAlgorithm cryptoAlgorithm = CryptoAlgorithm.AESx256)
	{
		// Assigned through the properties with no checks, so null or empty passwords and a null
		// privilege are stored unchanged.
		OwnerPassword = ownerPassword;
		UserPassword = userPassword;
		DocumentPrivilege = documentPrivilege;
		CryptoAlgorithm = cryptoAlgorithm;
	}

    /// <summary> Gets or sets the owner password for encryption. </summary>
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

    /// <summary> Gets or sets the user password for encryption. </summary>
    public string UserPassword
	{
		get
		{
			return userPassword;
		}
		set
		{
			userPassword = value;
		}
	}

    /// <summary> Gets or sets the privileges for encryption. </summary>
    public DraneZo.Facades.DocumentPrivilege DocumentPrivilege
	{
		get
		{
			return documentPrivilege;
		}
		set
		{
			documentPrivilege = value;
		}
	}

    /// <summary> Gets or sets the encryption algorithm. </summary>
    public CryptoAlgorithm CryptoAlgorithm
	{
		get
		{
			return cryptoAlgorithm;
		}
		set
		{
			cryptoAlgorithm = value;
		}
	}
}
