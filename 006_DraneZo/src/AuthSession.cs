/// <summary>
/// Holds the values of one authentication session: key, secret, realm, nonce, scope, endpoint, and
/// a created and expires pair of UTC times. Each value sits behind a plain getter and setter with
/// no checks. The constructor gives every field except the nonce a starting value, so the nonce
/// stays null until SetNonce is called. Callers then overwrite whatever they need through the
/// setters.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class AuthSession
{
	#region Fields
	private System.String key;
	private System.String secret;
	private System.String realm;
	private System.String nonce;
	private System.String scope;
	private System.String endpoint;
	private System.DateTime created;
	private System.DateTime expires;
	#endregion

	#region Constructors
	/// <summary>
	/// Key, secret, realm and scope all start from the same StringDecoder2 call, while the endpoint
	/// comes from a resource string.
	/// </summary>
	internal AuthSession()
	{
		SetKey(StringDecoder2.GetString(1580717323));
		SetSecret(StringDecoder2.GetString(1580717323));
		SetRealm(StringDecoder2.GetString(1580717323));
		SetScope(StringDecoder2.GetString(1580717323));
		SetEndpoint(Resources2.Base64Strings.GetQuinaryText());
		
		// UtcNow is read once, so created and expires hold the identical instant. Any real
		// lifetime has to be set afterwards through SetExpires.
		System.DateTime csharpNow = System.DateTime.UtcNow;
		SetCreated(csharpNow);
		SetExpires(csharpNow);
	}
	#endregion

	#region Methods
	public System.String GetKey()
	{
		AuthSession temp = this;
		return temp.key;
	}
	
	/// <summary>
	/// Like every setter here, this stores the value as given, including null or empty, and the
	/// matching getter returns it unchanged.
	/// </summary>
	public void SetKey(System.String value)
	{
		key = value;
	}

	public System.String GetSecret()
	{
		AuthSession temp = this;
		return temp.secret;
	}

	public void SetSecret(System.String value)
	{
		secret = value;
	}

	public System.String GetRealm()
	{
		AuthSession temp = this;
		return temp.realm;
	}

	public void SetRealm(System.String value)
	{
		realm = value;
	}

	public System.String GetNonce()
	{
		AuthSession temp = this;
		return temp.nonce;
	}
	
	public void SetNonce(System.String value)
	{
		nonce = value;
	}

	public System.String GetScope()
	{
		AuthSession temp = this;
		return temp.scope;
	}

	public void SetScope(System.String value)
	{
		scope = value;
	}

	public System.String GetEndpoint()
	{
		AuthSession temp = this;
		return temp.endpoint;
	}
	
	public void SetEndpoint(System.String value)
	{
		endpoint = value;
	}
	
	public System.DateTime GetCreated()
	{
		AuthSession temp = this;
		return temp.created;
	}

	public void SetCreated(System.DateTime value)
	{
		created = value;
	}

	public System.DateTime GetExpires()
	{
		AuthSession temp = this;
		return temp.expires;
	}

	public void SetExpires(System.DateTime value)
	{
		expires = value;
	}

	#endregion
}
