/*
 * Abstract elliptic-curve base built on BouncyCastle BigInteger values. Subclasses supply the
 * field size, element creation, affine and projective point construction, decompression and the
 * point at infinity. This class builds on those to size encodings, decode prefixed byte encodings,
 * validate and import points, and batch-normalize and batch-encode point arrays. A point counts as
 * belonging to a curve when its accw() returns that same instance, and the Check methods reject
 * anything else before per-point state is touched. Named StateBase entries live in lazily created
 * dictionaries, one per curve and one per point in accs, each read and updated under a lock on
 * that dictionary.
 */
using Org.BouncyCastle.Math;
using System;
using System.Collections.Generic;
internal abstract class Curve
{
    /// <summary>
    /// Bit length of the field; GetEncodedLength rounds it up to whole bytes.
    /// </summary>
    public abstract int GetFieldSize();

    public abstract FieldElement2 CreatePoint(BigInteger x);

    public abstract bool IsValidCoordinate(BigInteger x);

    public abstract FieldElement2 CreatePoint(RandomSource3 x);

    public abstract FieldElement2 DecodeFieldPoint(RandomSource3 x);

    protected abstract Curve CloneCurve();

    protected internal abstract IPoint CreateAffinePoint(FieldElement2 x, FieldElement2 y);

    protected internal abstract IPoint CreateProjectivePoint(FieldElement2 x, FieldElement2 y, FieldElement2[] zs);

    public abstract IPoint GetInfinity();

    /// <summary>
    /// DecodePoint passes the low bit of prefix 2 or 3 as ybit, together with the unsigned x value.
    /// </summary>
    protected abstract IPoint DecompressPoint(int ybit, BigInteger x1);

    /// <summary>
    /// Field given to the constructor; GetCurve returns it, and IsEqualTo and GetHashCode use it
    /// first.
    /// </summary>
    protected readonly IFieldElement Curve2;

    /// <summary>
    /// Together with Infinity, one of the two elements that IsEqualTo and GetHashCode compare by
    /// BigInteger value; both must be set before those run, since they call ToBigInteger on them.
    /// </summary>
    protected FieldElement2 Generator;

    protected FieldElement2 Infinity;

    /// <summary>
    /// Order and Cofactor take no part in equality or hashing.
    /// </summary>
    protected BigInteger Order;

    protected BigInteger Cofactor;

    /// <summary>
    /// NormalizeRange returns early for values 0 and 5 and normalizes for every other value.
    /// </summary>
    protected int CoordinateSystem;

    /// <summary>
    /// When this also implements IValueSplitter, CreateMultiplier builds a cai multiplier from it.
    /// </summary>
    protected IPointCodec Parameters;

    /// <summary>
    /// Filled lazily by GetMultiplier unless a subclass assigns it first.
    /// </summary>
    protected IMultiplier Multiplier;

    /// <summary>
    /// Curve-wide entries for GetOrCreateEntry, created on first use under lock(this).
    /// </summary>
    private IDictionary<string, StateBase> namedEntries;

    protected Curve(IFieldElement field)
    {
        Curve2 = field;
    }

    /// <summary>
    /// Allocates a new array holding 0 through 7 on each call, so callers may modify it.
    /// </summary>
    public static int[] GetBitPositions()
    {
        return new int[] { 0, 1, 2, 3, 4, 5, 6, 7 };
    }

    /// <summary>
    /// Captures the fields as they are now; Multiplier may still be null, because GetMultiplier is
    /// not called here.
    /// </summary>
    public virtual CurveConfig GetConfig()
    {
        return new CurveConfig(this, CoordinateSystem, Parameters, Multiplier);
    }

    /// <summary>
    /// Bytes per coordinate, rounding bits up: 256 bits give (256+7)/8 = 32, and 521 bits give 66.
    /// </summary>
    public virtual int GetEncodedLength()
    {
        return (GetFieldSize() + 7) / 8;
    }

    /// <summary>
    /// One prefix byte plus one coordinate when compressed, or two when not: a 256-bit field gives
    /// 33 or 65 bytes.
    /// </summary>
    public virtual int GetEncodedSize(bool compressed)
    {
        int num = GetEncodedLength();
        if (!compressed)
        {
            return 1 + num * 2;
        }
        return 1 + num;
    }

    /// <summary>
    /// Throws ArgumentException when the new point's acdj() check returns false; DecodePoint relies
    /// on this for prefixes 4, 6 and 7.
    /// </summary>
    public virtual IPoint CreateValidatedPoint(BigInteger x, BigInteger y)
    {
        IPoint o = CreateRawPoint(x, y);
        if (!o.acdj())
        {
            throw new ArgumentException(StringTable.xjd(-301853439));
        }
        return o;
    }

    /// <summary>
    /// Converts each value with CreatePoint and builds an affine point with no check.
    /// </summary>
    public virtual IPoint CreateRawPoint(BigInteger x, BigInteger y)
    {
        return CreateAffinePoint(CreatePoint(x), CreatePoint(y));
    }

    protected virtual IMultiplier CreateMultiplier()
    {
        if (Parameters is IValueSplitter splitter)
        {
            return new cai(this, splitter);
        }
        return new FieldExponentiation();
    }

    public virtual bool IsZero(int flag)
    {
        return flag == 0;
    }

    /// <summary>
    /// Returns null when the point has no accs dictionary yet or the name is absent, and never
    /// creates one. The accs reference is read under the point's lock, then looked up under the
    /// dictionary's own lock, the same locks SetNamedEntry takes.
    /// </summary>
    public virtual StateBase GetNamedEntry(IPoint point, string name)
    {
        CheckPoint(point);
        IDictionary<string, StateBase> lAccumulatedCoords;
        lock (point)
        {
            lAccumulatedCoords = point.accs;
        }
        if (lAccumulatedCoords == null)
        {
            return null;
        }
        lock (lAccumulatedCoords)
        {
            return lAccumulatedCoords.TryGetValue(name, out var value) ? value : null;
        }
    }

    /// <summary>
    /// The mapper gets the stored entry, or null, and returns the one to keep. The dictionary is
    /// written only when that reference differs, so returning the input leaves storage unchanged.
    /// Lookup, resolve and store all run under one lock on the dictionary, so concurrent callers
    /// for a key are serialized.
    /// </summary>
    internal virtual StateBase GetOrCreateEntry(string key, IMapper mapper)
    {
        IDictionary<string, StateBase> lAccumulatedCoords;
        lock (this)
        {
            lAccumulatedCoords = namedEntries;
            if (lAccumulatedCoords == null)
            {
                IDictionary<string, StateBase> dictionary = new Dictionary<string, StateBase>();
                lAccumulatedCoords = dictionary;
                namedEntries = dictionary;
            }
        }
        lock (lAccumulatedCoords)
        {
            StateBase ecurve_Coord = lAccumulatedCoords.TryGetValue(key, out var value) ? value : null;
            StateBase eCurve_Coord = mapper.Resolve(ecurve_Coord);
            if (eCurve_Coord != ecurve_Coord)
            {
                lAccumulatedCoords[key] = eCurve_Coord;
            }
            return eCurve_Coord;
        }
    }

    /// <summary>
    /// Uses the same resolve-and-store steps as GetOrCreateEntry but on the point's own accs, which
    /// is created under the point's lock when absent, after CheckPoint confirms the point is on
    /// this curve.
    /// </summary>
    public virtual StateBase SetNamedEntry(IPoint point, string name, IMapper mapper)
    {
        CheckPoint(point);
        IDictionary<string, StateBase> dictionary;
        lock (point)
        {
            dictionary = point.accs;
            if (dictionary == null)
            {
                Dictionary<string, StateBase> dictionary2 = new Dictionary<string, StateBase>();
                dictionary = dictionary2;
                point.accs = dictionary2;
            }
        }
        lock (dictionary)
        {
            StateBase eCurve_Coord = (dictionary.TryGetValue(name, out StateBase value) ? value : null);
            StateBase eCurve_Coord2 = mapper.Resolve(eCurve_Coord);
            if (eCurve_Coord2 != eCurve_Coord)
            {
                dictionary[name] = eCurve_Coord2;
            }
            return eCurve_Coord2;
        }
    }

    /// <summary>
    /// A point from this curve is returned as is, and one whose acdi() is true becomes this curve's
    /// GetInfinity(). Any other point passes through acdh() and is rebuilt from acda() and ldu()
    /// through CreateRawPoint, so it is not validated against this curve.
    /// </summary>
    public virtual IPoint ImportPoint(IPoint point)
    {
        if (this == point.accw())
        {
            return point;
        }
        if (point.acdi())
        {
            return GetInfinity();
        }
        point = point.acdh();
        return CreateRawPoint(point.acda().ToBigInteger(), point.ldu().ToBigInteger());
    }

    public virtual void Normalize(IPoint[] points)
    {
        NormalizeRange(points, 0, points.Length, null);
    }

    public virtual void NormalizeRange(IPoint[] points, int offset, int count, FieldElement2 scale)
    {
        CheckPointRange(points, offset, count);
        // Coordinate systems 0 and 5 leave the points unchanged, and reject a non-null scale.
        switch (GetCoordinateSystem())
        {
        case 0:
        case 5:
            if (scale != null)
            {
                throw new ArgumentException(StringTable.xjd(-301853343), StringTable.xjd(-301831494));
            }
            return;
        }
        // array collects one element per chosen point, array2 records that point's index, and num
        // counts them.
        FieldElement2[] array = new FieldElement2[count];
        int[] array2 = new int[count];
        int num = 0;
        for (int j = 0; j < count; j++)
        {
            IPoint eCurve_ECPoint = points[offset + j];
            // Null slots are always skipped, and points with acdg() true are skipped unless a
            // scale is given. Example: [P, null, Q] with only Q's acdg() true and scale null
            // collects P alone, so num is 1 and array2[0] is offset.
            if (eCurve_ECPoint != null && (scale != null || !eCurve_ECPoint.acdg()))
            {
                array[num] = eCurve_ECPoint.accu(0);
                array2[num++] = offset + j;
            }
        }
        // With nothing collected, the array is left untouched.
        if (num != 0)
        {
            // Inverts all collected elements in one batch call together with scale, then rebuilds
            // each point from its result at its original index.
            PointMath.InvertBatchWith(array, 0, num, scale);
            for (int k = 0; k < num; k++)
            {
                int num2 = array2[k];
                points[num2] = points[num2].accu(array[k]);
            }
        }
    }

    public virtual IFieldElement GetCurve()
    {
        return Curve2;
    }

    public virtual FieldElement2 GetGenerator()
    {
        return Generator;
    }

    public virtual FieldElement2 GetInfinityPoint()
    {
        return Infinity;
    }

    public virtual BigInteger GetOrder()
    {
        return Order;
    }

    public virtual BigInteger GetCofactor()
    {
        return Cofactor;
    }

    public virtual int GetCoordinateSystem()
    {
        return CoordinateSystem;
    }

    /// <summary>
    /// Writes each point's acdc() and then acdd() into one flat buffer of 2*count*num bytes, so
    /// point i starts at byte 2*i*num. With a 256-bit field and 4 points, the buffer is 256 bytes.
    /// The range and curve membership are not checked here.
    /// </summary>
    public virtual ICurveMultiplier EncodeBatch(IPoint[] points, int offset, int count)
    {
        int num = GetEncodedLength();
        byte[] array = new byte[count * num * 2];
        int position = 0;
        for (int i = 0; i < count; i++)
        {
            IPoint eCurve_ECPoint = points[offset + i];
            eCurve_ECPoint.acdc().EncodeTo(array, position);
            position += num;
            eCurve_ECPoint.acdd().EncodeTo(array, position);
            position += num;
        }
        return new EncodedPointBatch(this, array, count);
    }

    protected virtual void CheckPoint(IPoint point)
    {
        if (point == null || this != point.accw())
        {
            throw new ArgumentException(StringTable.xjd(-301831497), StringTable.xjd(-301831538));
        }
    }

    protected virtual void CheckPoints(IPoint[] points)
    {
        CheckPointRange(points, 0, points.Length);
    }

    /// <summary>
    /// The test offset &gt; points.Length - count avoids computing offset + count, which could
    /// overflow. Null elements pass, while any non-null element from another curve is rejected.
    /// </summary>
    protected virtual void CheckPointRange(IPoint[] points, int offset, int count)
    {
        if (points == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301831429));
        }
        if (offset < 0 || count < 0 || offset > points.Length - count)
        {
            throw new ArgumentException(StringTable.xjd(-301831440), StringTable.xjd(-301831470));
        }
        for (int i = 0; i < count; i++)
        {
            IPoint eCurve_ECPoint = points[offset + i];
            if (eCurve_ECPoint != null && this != eCurve_ECPoint.accw())
            {
                throw new ArgumentException(StringTable.xjd(-301831473), StringTable.xjd(-301831653));
            }
        }
    }

    /// <summary>
    /// Two curves match on field, Generator value and Infinity value alone; order, cofactor,
    /// coordinate system and multiplier are ignored.
    /// </summary>
    public virtual bool IsEqualTo(Curve cp)
    {
        if (this == cp)
        {
            return true;
        }
        if (cp == null)
        {
            return false;
        }
        if (GetCurve().Equals(cp.GetCurve()) && GetGenerator().ToBigInteger().Equals(cp.GetGenerator().ToBigInteger()))
        {
            return GetInfinityPoint().ToBigInteger().Equals(cp.GetInfinityPoint().ToBigInteger());
        }
        return false;
    }

    public override bool Equals(object obj)
    {
        return IsEqualTo(obj as Curve);
    }

    /// <summary>
    /// Hashes the same three values IsEqualTo compares. Rotating the second by 8 bits and the third
    /// by 16 keeps equal values from cancelling each other in the XOR.
    /// </summary>
    public override int GetHashCode()
    {
        return GetCurve().GetHashCode() ^ BitOperations.RotateLeft(GetGenerator().ToBigInteger().GetHashCode(), 8) ^ BitOperations.RotateLeft(GetInfinityPoint().ToBigInteger().GetHashCode(), 16);
    }

    public virtual IPointCodec GetParameters()
    {
        return Parameters;
    }

    /// <summary>
    /// Built through CreateMultiplier on first call and cached in Multiplier, with no locking.
    /// </summary>
    public virtual IMultiplier GetMultiplier()
    {
        if (Multiplier == null)
        {
            Multiplier = CreateMultiplier();
        }
        return Multiplier;
    }

    /// <summary>
    /// An empty array throws IndexOutOfRangeException when the prefix is read. Otherwise the first
    /// byte selects the layout, and num is the per-coordinate length.
    /// </summary>
    public virtual IPoint DecodePoint(byte[] bytes)
    {
        int num = GetEncodedLength();
        IPoint eCurve_ECPoint;
        byte b = bytes[0];
        switch (b)
        {
        // Prefix 0 must be the entire encoding.
        case 0:
            if (bytes.Length != 1)
            {
                throw new ArgumentException(StringTable.xjd(-301831664), StringTable.xjd(-301831581));
            }
            eCurve_ECPoint = GetInfinity();
            break;
        // Compressed form: x only, 1 + num bytes. The prefix's low bit (0 for 2, 1 for 3) goes to
        // DecompressPoint, and the result must pass acct(true, true).
        case 2:
        case 3:
        {
            if (bytes.Length != num + 1)
            {
                throw new ArgumentException(StringTable.xjd(-301831592), StringTable.xjd(-301831255));
            }
            int flag = b & 1;
            // Sign 1 reads the num bytes after the prefix as an unsigned big-endian magnitude.
            BigInteger x = new BigInteger(1, bytes, 1, num);
            eCurve_ECPoint = DecompressPoint(flag, x);
            if (!eCurve_ECPoint.acct(true, true))
            {
                throw new ArgumentException(StringTable.xjd(-301853260));
            }
            break;
        }
        // Uncompressed form: x then y, num bytes each, so 65 bytes for a 256-bit field.
        case 4:
        {
            if (bytes.Length != 2 * num + 1)
            {
                throw new ArgumentException(StringTable.xjd(-301831258), StringTable.xjd(-301831179));
            }
            BigInteger x2 = new BigInteger(1, bytes, 1, num);
            BigInteger y = new BigInteger(1, bytes, 1 + num, num);
            eCurve_ECPoint = CreateValidatedPoint(x2, y);
            break;
        }
        // Same layout as prefix 4, but cjlh(0) on y must be true exactly when the prefix is 7.
        case 6:
        case 7:
        {
            if (bytes.Length != 2 * num + 1)
            {
                throw new ArgumentException(StringTable.xjd(-301831198), StringTable.xjd(-301831361));
            }
            BigInteger x3 = new BigInteger(1, bytes, 1, num);
            BigInteger bigInteger = new BigInteger(1, bytes, 1 + num, num);
            if (bigInteger.cjlh(0) != (b == 7))
            {
                throw new ArgumentException(StringTable.xjd(-301831372), StringTable.xjd(-301831303));
            }
            eCurve_ECPoint = CreateValidatedPoint(x3, bigInteger);
            break;
        }
        // Any other prefix, such as 1 or 5, is reported with its numeric value appended.
        default:
            throw new FormatException(StringTable.xjd(-301831306) + b);
        }
        // Only prefix 0 may produce a point whose acdi() is true.
        if (b != 0 && eCurve_ECPoint.acdi())
        {
            throw new ArgumentException(StringTable.xjd(-301831344), StringTable.xjd(-301832016));
        }
        return eCurve_ECPoint;
    }

    /// <summary>
    /// Holds the four values handed over by GetConfig and does nothing else with them.
    /// </summary>
    public sealed class CurveConfig
    {
        protected Curve Curve;

        protected int CoordinateSystem;

        protected IPointCodec Parameters;

        protected IMultiplier Multiplier;

        internal CurveConfig(Curve curve, int coordinateSystem, IPointCodec parameters, IMultiplier multiplier)
        {
            Curve = curve;
            CoordinateSystem = coordinateSystem;
            Parameters = parameters;
            Multiplier = multiplier;
        }
    }

    /// <summary>
    /// What EncodeBatch returns: the curve, the flat coordinate buffer and the point count.
    /// </summary>
    private sealed class EncodedPointBatch : IPointTable
    {
        private readonly Curve curve;

        private readonly byte[] data;

        private readonly int count;

        internal EncodedPointBatch(Curve curve, byte[] data, int count)
        {
            this.curve = curve;
            this.data = data;
            this.count = count;
        }
    }
}
