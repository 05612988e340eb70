/*
 * Bind must run first, because it stores the EcDomain that ValueCount and WriteBytes both read
 * when writing an ECDH shared secret into the caller's buffer.
 */
using System;

internal sealed class BinaryCellWriter : BaseWriter
{
	EcDomain domain;

	public BinaryCellWriter()
	{
	}

	public void Bind(CipherParameters parameters)
	{
		EcDomain value = KeyConverter2.akhe(parameters) as EcDomain;
		if (value == null)
			throw new ArgumentException("Invalid value");

		domain = value;
	}

	public int ValueCount
	{
		get
		{
			return domain.bhky().atja().oqr();
		}
	}

	public void WriteBytes (CipherParameters key, byte[] buffer, int start)
	{
		EcdhKeyAgreement.ComputeSharedSecret(domain, (NamedReference)key).maz(buffer, start);
	}

}
