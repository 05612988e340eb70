/*
 * Maps digest algorithm enum values and digest name strings, all drawn from StringTable5, to
 * HashAlgorithm instances and DigestInfo2 records. GetDigestName turns an enum value into its
 * canonical name. NormalizeDigestName and ParseDigestAlgorithm accept each canonical name plus one
 * or two alternative spellings. CreateHashAlgorithm is the one place that builds a hash object
 * together with the identifier string paired with it, and ResolveDigest, DescribeDigest and
 * DescribeDigestName wrap that result with the name into a DigestInfo2. Unrecognised names and
 * enum values raise NotSupportedException, formatted from a single message entry.
 */
using System;
using System.Security.Cryptography;
using DraneZo;

internal static class DigestHelper2
{
  /// <summary>
  /// Goes from enum to canonical name to CreateHashAlgorithm and discards the identifier; an enum
  /// value outside the switch throws from GetDigestName before any hash object is built.
  /// </summary>
  internal static HashAlgorithm GetHashAlgorithm(DigestHashAlgorithm algorithm)
  {
		DigestHashAlgorithm digestHashAlgorithm = algorithm;
		HashAlgorithm result = CreateHashAlgorithm(GetDigestName(digestHashAlgorithm), out var _);
		return result;
  }

  internal static HashAlgorithm GetDefaultHashAlgorithm()
  {
		// Not tied to the name mapping; CreateHashAlgorithm also uses this provider for one
		// further name that has no enum value.
		return DefaultHashProvider.Create();
  }

  /// <summary>
  /// Collapses each accepted spelling to the canonical name that GetDigestName returns for the
  /// matching enum value, testing groups in the same order as ParseDigestAlgorithm; string == is
  /// ordinal and case-sensitive, so a name that differs only in case falls through to the
  /// NotSupportedException.
  /// </summary>
  private static string NormalizeDigestName(string digestName)
  {
		if (digestName == StringTable5.Lookup(-844348369) || digestName == StringTable5.Lookup(-844350648))
		{
				return StringTable5.Lookup(-844348369);
		}
		if (digestName == StringTable5.Lookup(-844348357) || digestName == StringTable5.Lookup(-844346162) || digestName == StringTable5.Lookup(-844348506))
		{
				return StringTable5.Lookup(-844348357);
		}
		if (digestName == StringTable5.Lookup(-844348194) || digestName == StringTable5.Lookup(-844346142) || digestName == StringTable5.Lookup(-844348484))
		{
				return StringTable5.Lookup(-844348194);
		}
		if (digestName == StringTable5.Lookup(-844348175) || digestName == StringTable5.Lookup(-844346234) || digestName == StringTable5.Lookup(-844346286))
		{
				return StringTable5.Lookup(-844348175);
		}
		if (digestName == StringTable5.Lookup(-844348268) || digestName == StringTable5.Lookup(-844346264))
		{
				return StringTable5.Lookup(-844348268);
		}
		if (digestName == StringTable5.Lookup(-844348233) || digestName == StringTable5.Lookup(-844346358))
		{
				return StringTable5.Lookup(-844348233);
		}
		if (digestName == StringTable5.Lookup(-844347988) || digestName == StringTable5.Lookup(-844346324))
		{
				return StringTable5.Lookup(-844347988);
		}
		throw new NotSupportedException(String.Format(StringTable5.Lookup(-844442317), digestName));
  }

  internal static DigestInfo2 ResolveDigest(RecipientInfo recipient)
  {
		// IsNullOrEmpty covers both a null and an empty name; either falls back to a SHA1 instance
		// with the table's default identifier upper-cased.
		if (string.IsNullOrEmpty(recipient.keyAgreement.GetAlgorithmName()))
		{
				return new DigestInfo2(SHA1.Create(), StringTable5.Lookup(-844442143).ToUpper(), StringTable5.Lookup(-844348369));
		}
		// Normalising first means an unknown name throws here, before any hash object is created.
		string digestName = NormalizeDigestName(recipient.keyAgreement.GetAlgorithmName());
		string text;
		HashAlgorithm hashAlgorithm = CreateHashAlgorithm(digestName, out text);
		if (hashAlgorithm == null)
		{
				hashAlgorithm = NullDigest.Create();
		}
		// Whenever the digest is a NullDigest, whether from CreateHashAlgorithm or from the
		// fallback above, the identifier is reset to the entry CreateHashAlgorithm uses as its
		// default.
		if (hashAlgorithm is NullDigest)
		{
				text = StringTable5.Lookup(-844442143);
		}
		// The identifier is upper-cased here but not in DescribeDigestName, so the two paths can
		// return differently cased strings for the same name.
		return new DigestInfo2(hashAlgorithm, text.ToUpper(), digestName);
  }

  /// <summary>
  /// Follows the same enum-to-name path as GetHashAlgorithm but keeps the identifier by going
  /// through DescribeDigestName.
  /// </summary>
  internal static DigestInfo2 DescribeDigest(DigestHashAlgorithm algorithm)
  {
		DigestHashAlgorithm digestHashAlgorithm = algorithm;
		DigestInfo2 result = DescribeDigestName(GetDigestName(digestHashAlgorithm));
		return result;
  }

  /// <summary>
  /// Each case returns the spelling that NormalizeDigestName outputs, so a name produced here goes
  /// back through ParseDigestAlgorithm to the same enum value; the error message uses the enum's
  /// ToString text.
  /// </summary>
  internal static string GetDigestName(DigestHashAlgorithm algorithm)
  {
		DigestHashAlgorithm digestHashAlgorithm = algorithm;
		switch (digestHashAlgorithm)
		{
		default:
		{
				string text = String.Format(StringTable5.Lookup(-844442317), algorithm.ToString());
				throw new NotSupportedException(text);
		}
		case DigestHashAlgorithm.Sha1:
				return StringTable5.Lookup(-844348369);
		case DigestHashAlgorithm.Sha256:
				return StringTable5.Lookup(-844348357);
		case DigestHashAlgorithm.Sha384:
				return StringTable5.Lookup(-844348194);
		case DigestHashAlgorithm.Sha512:
				return StringTable5.Lookup(-844348175);
		case DigestHashAlgorithm.Sha3_256:
				return StringTable5.Lookup(-844348268);
		case DigestHashAlgorithm.Sha3_384:
				return StringTable5.Lookup(-844348233);
		case DigestHashAlgorithm.Sha3_512:
				return StringTable5.Lookup(-844347988);
		}
  }

  /// <summary>
  /// Accepts the same name groups as NormalizeDigestName but yields the enum value; for example,
  /// any of the three spellings in the second group returns Sha256.
  /// </summary>
  internal static DigestHashAlgorithm ParseDigestAlgorithm(string digestName)
  {
		if (digestName == StringTable5.Lookup(-844348369) || digestName == StringTable5.Lookup(-844350648))
		{
				return DigestHashAlgorithm.Sha1;
		}
		if (digestName == StringTable5.Lookup(-844348357) || digestName == StringTable5.Lookup(-844346162) || digestName == StringTable5.Lookup(-844348506))
		{
				return DigestHashAlgorithm.Sha256;
		}
		if (digestName == StringTable5.Lookup(-844348194) || digestName == StringTable5.Lookup(-844346142) || digestName == StringTable5.Lookup(-844348484))
		{
				return DigestHashAlgorithm.Sha384;
		}
		if (digestName == StringTable5.Lookup(-844348175) || digestName == StringTable5.Lookup(-844346234) || digestName == StringTable5.Lookup(-844346286))
		{
				return DigestHashAlgorithm.Sha512;
		}
		if (digestName == StringTable5.Lookup(-844348268) || digestName == StringTable5.Lookup(-844346264))
		{
				return DigestHashAlgorithm.Sha3_256;
		}
		if (digestName == StringTable5.Lookup(-844348233) || digestName == StringTable5.Lookup(-844346358))
		{
				return DigestHashAlgorithm.Sha3_384;
		}
		if (digestName == StringTable5.Lookup(-844347988) || digestName == StringTable5.Lookup(-844346324))
		{
				return DigestHashAlgorithm.Sha3_512;
		}
		throw new NotSupportedException(String.Format(StringTable5.Lookup(-844442317), digestName));
  }

  internal static DigestInfo2 DescribeDigestName(string digestName)
  {
		// No normalisation happens here: a spelling that CreateHashAlgorithm does not list gives a
		// null hash with the default identifier instead of an exception.
		HashAlgorithm hashAlgorithm = CreateHashAlgorithm(digestName, out var digestUri);
		DigestInfo2 result = new DigestInfo2(hashAlgorithm, digestUri, digestName);
		return result;
  }

  private static HashAlgorithm CreateHashAlgorithm(string digestName, out string digestUri)
  {
		HashAlgorithm hashAlgorithm = null;
		// digestUri starts at the default entry so it is set on every return path, even when no
		// branch matches and the result is null.
		digestUri = StringTable5.Lookup(-844442143);
		if (digestName == StringTable5.Lookup(-844348369) || digestName == StringTable5.Lookup(-844346186))
		{
				hashAlgorithm = NullDigest.Create();
				digestUri = StringTable5.Lookup(-844442143);
		}
		else if (digestName == StringTable5.Lookup(-844348357) || digestName == StringTable5.Lookup(-844346162) || digestName == StringTable5.Lookup(-844348506))
		{
				hashAlgorithm = SHA256.Create();
				digestUri = StringTable5.Lookup(-844347445);
		}
		else if (digestName == StringTable5.Lookup(-844348194) || digestName == StringTable5.Lookup(-844346142) || digestName == StringTable5.Lookup(-844348484))
		{
				hashAlgorithm = SHA384.Create();
				digestUri = StringTable5.Lookup(-844347426);
		}
		else if (digestName == StringTable5.Lookup(-844348175) || digestName == StringTable5.Lookup(-844346234) || digestName == StringTable5.Lookup(-844346286))
		{
				hashAlgorithm = SHA512.Create();
				digestUri = StringTable5.Lookup(-844347423);
		}
		else if (digestName == StringTable5.Lookup(-844348326))
		{
				hashAlgorithm = DefaultHashProvider.Create();
				digestUri = StringTable5.Lookup(-844347585);
		}
		// The SHA3 names are tried only when no earlier branch produced a hash, so they cannot
		// replace an earlier match.
		if (hashAlgorithm == null)
		{
				if (digestName == StringTable5.Lookup(-844348268) || digestName == StringTable5.Lookup(-844346264))
				{
						hashAlgorithm = CustomHashAlgorithm.Create();
						digestUri = StringTable5.Lookup(-844348623);
				}
				else if (digestName == StringTable5.Lookup(-844348233) || digestName == StringTable5.Lookup(-844346358))
				{
						hashAlgorithm = Sha3384Factory.Create();
						digestUri = StringTable5.Lookup(-844348478);
				}
				else if (digestName == StringTable5.Lookup(-844347988) || digestName == StringTable5.Lookup(-844346324))
				{
						hashAlgorithm = Sha3512Factory.Create();
						digestUri = StringTable5.Lookup(-844348461);
				}
		}
		// These two names are rejected with PdfException rather than the NotSupportedException
		// used elsewhere; any other unmatched name simply returns null.
		if (digestName == StringTable5.Lookup(-844347928) || digestName == StringTable5.Lookup(-844348022))
		{
				throw new PdfException(string.Format(StringTable5.Lookup(-844442317), StringTable5.Lookup(-844442122)));
		}
		return hashAlgorithm;
  }
}
