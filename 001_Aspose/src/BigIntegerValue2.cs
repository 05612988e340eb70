/*
 * Holds a BouncyCastle BigInteger modulus and a bit length on top of the random source and
 * strength given to RecordBase3. Equals and GetHashCode look only at the modulus and bit length,
 * so instances with different random sources can still be equal.
 */
using Org.BouncyCastle.Math;

internal sealed class BigIntegerValue2 : RecordBase3 {
	private readonly BigInteger modulus;
	private readonly int bitLength;

	public BigIntegerValue2(BigInteger modulus, RandomSource3 random, int strength, int bitLength) : base(random, strength) {
		this.modulus = modulus;
		this.bitLength = bitLength;
	}

	public BigInteger Modulus() {
		return modulus;
	}

	public int BitLength() {
		return bitLength;
	}

	public override bool Equals(object obj) {
		BigIntegerValue2 other = obj as BigIntegerValue2;
		if (other == null) {
			return false;
		}
		return bitLength == other.bitLength && modulus.Equals(other.modulus);
	}

	public override int GetHashCode() {
		return bitLength.GetHashCode() ^ modulus.GetHashCode();
	}
}
