/*
 * Groups the inputs of one signature: a certificate, signer name, reason, signing time and
 * timestamp service, each with a plain getter and setter and no checks, so null values are stored
 * as given. The constructor sends each argument through its setter, which replaces the
 * DateTime.MinValue initializer with the passed time.
 */
using System;
using System.Security.Cryptography.X509Certificates;

internal sealed class SigningCredential
{
	private X509Certificate2 certificate;

	private string signerName;

	private string reason;

	private DateTime timestamp = DateTime.MinValue;

	private TimestampService timestamper;

	public SigningCredential(X509Certificate2 certificate, string signerName, string reason, DateTime timestamp, TimestampService timestamper)
	{
		SetCertificate(certificate);
		SetSignerName(signerName);
		SetReason(reason);
		SetTimestamp(timestamp);
		SetTimestamper(timestamper);
	}

	internal X509Certificate2 GetCertificate()
	{
		return certificate;
	}

	internal void SetCertificate(X509Certificate2 value)
	{
		certificate = value;
	}

	internal string GetSignerName()
	{
		return signerName;
	}

	internal void SetSignerName(string value)
	{
		signerName = value;
	}

	internal string GetReason()
	{
		return reason;
	}

	internal void SetReason(string value)
	{
		reason = value;
	}

	internal DateTime GetTimestamp()
	{
		return timestamp;
	}

	internal void SetTimestamp(DateTime value)
	{
		timestamp = value;
	}

	internal TimestampService GetTimestamper()
	{
		return timestamper;
	}

	internal void SetTimestamper(TimestampService value)
	{
		timestamper = value;
	}
}
