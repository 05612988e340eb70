/*
 * Produces and checks two-number signatures (r, s) over curve parameters. Configure must run
 * first: it stores an EcDomain for signing or a NamedReference for checking. For signing it may
 * also set up a random source for the k generator. Split draws k candidates until both r and s
 * pass the nonzero test. Verify range-checks the pair and recomputes a point from the base and
 * public points.
 */
using Org.BouncyCastle.Math;

internal sealed class Deflater : IEncodedInteger
{
	protected readonly IPrimeGenerator kGenerator;

	protected NamedItemBase keyParameters;

	protected RandomSource3 deterministicK;

	public Deflater()
	{
		kGenerator = new RandomScalarGenerator();
	}

	public Deflater(IPrimeGenerator A_0)
	{
		kGenerator = A_0;
	}

	public string Text()
	{
		return StringTable.xjd(-301779965);
	}

	public void Configure(bool A_0, CipherParameters A_1)
	{
		if (A_0)
		{
			A_1 = KeyConverter2.akhe(A_1, out var A_2);
			if (!(A_1 is EcDomain ecDomain))
			{
				throw new CustomException(StringTable.xjd(-301845408));
			}
			keyParameters = ecDomain;
			// A random source is created only when the generator returns false from
			// IsProbablePrime; otherwise deterministicK stays null.
			deterministicK = DeriveDeterministicK(!kGenerator.IsProbablePrime(), A_2);
		}
		else
		{
			if (!(A_1 is NamedReference namedReference))
			{
				throw new CustomException(StringTable.xjd(-301845058));
			}
			keyParameters = namedReference;
			deterministicK = null;
		}
	}

	public BigInteger Value()
	{
		return keyParameters.bhky().atjc();
	}

	public BigInteger[] Split(byte[] A_0)
	{
		EcDomain2 domain = keyParameters.bhky();
		BigInteger order = domain.atjc();
		BigInteger hash = TruncateHash(order, A_0);
		BigInteger key = ((EcDomain)keyParameters).GetKeyValue();
		// A generator that returns true is seeded from the order, the private value and the
		// message bytes; any other generator gets the order and the random source from Configure.
		if (kGenerator.IsProbablePrime())
		{
			kGenerator.Verify(order, key, A_0);
		}
		else
		{
			kGenerator.Generate(order, deterministicK);
		}
		IMultiplier multiplier = CreateRandomSource();
		BigInteger r;
		BigInteger s;
		// A new k is drawn whenever r or s fails the cjlm() nonzero test, so the loop ends only
		// when both values are usable.
		while (true)
		{
			BigInteger k = kGenerator.Candidate();
			r = multiplier.txd(domain.atjb(), k).acdh().accy().ToBigInteger()
				.cjlc(order);
			if (r.cjlm() == 0)
			{
				continue;
			}
			s = BigIntegerGenerator.ModInverse(order, k).cjln(hash.cjky(key.cjln(r)))
				.cjlc(order);
			if (s.cjlm() != 0)
			{
				break;
			}
		}
		return new BigInteger[2] { r, s };
	}

	public bool Verify(byte[] A_0, BigInteger A_1, BigInteger A_2)
	{
		BigInteger order = keyParameters.bhky().atjc();
		// If either value gives cjlm() below 1 or is not below the order, it is refused before any
		// point arithmetic.
		if (A_1.cjlm() < 1 || A_2.cjlm() < 1 || A_1.CompareTo(order) >= 0 || A_2.CompareTo(order) >= 0)
		{
			return false;
		}
		BigInteger hash = TruncateHash(order, A_0);
		BigInteger inverse = BigIntegerGenerator.TryModInverse(order, A_2);
		BigInteger u1 = hash.cjln(inverse).cjlc(order);
		BigInteger u2 = A_1.cjln(inverse).cjlc(order);
		IPoint basePoint = keyParameters.bhky().atjb();
		IPoint publicPoint = ((NamedReference)keyParameters).GetReference();
		IPoint point = PointMath.TwinMultiply(basePoint, u1, publicPoint, u2);
		if (point.acdi())
		{
			return false;
		}
		Curve curve = point.accw();
		if (curve != null)
		{
			BigInteger cofactor = curve.GetCofactor();
			if (cofactor != null && cofactor.CompareTo(BigInteger.cjkj) <= 0)
			{
				FieldElement2 denominator = SelectPointAt(curve.GetCoordinateSystem(), point);
				if (denominator != null && !denominator.IsZero())
				{
					FieldElement2 x = point.acda();
					while (curve.IsValidCoordinate(A_1))
					{
						if (curve.CreatePoint(A_1).Multiply(denominator).EqualsElement(x))
						{
							return true;
						}
						A_1 = A_1.cjky(order);
					}
					return false;
				}
			}
		}
		BigInteger affineX = point.acdh().accy().ToBigInteger();
		return affineX.cjlc(order).Equals(A_1);
	}

	/// <summary>
	/// When the order's cjlc() count is below the hash's bit count, the value goes through cjlj
	/// with the difference. For example, a 64-byte hash (512 bits) against a count of 256 uses 256.
	/// </summary>
	protected BigInteger TruncateHash(BigInteger A_0, byte[] A_1)
	{
		int num = A_1.Length * 8;
		BigInteger bigInteger = new BigInteger(1, A_1);
		if (A_0.cjlc() < num)
		{
			bigInteger = bigInteger.cjlj(num - A_0.cjlc());
		}
		return bigInteger;
	}

	protected IMultiplier CreateRandomSource()
	{
		return new SecureRandomSource();
	}

	/// <summary>
	/// Coordinate systems 1, 6 and 7 return the point's accu(0) element, and 2–4 return its square.
	/// Any other system returns null, which sends Verify to the affine comparison.
	/// </summary>
	protected FieldElement2 SelectPointAt(int A_0, IPoint A_1)
	{
		switch (A_0)
		{
		case 1:
		case 6:
		case 7:
			return A_1.accu(0);
		case 2:
		case 3:
		case 4:
			return A_1.accu(0).Square();
		default:
			return null;
		}
	}

	protected RandomSource3 DeriveDeterministicK(bool A_0, RandomSource3 A_1)
	{
		if (A_0)
		{
			return QueryFactory.Create(A_1);
		}
		return null;
	}
}
