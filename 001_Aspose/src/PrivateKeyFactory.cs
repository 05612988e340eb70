/*
 * Turns encoded private-key info into key objects, and encodes keys into password-protected form.
 * The byte, stream and password entry points all build the key info and hand it to
 * ParsePrivateKeyInfo. That method reads the algorithm identifier, tests it against a fixed series
 * of OIDs and lookup tables, and returns from the first match. Each branch reads the algorithm
 * parameters from the identifier's parent and the secret from the body, choosing raw octets, an
 * integer or a nested structure by length or type. An identifier that matches nothing raises
 * EncodeException.
 */
using System;
using System.IO;
using Org.BouncyCastle.Math;

internal static class PrivateKeyFactory
{
	public static FlagOperand ParsePrivateKey(byte[] data)
	{
		return PrivateKeyFactory.ParsePrivateKeyInfo(EncryptedKeyInfo.FromObject(data));
	}

	public static FlagOperand ParsePrivateKeyStream(Stream stream)
	{
		// Reads one encoded object from the stream and parses it as key info.
		return PrivateKeyFactory.ParsePrivateKeyInfo(EncryptedKeyInfo.FromObject(BinaryObject.ReadFrom(stream)));
	}

	/// <summary>
	/// The branches are tried from top to bottom and the first OID match returns, so moving a test
	/// can change which builder handles an OID.
	/// </summary>
	public static FlagOperand ParsePrivateKeyInfo(EncryptedKeyInfo keyInfo)
	{
		FunctionWrapper algorithm = keyInfo.GetSource();
		ObjectIdentifier oid = algorithm.GetExpression();
		// These four OIDs take every curve field from the body; the algorithm parameters are not
		// read.
		if (oid.IsSameAs((BinaryObject)ChartRecordKeys.ChartKey002) || oid.IsSameAs((BinaryObject)CipherFamily.DhKeyOid) || oid.IsSameAs((BinaryObject)ChartRecordKeys.ChartKey011) || oid.IsSameAs((BinaryObject)ChartRecordKeys.ChartKey008))
		{
			ParameterSource source = ParameterSource.FromObject(keyInfo.GetBodyName());
			return new DomainParameterSet(source.GetCurveA(), source.GetCurveB(), source.GetCurveP(), source.GetCurveGx(), source.GetCurveGy(), source.GetCurveN(), source.GetCurveH(), source.GetCurveS());
		}
		if (oid.IsSameAs((BinaryObject)ChartRecordKeys.ChartKey019))
		{
			// The parameters come from the identifier's parent and the secret integer from the
			// body. A missing third number passes 0 as the length, and the third BigInteger
			// argument is always null.
			SignatureValues values = SignatureValues.FromObject(algorithm.GetParent());
			Asn1Integer keyValue = (Asn1Integer)keyInfo.GetBodyName();
			BigInteger third = values.GetThirdNumber();
			int bitLength = third == null ? 0 : third.GetIntValue();
			DsaParameters parameters = new DsaParameters(values.GetFirstNumber(), values.GetSecondNumber(), (BigInteger)null, bitLength);
			return new BigIntKeyParameters(keyValue.GetValue(), parameters, oid);
		}
		if (oid.IsSameAs((BinaryObject)CoreMembers.ElGamalKeyOid))
		{
			EcKeyFactory parameters = EcKeyFactory.FromObject(algorithm.GetParent());
			// P and G come from the parameters, and the secret comes from the body integer.
			return new ElGamalKeyResult(((Asn1Integer)keyInfo.GetBodyName()).GetValue(), new DsaDomainParameters(parameters.GetP(), parameters.GetG()));
		}
		if (oid.IsSameAs((BinaryObject)AttributeKeyProvider.DsaKeyOid))
		{
			Asn1Integer keyValue = (Asn1Integer)keyInfo.GetBodyName();
			WritableContent encoded = algorithm.GetParent();
			// The parameters are optional; with no parent, the key is built with null parameters.
			DsaParameters2 parameters = null;
			if (encoded != null)
			{
				RsaPublicData data = RsaPublicData.FromObject(encoded.Open());
				parameters = new DsaParameters2(data.GetP(), data.GetQ(), data.GetG());
			}
			return new BigIntegerKey3(keyValue.GetValue(), parameters);
		}
		if (oid.IsSameAs((BinaryObject)AttributeKeyProvider.DomainKeyOid))
		{
			PublicKeyInfo keyValue = PublicKeyInfo.FromObject(keyInfo.GetBodyName());
			EcDomain2 domain = EcDomain2.FromSource(SourceAdapter2.FromObject(algorithm.GetParent()));
			// The secret is the body's key value and the domain comes from the parent; the name
			// string is looked up in the string table.
			return new EcDomain(StringTable.GetString(-301454110), keyValue.GetKeyValue(), domain);
		}
		if (oid.IsSameAs((BinaryObject)PropertyKeys.EcKeyOid) || oid.IsSameAs((BinaryObject)FontFormat.KeyOidB) || oid.IsSameAs((BinaryObject)FontFormat.KeyOidA))
		{
			// The parent is opened once and read both as a value pair and as a sequence.
			BinaryObject parameters = algorithm.GetParent().Open();
			ValuePair4 pair = ValuePair4.FromObject(parameters);
			DeclaringTypeSymbol domain = null;
			BigInteger d;
			Asn1Collection sequence = parameters as Asn1Collection;
			// A sequence of two or three elements names a curve: its first value is looked up in
			// the registry, and an unknown curve throws ArgumentException.
			if (sequence != null && (sequence.Count == 2 || sequence.Count == 3))
			{
				DomainParameters6 curve = NamedCurveRegistry.GetCurve(pair.GetLeft());
				if (curve == null)
				{
					throw new ArgumentException(StringTable.GetString(-301596972));
				}
				domain = new DeclaringTypeSymbol(new KeyParameters2(pair.GetLeft(), curve), pair.GetLeft(), pair.GetRight(), pair.GetExtra());
				int length = keyInfo.GetBodyCount();
				// A body of exactly 32 or 64 bytes is taken as the raw secret and read as a
				// non-negative number. Any other length is decoded as an integer, or else as an
				// octet string.
				if (length == 32 || length == 64)
				{
					d = new BigInteger(1, keyInfo.GetBody().GetOctets(), false);
				}
				else
				{
					BinaryObject body = keyInfo.GetBodyName();
					Asn1Integer integer = body as Asn1Integer;
					if (integer != null)
					{
						d = integer.GetPositiveValue();
					}
					else
					{
						d = new BigInteger(1, BodyBlock.FromObject(body).GetOctets(), false);
					}
				}
			}
			else
			{
				// Otherwise the parameters are read as an explicit domain; when IsJvfSource is
				// true, no domain is built and it stays null.
				SourceAdapter2 source = SourceAdapter2.FromObject(parameters);
				if (!source.IsJvfSource())
				{
					domain = new DeclaringTypeSymbol(EcDomain2.FromSource(source), pair.GetLeft(), pair.GetRight(), pair.GetExtra());
				}
				BinaryObject body = keyInfo.GetBodyName();
				// In this path an integer body uses GetValue rather than GetPositiveValue, and a
				// non-integer body is parsed as key info to get its key value.
				Asn1Integer integer = body as Asn1Integer;
				if (integer != null)
				{
					d = integer.GetValue();
				}
				else
				{
					d = PublicKeyInfo.FromObject(body).GetKeyValue();
				}
			}
			// The domain from either path is wrapped again with the same pair fields before the
			// key is built.
			return new EcDomain(StringTable.GetString(-301765442), d, (EcDomain2)new DeclaringTypeSymbol((KeyParameters2)domain, pair.GetLeft(), pair.GetRight(), pair.GetExtra()));
		}
		if (oid.IsSameAs((BinaryObject)PropertyKeys.EdKeyOid))
		{
			// The parameters supply only the pair's first value. The secret is a positive integer,
			// or for a non-integer body, octets read as a non-negative number.
			ValuePair4 pair = ValuePair4.FromObject(algorithm.GetParent());
			BinaryObject body = keyInfo.GetBodyName();
			BigInteger value;
			if (body is Asn1Integer)
			{
				value = Asn1Integer.FromObject(body).GetPositiveValue();
			}
			else
			{
				value = new BigInteger(1, BodyBlock.FromObject(body).GetOctets(), false);
			}
			return new ParameterSymbol(value, pair.GetLeft());
		}
		if (oid.IsSameAs((BinaryObject)FlagMembers.FirstOid) || oid.IsSameAs((BinaryObject)RsaAlgorithms.AlternateKeyOid))
		{
			// A body whose count equals the fixed key size is used directly; otherwise the body is
			// decoded as an octet string.
			if (Key32.KeySize == keyInfo.GetBodyCount())
			{
				return new Key32(keyInfo.GetBody().GetOctets());
			}
			return new Key32(PrivateKeyFactory.ReadOctets(keyInfo));
		}
		if (oid.IsSameAs((BinaryObject)FlagMembers.SecondOid))
		{
			if (WriterTarget.KeySize == keyInfo.GetBodyCount())
			{
				return new WriterTarget(keyInfo.GetBody().GetOctets());
			}
			return new WriterTarget(PrivateKeyFactory.ReadOctets(keyInfo));
		}
		if (oid.IsSameAs((BinaryObject)FlagMembers.ThirdOid) || oid.IsSameAs((BinaryObject)TokenTable.NameTokenDerived))
		{
			// These OIDs always unwrap the body as an octet string.
			return new CryptoKeyBlock(PrivateKeyFactory.ReadOctets(keyInfo));
		}
		if (oid.IsSameAs((BinaryObject)FlagMembers.FourthOid))
		{
			return new ClientOptions(PrivateKeyFactory.ReadOctets(keyInfo));
		}
		// KeyOidA and KeyOidB are also tested by the earlier elliptic-curve branch, which returns
		// first, so only KeyOidC and KeyOidD reach this one. Parsing follows that branch, but it
		// re-reads the parent from the key info and builds the key without a name string.
		if (oid.IsSameAs((BinaryObject)FontFormat.KeyOidA) || oid.IsSameAs((BinaryObject)FontFormat.KeyOidB) || oid.IsSameAs((BinaryObject)FontFormat.KeyOidC) || oid.IsSameAs((BinaryObject)FontFormat.KeyOidD))
		{
			ValuePair4 pair = ValuePair4.FromObject(keyInfo.GetSource().GetParent());
			DeclaringTypeSymbol domain = null;
			BigInteger d;
			BinaryObject parameters = keyInfo.GetSource().GetParent().Open();
			if (parameters is Asn1Collection && (Asn1Collection.FromObject(parameters).Count == 2 || Asn1Collection.FromObject(parameters).Count == 3))
			{
				DomainParameters6 curve = NamedCurveRegistry.GetCurve(pair.GetLeft());
				domain = new DeclaringTypeSymbol(new KeyParameters2(pair.GetLeft(), curve), pair.GetLeft(), pair.GetRight(), pair.GetExtra());
				int length = keyInfo.GetBodyCount();
				if (length == 32 || length == 64)
				{
					d = new BigInteger(1, keyInfo.GetBody().GetOctets(), false);
				}
				else
				{
					WritableContent body = keyInfo.GetBodyName();
					Asn1Integer integer = Asn1Integer.FromItem(body);
					if (integer != null)
					{
						d = integer.GetPositiveValue();
					}
					else
					{
						d = new BigInteger(1, BodyBlock.FromObject(body).GetOctets(), false);
					}
				}
			}
			else
			{
				SourceAdapter2 source = SourceAdapter2.FromObject(keyInfo.GetSource().GetParent());
				if (!source.IsJvfSource())
				{
					domain = new DeclaringTypeSymbol(EcDomain2.FromSource(source), pair.GetLeft(), pair.GetRight(), pair.GetExtra());
				}
				WritableContent body = keyInfo.GetBodyName();
				Asn1Integer integer = Asn1Integer.FromItem(body);
				if (integer != null)
				{
					d = integer.GetValue();
				}
				else
				{
					d = PublicKeyInfo.FromObject(body).GetKeyValue();
				}
			}
			return new EcDomain(d, (EcDomain2)new DeclaringTypeSymbol((KeyParameters2)domain, pair.GetLeft(), pair.GetRight(), pair.GetExtra()));
		}
		// Table-driven family. A body whose length equals the variant's header length is a seed,
		// and one equal to its capacity is the full encoding. Any other length is parsed as a
		// nested structure.
		AlgorithmId2 algorithmId = default(AlgorithmId2);
		if (AlgorithmId2.ByKey.TryGetValue(oid, out algorithmId))
		{
			BodyBlock body = keyInfo.GetBody();
			int length = body.GetLength();
			KeyVariant variant = algorithmId.GetKind();
			if (length == variant.GetHeaderLength())
			{
				return EncodingTables2.FromSeed(algorithmId, body.GetOctets());
			}
			if (length == variant.GetCapacity())
			{
				return EncodingTables2.FromEncoding(algorithmId, body.GetOctets());
			}
			// In the nested form, a tag matching 0 holds the seed, a plain octet string holds the
			// encoding, and a two-element sequence holds both; the seed is expanded and compared
			// with the stored encoding. Every exception here is caught, including the mismatch
			// thrown below, so callers see only the unsupported-encoding exception after the
			// block; other tags or sequence sizes end there too.
			try
			{
				BinaryObject inner = BinaryObject.FromBytes(body.GetOctets());
				CellRangeExpression tagged = inner as CellRangeExpression;
				if (tagged != null)
				{
					if (tagged.MatchesColumn(0))
					{
						byte[] seed = BodyBlock.FromTagged(tagged, false).GetOctets();
						return EncodingTables2.FromSeed(algorithmId, seed);
					}
				}
				else
				{
					BodyBlock octets = inner as BodyBlock;
					if (octets != null)
					{
						return EncodingTables2.FromEncoding(algorithmId, octets.GetOctets());
					}
					Asn1Collection both = inner as Asn1Collection;
					if (both != null && both.Count == 2)
					{
						byte[] seed = BodyBlock.FromObject(both[0]).GetOctets();
						byte[] expanded = BodyBlock.FromObject(both[1]).GetOctets();
						EncodingTables2 key = EncodingTables2.FromSeed(algorithmId, seed, EncodingTables2.SeedMode.Both);
						if (!ArrayCopier.AreEqual(key.GetEncoded(), expanded))
						{
							throw new ArgumentException("seed hash mismatch for parameter set " + algorithmId.GetName() + " (possible algorithm mismatch)");
						}
						return key;
					}
				}
			}
			catch
			{
			}
			throw new ArgumentException("unsupported key encoding for HashSLH-DSA parameter set " + algorithmId.GetName() + " (possible algorithm mismatch)");
		}
		LookupKey lookupKey = default(LookupKey);
		if (LookupKey.ByScope.TryGetValue(oid, out lookupKey))
		{
			// Same shape as the previous family, except that a seed is recognised by a fixed
			// length of 64 bytes and the encoding by the engine's private key length.
			BodyBlock body = keyInfo.GetBody();
			int length = body.GetLength();
			if (length == 64)
			{
				return CipherInput.FromSeed(lookupKey, body.GetOctets());
			}
			if (length == lookupKey.Owner().GetEngine().GetPrivateKeyLength())
			{
				return CipherInput.FromEncoding(lookupKey, body.GetOctets());
			}
			try
			{
				BinaryObject inner = BinaryObject.FromBytes(body.GetOctets());
				CellRangeExpression tagged = inner as CellRangeExpression;
				if (tagged != null)
				{
					if (tagged.MatchesColumn(0))
					{
						byte[] seed = BodyBlock.FromTagged(tagged, false).GetOctets();
						return CipherInput.FromSeed(lookupKey, seed);
					}
				}
				else
				{
					BodyBlock octets = inner as BodyBlock;
					if (octets != null)
					{
						return CipherInput.FromEncoding(lookupKey, octets.GetOctets());
					}
					Asn1Collection both = inner as Asn1Collection;
					if (both != null && both.Count == 2)
					{
						byte[] seed = BodyBlock.FromObject(both[0]).GetOctets();
						byte[] expanded = BodyBlock.FromObject(both[1]).GetOctets();
						CipherInput key = CipherInput.FromSeed(lookupKey, seed, CipherInput.CipherMode.Both);
						if (!ArrayCopier.AreEqual(key.GetEncoded(), expanded))
						{
							throw new ArgumentException("seed hash mismatch for parameter set " + lookupKey.Name() + " (possible algorithm mismatch)");
						}
						return key;
					}
				}
			}
			catch
			{
			}
			throw new ArgumentException("unsupported key encoding for HashSLH-DSA parameter set " + lookupKey.Name() + " (possible algorithm mismatch)");
		}
		ExtendedFormatTable format = default(ExtendedFormatTable);
		if (ExtendedFormatTable.ByOid.TryGetValue(oid, out format))
		{
			// A body of exactly the spec's key length is the raw key, and a longer one is tried as
			// a wrapped octet string. A shorter body or a failed unwrap throws.
			int keyLength = format.GetSpec().GetKeyLength();
			BodyBlock body = keyInfo.GetBody();
			int length = body.GetLength();
			if (length == keyLength)
			{
				return WriteStream.Create(format, body.GetOctets());
			}
			if (length > keyLength)
			{
				try
				{
					BodyBlock octets = BinaryObject.FromBytes(body.GetOctets()) as BodyBlock;
					if (octets != null)
					{
						return WriteStream.Create(format, octets.GetOctets());
					}
				}
				catch
				{
				}
			}
			throw new ArgumentException("unsupported key encoding for HashSLH-DSA parameter set " + format.GetName() + " (possible algorithm mismatch)");
		}
		// Reached only when no branch matched the OID.
		throw new EncodeException("unsupported OID ");
	}

	/// <summary>
	/// Decodes the body as an octet string and returns its contents.
	/// </summary>
	private static byte[] ReadOctets(EncryptedKeyInfo keyInfo)
	{
		return BodyBlock.FromObject(keyInfo.GetBodyName()).GetOctets();
	}

	public static FlagOperand ParseEncryptedKey(char[] password, CertificateContainer container)
	{
		// SignatureHelper.Sign turns the password and the container into key info, which is then
		// parsed like unprotected input.
		return PrivateKeyFactory.ParsePrivateKeyInfo(SignatureHelper.Sign(password, container));
	}

	public static FlagOperand ParseEncryptedKeyBytes(char[] password, byte[] data)
	{
		return PrivateKeyFactory.ParseEncryptedKey(password, CertificateContainer.FromObject(data));
	}

	public static FlagOperand ParseEncryptedKeyStream(char[] password, Stream stream)
	{
		return PrivateKeyFactory.ParseEncryptedKey(password, CertificateContainer.FromObject(BinaryObject.ReadFrom(stream)));
	}

	/// <summary>
	/// Both overloads build the protected form through ReaderFactory3, one from an OID and one from
	/// an algorithm name, and return its encoding; the salt and iterationCount are passed through
	/// to it.
	/// </summary>
	public static byte[] EncodeEncryptedKey(ObjectIdentifier algorithm, char[] password, byte[] salt, int iterationCount, FlagOperand key)
	{
		return ReaderFactory3.CreateFromSource(algorithm, password, salt, iterationCount, key).ToBytes();
	}

	public static byte[] EncodeEncryptedKey(string algorithm, char[] password, byte[] salt, int iterationCount, FlagOperand key)
	{
		return ReaderFactory3.CreateFromPath(algorithm, password, salt, iterationCount, key).ToBytes();
	}
}
