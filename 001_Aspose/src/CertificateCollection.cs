/*
 * Holds one piece of content, either a SecurityInfo or an ElementCollection3, and tests DataSource
 * objects against it. Names are read from the content by keeping only entries whose type code is 4
 * and converting each through ConfigDefaults.GetInstance. GetCertificates exposes those names, and
 * ContainsName compares them with EqualsUnordered. Matches chooses the comparison from the shape
 * of the content. Equals and GetHashCode both defer to the content, so the two stay consistent.
 */
using System;
using System.Diagnostics;

internal sealed class CertificateCollection : IMatchable<DataSource>, ICloneable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly WritableContent content;

	public CertificateCollection(CertificateWrapper wrapper)
	{
		content = wrapper.Unwrap();
	}

	public CertificateCollection(ConfigDefaults name)
	{
		content = new SecurityInfo(new ElementCollection3(new ByteBuffer7(name)));
	}

	private object[] GetNames()
	{
		SecurityInfo securityInfo = content as SecurityInfo;
		// Content that is not a SecurityInfo is cast straight to ElementCollection3, so content of
		// any other type throws InvalidCastException here.
		ElementCollection3 names = ((securityInfo == null) ? ((ElementCollection3)content) : securityInfo.GetAlgorithm());
		ByteBuffer7[] array = names.ToArray();
		int num = 0;
		// Two passes: the first counts type-code-4 entries so the result is sized exactly, and the
		// second fills it in the same order.
		for (int i = 0; i != array.Length; i++)
		{
			if (array[i].GetTypeCode() == 4)
			{
				num++;
			}
		}
		object[] array2 = new object[num];
		int num2 = 0;
		for (int j = 0; j != array.Length; j++)
		{
			if (array[j].GetTypeCode() == 4)
			{
				array2[num2++] = ConfigDefaults.GetInstance(array[j].GetValue());
			}
		}
		return array2;
	}

	public ConfigDefaults[] GetCertificates()
	{
		object[] array = GetNames();
		int num = 0;
		foreach (object obj in array)
		{
			if (obj is ConfigDefaults)
			{
				num++;
			}
		}
		ConfigDefaults[] array2 = new ConfigDefaults[num];
		int num2 = 0;
		foreach (object obj2 in array)
		{
			if (obj2 is ConfigDefaults)
			{
				array2[num2++] = (ConfigDefaults)obj2;
			}
		}
		return array2;
	}

	private bool ContainsName(ConfigDefaults name, ElementCollection3 names)
	{
		ByteBuffer7[] array = names.ToArray();
		for (int i = 0; i != array.Length; i++)
		{
			ByteBuffer7 entry = array[i];
			if (entry.GetTypeCode() != 4)
			{
				continue;
			}
			// An entry that fails to convert or compare is treated as a non-match and skipped, so
			// the search goes on instead of stopping.
			try
			{
				if (ConfigDefaults.GetInstance(entry.GetValue()).EqualsUnordered(name))
				{
					return true;
				}
			}
			catch (Exception)
			{
			}
		}
		return false;
	}

	public object Clone()
	{
		return new CertificateCollection(CertificateWrapper.GetInstance(content));
	}

	public bool Matches(DataSource source)
	{
		if (source == null)
		{
			return false;
		}
		// When parameters are present, both the serial number and an issuer name must match.
		// Otherwise only a name in the algorithm list is checked against the source's signature
		// algorithm.
		if (content is SecurityInfo securityInfo)
		{
			if (securityInfo.GetParameters() != null)
			{
				return securityInfo.GetParameters().GetSerial().IsEqual(source.SerialNumber()) && ContainsName(source.HashAlgorithm(), securityInfo.GetParameters().GetIssuer());
			}
			return ContainsName(source.SignatureAlgorithm(), securityInfo.GetAlgorithm());
		}
		return ContainsName(source.SignatureAlgorithm(), (ElementCollection3)content);
	}

	public override bool Equals(object obj)
	{
		return obj == this || (obj is CertificateCollection other && content.Equals(other.content));
	}

	public override int GetHashCode()
	{
		return content.GetHashCode();
	}
}
