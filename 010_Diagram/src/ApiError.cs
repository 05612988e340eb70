/// <summary>
/// This class represents an Error Description of failed HTTP requests to API server.
/// </summary>
internal sealed class ApiError
{
	/// <summary>
	/// Gets or Sets the error code
	/// </summary>
	public string Code
	{ 
		get; 
		set;
	}

	/// <summary>
	/// Gets or Sets HTTP Status Code against the given error.
	/// </summary>
	public System.Net.HttpStatusCode HttpStatusCode
	{ 
		// Left unset, this holds the enum default of zero, which is not an HTTP status the enum
		// defines.
		get; 
		set; 
	}

	/// <summary>
	/// Gets or Sets short description of the error.
	/// </summary>
	public string Description
	{ 
		get; 
		set; 
	} 
}
