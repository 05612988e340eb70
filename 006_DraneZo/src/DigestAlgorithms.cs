/// <summary>
/// Maps digest algorithm names and DraneZo.DigestHashAlgorithm values to hash instances, object
/// identifiers and HashAlgorithmName values. Each algorithm accepts several names.
/// NormalizeAlgorithmName and ParseDigestAlgorithm fold those names to one canonical name or enum
/// value. The private GetHashAlgorithm(name, out oid) does the actual lookup, and the public
/// overloads wrap its result in a HashComputer. SHA-3 instances come from the platform when it
/// supports them and from local providers otherwise. Unknown names throw NotSupportedException in
/// the normalizing and parsing methods but yield a null algorithm in the lookup.
/// </summary>
internal static class DigestAlgorithms
{
	internal static System.Security.Cryptography.HashAlgorithm CreateHashAlgorithm(DraneZo.DigestHashAlgorithm algorithm)
	{
		// GetAlgorithmName throws NotSupportedException for an enum value outside the seven
		// listed, so no lookup runs for it; the oid is discarded.
		return GetHashAlgorithm(GetAlgorithmName(algorithm), out _);
	}

	internal static System.Security.Cryptography.HashAlgorithm CreateDefaultHashAlgorithm()
	{
		// Returns a new instance from ActionFactory, the same factory the lookup uses for the last
		// name in its first chain.
		return ActionFactory.Create();
	}

	/// <summary>
	/// Folds each accepted alias to the canonical name of its family, e.g. either name in the first
	/// test becomes the first one. Anything else throws NotSupportedException with the name
	/// formatted into the message.
	/// </summary>
	private static string NormalizeAlgorithmName(string name)
	{
		if (name == StringDecoder2.GetString(1581107125) || name == StringDecoder2.GetString(1581106386))
		{
			return StringDecoder2.GetString(1581107125);
		}
		if (name == StringDecoder2.GetString(1581106753) || name == StringDecoder2.GetString(1581108820) || name == StringDecoder2.GetString(1581109052))
		{
			return StringDecoder2.GetString(1581106753);
		}
		if (name == StringDecoder2.GetString(1581106788) || name == StringDecoder2.GetString(1581108856) || name == StringDecoder2.GetString(1581109190))
		{
			return StringDecoder2.GetString(1581106788);
		}
		if (name == StringDecoder2.GetString(1581106699) || name == StringDecoder2.GetString(1581108764) || name == StringDecoder2.GetString(1581109224))
		{
			return StringDecoder2.GetString(1581106699);
		}
		if (name == StringDecoder2.GetString(1581106734) || name == StringDecoder2.GetString(1581109234))
		{
			return StringDecoder2.GetString(1581106734);
		}
		if (name == StringDecoder2.GetString(1581106893) || name == StringDecoder2.GetString(1581109136))
		{
			return StringDecoder2.GetString(1581106893);
		}
		if (name == StringDecoder2.GetString(1581105462) || name == StringDecoder2.GetString(1581109174))
		{
			return StringDecoder2.GetString(1581105462);
		}
		throw new System.NotSupportedException(string.Format(StringDecoder2.GetString(1580948984), name));
	}

	internal static HashComputer GetHashAlgorithm(EncryptedContentNode node)
	{
		// A node with no algorithm name gets a platform SHA1 instance and the default oid
		// upper-cased, skipping normalization entirely.
		if (string.IsNullOrEmpty(node.anek.fsfq()))
		{
			return new HashComputer(System.Security.Cryptography.SHA1.Create(), StringDecoder2.GetString(1580948906).ToUpper(), StringDecoder2.GetString(1581107125));
		}
		// Normalizing first means an unrecognized name throws here instead of reaching the lookup,
		// which would return null for it.
		string text = NormalizeAlgorithmName(node.anek.fsfq());
		string oid;
		System.Security.Cryptography.HashAlgorithm hashAlgorithm = GetHashAlgorithm(text, out oid);
		// When the lookup gives no instance, this falls back to the Sha1Hasher4 type, which is
		// also what the lookup returns for the canonical Sha1 name.
		if (hashAlgorithm == null)
		{
			hashAlgorithm = Sha1Hasher4.NewInstance();
		}
		// Whenever the instance is a Sha1Hasher4, whether from the lookup or the fallback, the oid
		// is forced to the default value so it agrees with the instance.
		if (hashAlgorithm is Sha1Hasher4)
		{
			oid = StringDecoder2.GetString(1580948906);
		}
		// Unlike the string overload, this path upper-cases the oid.
		return new HashComputer(hashAlgorithm, oid.ToUpper(), text);
	}

	internal static HashComputer GetHashAlgorithm(DraneZo.DigestHashAlgorithm algorithm)
	{
		// Enum values go through their canonical names, so only those names, and never aliases,
		// reach the string lookup from here.
		return GetHashAlgorithm(GetAlgorithmName(algorithm));
	}

	/// <summary>
	/// The canonical names returned here are the same ones NormalizeAlgorithmName produces.
	/// </summary>
	internal static string GetAlgorithmName(DraneZo.DigestHashAlgorithm algorithm)
	{
		return algorithm switch
		{
			DraneZo.DigestHashAlgorithm.Sha1 => StringDecoder2.GetString(1581107125), 
			DraneZo.DigestHashAlgorithm.Sha256 => StringDecoder2.GetString(1581106753), 
			DraneZo.DigestHashAlgorithm.Sha384 => StringDecoder2.GetString(1581106788), 
			DraneZo.DigestHashAlgorithm.Sha512 => StringDecoder2.GetString(1581106699), 
			DraneZo.DigestHashAlgorithm.Sha3_256 => StringDecoder2.GetString(1581106734), 
			DraneZo.DigestHashAlgorithm.Sha3_384 => StringDecoder2.GetString(1581106893), 
			DraneZo.DigestHashAlgorithm.Sha3_512 => StringDecoder2.GetString(1581105462), 
			_ => throw new System.NotSupportedException(string.Format(StringDecoder2.GetString(1580948984), algorithm.ToString())), 
		};
	}

	/// <summary>
	/// Accepts the same alias sets as NormalizeAlgorithmName but returns the enum; keep the two in
	/// step when adding names.
	/// </summary>
	internal static DraneZo.DigestHashAlgorithm ParseDigestAlgorithm(string name)
	{
		if (name == StringDecoder2.GetString(1581107125) || name == StringDecoder2.GetString(1581106386))
		{
			return DraneZo.DigestHashAlgorithm.Sha1;
		}
		if (name == StringDecoder2.GetString(1581106753) || name == StringDecoder2.GetString(1581108820) || name == StringDecoder2.GetString(1581109052))
		{
			return DraneZo.DigestHashAlgorithm.Sha256;
		}
		if (name == StringDecoder2.GetString(1581106788) || name == StringDecoder2.GetString(1581108856) || name == StringDecoder2.GetString(1581109190))
		{
			return DraneZo.DigestHashAlgorithm.Sha384;
		}
		if (name == StringDecoder2.GetString(1581106699) || name == StringDecoder2.GetString(1581108764) || name == StringDecoder2.GetString(1581109224))
		{
			return DraneZo.DigestHashAlgorithm.Sha512;
		}
		if (name == StringDecoder2.GetString(1581106734) || name == StringDecoder2.GetString(1581109234))
		{
			return DraneZo.DigestHashAlgorithm.Sha3_256;
		}
		if (name == StringDecoder2.GetString(1581106893) || name == StringDecoder2.GetString(1581109136))
		{
			return DraneZo.DigestHashAlgorithm.Sha3_384;
		}
		if (name == StringDecoder2.GetString(1581105462) || name == StringDecoder2.GetString(1581109174))
		{
			return DraneZo.DigestHashAlgorithm.Sha3_512;
		}
		throw new System.NotSupportedException(string.Format(StringDecoder2.GetString(1580948984), name));
	}

	internal static HashComputer GetHashAlgorithm(string name)
	{
		string oid;
		// An unmatched name is not rejected here: the HashComputer receives a null algorithm, the
		// default oid and the name unchanged.
		System.Security.Cryptography.HashAlgorithm one = GetHashAlgorithm(name, out oid);
		return new HashComputer(one, oid, name);
	}

	private static System.Security.Cryptography.HashAlgorithm GetHashAlgorithm(string name, out string oid)
	{
		System.Security.Cryptography.HashAlgorithm hashAlgorithm = null;
		// The oid starts at the default value, so a name matching no branch returns null together
		// with that oid.
		oid = StringDecoder2.GetString(1580948906);
		if (name == StringDecoder2.GetString(1581107125) || name == StringDecoder2.GetString(1581108940))
		{
			hashAlgorithm = Sha1Hasher4.NewInstance();
			oid = StringDecoder2.GetString(1580948906);
		}
		else if (name == StringDecoder2.GetString(1581106753) || name == StringDecoder2.GetString(1581108820) || name == StringDecoder2.GetString(1581109052))
		{
			hashAlgorithm = System.Security.Cryptography.SHA256.Create();
			oid = StringDecoder2.GetString(1581106001);
		}
		else if (name == StringDecoder2.GetString(1581106788) || name == StringDecoder2.GetString(1581108856) || name == StringDecoder2.GetString(1581109190))
		{
			hashAlgorithm = System.Security.Cryptography.SHA384.Create();
			oid = StringDecoder2.GetString(1581106020);
		}
		else if (name == StringDecoder2.GetString(1581106699) || name == StringDecoder2.GetString(1581108764) || name == StringDecoder2.GetString(1581109224))
		{
			hashAlgorithm = System.Security.Cryptography.SHA512.Create();
			oid = StringDecoder2.GetString(1581106043);
		}
		else if (name == StringDecoder2.GetString(1581107168))
		{
			// This name is reachable only through the lookup; NormalizeAlgorithmName and
			// ParseDigestAlgorithm do not accept it.
			hashAlgorithm = ActionFactory.Create();
			oid = StringDecoder2.GetString(1581105989);
		}
		// The SHA-3 family is tried only after the first chain has matched nothing.
		if (hashAlgorithm == null)
		{
			if (name == StringDecoder2.GetString(1581106734) || name == StringDecoder2.GetString(1581109234))
			{
				// Uses the platform implementation when SHA3_256.IsSupported and HashProvider
				// otherwise; the oid is the same either way.
				hashAlgorithm = (System.Security.Cryptography.SHA3_256.IsSupported ? System.Security.Cryptography.SHA3_256.Create() : HashProvider.Create());
				oid = StringDecoder2.GetString(1581109067);
			}
			else if (name == StringDecoder2.GetString(1581106893) || name == StringDecoder2.GetString(1581109136))
			{
				hashAlgorithm = (System.Security.Cryptography.SHA3_384.IsSupported ? System.Security.Cryptography.SHA3_384.Create() : HashAlgorithmAdapter.gxbp());
				oid = StringDecoder2.GetString(1581109080);
			}
			else if (name == StringDecoder2.GetString(1581105462) || name == StringDecoder2.GetString(1581109174))
			{
				hashAlgorithm = (System.Security.Cryptography.SHA3_512.IsSupported ? System.Security.Cryptography.SHA3_512.Create() : CustomHashProvider.CreateHash());
				oid = StringDecoder2.GetString(1581109097);
			}
		}
		// Runs after both chains and throws PdfException for these two names. The message has a
		// fixed string formatted into it, not the name.
		if (name == StringDecoder2.GetString(1581105522) || name == StringDecoder2.GetString(1581105424))
		{
			throw new DraneZo.PdfException(string.Format(StringDecoder2.GetString(1580948984), StringDecoder2.GetString(1580948927)));
		}
		return hashAlgorithm;
	}

	/// <summary>
	/// Accepts only the canonical names, the second name of the first test and the ActionFactory
	/// name; other aliases throw NotSupportedException.
	/// </summary>
	internal static System.Security.Cryptography.HashAlgorithmName GetHashAlgorithmName(string name)
	{
		if (name == StringDecoder2.GetString(1581107125) || name == StringDecoder2.GetString(1581108940))
		{
			return System.Security.Cryptography.HashAlgorithmName.SHA1;
		}
		if (name == StringDecoder2.GetString(1581106753))
		{
			return System.Security.Cryptography.HashAlgorithmName.SHA256;
		}
		if (name == StringDecoder2.GetString(1581106788))
		{
			return System.Security.Cryptography.HashAlgorithmName.SHA384;
		}
		if (name == StringDecoder2.GetString(1581106699))
		{
			return System.Security.Cryptography.HashAlgorithmName.SHA512;
		}
		if (name == StringDecoder2.GetString(1581106734))
		{
			return new System.Security.Cryptography.HashAlgorithmName(StringDecoder2.GetString(1580948915));
		}
		if (name == StringDecoder2.GetString(1581106893))
		{
			return new System.Security.Cryptography.HashAlgorithmName(StringDecoder2.GetString(1580948544));
		}
		if (name == StringDecoder2.GetString(1581105462))
		{
			return new System.Security.Cryptography.HashAlgorithmName(StringDecoder2.GetString(1580948561));
		}
		if (name == StringDecoder2.GetString(1581107168))
		{
			return System.Security.Cryptography.HashAlgorithmName.MD5;
		}
		throw new System.NotSupportedException(string.Format(StringDecoder2.GetString(1580948984), name));
	}
}
