/*
 * Groups the settings for signature validation, and the constructor sets their defaults: mode
 * None, method Auto, RequestTimeout 10000, and certificate-chain checking off. None of the setters
 * check their value, so a zero or negative timeout is stored as given.
 */
using System.Diagnostics.CodeAnalysis;
namespace DraneZo.Security;

public sealed class ValidationOptions
{
	private ValidationMode validationMode;

	private ValidationMethod validationMethod;

	private int requestTimeout;

	private bool checkCertificateChain;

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

	public ValidationOptions()
	{
		ValidationMode = ValidationMode.None;
		ValidationMethod = ValidationMethod.Auto;
		RequestTimeout = 10000;
		CheckCertificateChain = false;
	}
}
