/*
 * Maps curve names and object identifiers to holder objects that produce curve domain parameters.
 * The static constructor fills three dictionaries through Register, so each name leads to an OID,
 * and each OID leads back to its name and to its holder. GetByName and GetHolderByName first turn
 * the name into an OID and then use the OID lookups; GetByOid asks the holder for its parameters.
 * Each builder holder creates a PrimeCurve from decoded StringTable values in BuildEntry. Its
 * CreateSpec then pairs the curve from GetCurve with a decoded base point and reads order and
 * cofactor back from that curve.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SysGen = System.Globalization;

internal static partial class CurveRegistry
	{
		/// <summary>
		/// Name keys are compared with OrdinalIgnoreCase, set in the static constructor, so lookups
		/// ignore case. Two registered names that differ only in case would collide here.
		/// </summary>
		private static readonly Dictionary<string, ObjectIdentifier>  nameToOid;

        /// <summary>
        /// Holds one holder per OID: the single Instance object of the nested holder class passed
        /// to Register.
        /// </summary>
        private static readonly Dictionary<ObjectIdentifier, LazyFactoryBase>  oidToHolder;
		/// <summary>
		/// Reverse of nameToOid, filled in the same Register call so both maps always hold the same
		/// pairs.
		/// </summary>
		private static readonly Dictionary<ObjectIdentifier, string> oidToName;

	
        /// <summary>
        /// Runs once, before the class is first used. The three dictionaries are created before any
        /// Register call because Register writes to all of them. Fourteen entries are registered. A
        /// duplicate name or OID would make Dictionary.Add throw, the type initializer would fail,
        /// and every later use of the class would throw as well.
        /// </summary>
        static CurveRegistry()
		{
			// Because of the comparer, a name spelled in upper case and the same name in lower
			// case resolve to the same OID.
			nameToOid = new Dictionary<string, ObjectIdentifier>((System.Collections.Generic.IEqualityComparer<string>)StringComparer.OrdinalIgnoreCase);
			oidToHolder = new Dictionary<ObjectIdentifier, LazyFactoryBase>();
			oidToName = new Dictionary<ObjectIdentifier, string>();
			// Seven of the registered holders (PlainCurveHolder and SimpleCurveHolderA to F)
			// override nothing and rely wholly on LazyFactoryBase. The other seven supply their
			// own BuildEntry and CreateSpec.
			Register(StringTable.GetString(-301754548), ShapeKeyTree.FourthGroupNestedFirstKey, PlainCurveHolder.Instance);
			Register(StringTable.GetString(-301755210), ShapeKeyTree.FourthGroupNestedSecondKey, SimpleCurveHolderD.Instance);
			Register(StringTable.GetString(-301755240), ShapeKeyTree.FourthGroupNestedThirdKey, SimpleCurveHolderB.Instance);
			Register(StringTable.GetString(-301755262), ShapeKeyTree.FourthGroupNestedFourthKey, SimpleCurveHolderC.Instance);
			Register(StringTable.GetString(-301755148), ShapeKeyTree.FourthGroupNestedFifthKey, SimpleCurveHolderA.Instance);
			Register(StringTable.GetString(-301755170), ShapeKeyTree.FourthGroupNestedSixthKey, SimpleCurveHolderE.Instance);
			Register(StringTable.GetString(-301755200), ShapeKeyTree.FourthGroupNestedSeventhKey, SimpleCurveHolderF.Instance);
			Register(StringTable.GetString(-301755350), ShapeKeyTree.FourthGroupNestedEighthKey, CurveHolderWithBuilder.Instance);
			Register(StringTable.GetString(-301755364), ShapeKeyTree.FourthGroupNestedNinthKey, CurveHolderWithBuilderE.Instance);
			Register(StringTable.GetString(-301755386), ShapeKeyTree.FourthGroupNestedTenthKey, CurveHolderWithBuilderC.Instance);
			Register(StringTable.GetString(-301755288), ShapeKeyTree.FourthGroupNestedEleventhKey, CurveHolderWithBuilderD.Instance);
			Register(StringTable.GetString(-301755310), ShapeKeyTree.FourthGroupNestedTwelfthKey, CurveHolderWithBuilderB.Instance);
			Register(StringTable.GetString(-301755324), ShapeKeyTree.FourthGroupNestedThirteenthKey, CurveHolderWithBuilderF.Instance);
			Register(StringTable.GetString(-301754962), ShapeKeyTree.FourthGroupNestedFourteenthKey, CurveHolderWithBuilderG.Instance);
		}

        /// <summary>
        /// Decodes the encoded point with ByteEncoder.Decode and wraps the bytes with the curve in
        /// a KeyContainer. BigIntegerUtil.Prepare runs on the container's value before the
        /// container is returned, so each builder's CreateSpec gets the point already prepared.
        /// </summary>
        private static KeyContainer CreateKeyContainer(Curve curve, string encoding)
		{
			KeyContainer container=new KeyContainer(curve, ByteEncoder.Decode(encoding));
			BigIntegerUtil.Prepare(container.GetValue());
			return container;
		}

		/// <summary>
		/// Returns the curve it is given unchanged. Every BuildEntry in this class passes its new
		/// PrimeCurve through here before returning it.
		/// </summary>
		private static Curve ConfigureCurve(Curve curve)
		{
			return curve;
		}

	
		/// <summary>
		/// Sign 1 makes the BouncyCastle BigInteger read the decoded bytes as an unsigned
		/// big-endian magnitude, so a leading byte of 0x80 or more does not make the value
		/// negative. For example, the bytes FF 01 give 65281.
		/// </summary>
		private static Org.BouncyCastle.Math.BigInteger FromHex(string hex)
		{
			return new Org.BouncyCastle.Math.BigInteger(1, ByteEncoder.Decode(hex));
		}

		/// <summary>
		/// Adds the entry to all three maps in this order. Dictionary.Add throws ArgumentException
		/// on a repeated key. A repeated name therefore fails at the first Add, while a repeated
		/// OID fails at the second, after its name has already been stored in nameToOid.
		/// </summary>
		private static void Register(string name, ObjectIdentifier oid, LazyFactoryBase holder)
		{
			nameToOid.Add(name, oid);
			oidToName.Add(oid, name);
			oidToHolder.Add(oid, holder);
		}

		/// <summary>
		/// Returns null when the name has no OID. Otherwise it returns whatever GetByOid gives,
		/// which is null when there is no holder for that OID.
		/// </summary>
		public static DomainParameters6 GetByName(string name)
		{
			ObjectIdentifier oid = GetOid(name);
			if (oid != null)
			{
				return GetByOid(oid);
			}

			return null;
		}

        
		/// <summary>
		/// Uses the same name-to-OID step as GetByName but returns the holder itself rather than
		/// its parameters. It returns null for an unknown name.
		/// </summary>
		public static LazyFactoryBase GetHolderByName(string name)
		{
			ObjectIdentifier oid = GetOid(name);
			if (oid != null)
			{
				return GetHolderByOid(oid);
			}

			return null;
		}

		/// <summary>
		/// If GetHolderByOid returns null, the ?. operator yields null instead of throwing.
		/// </summary>
		public static DomainParameters6 GetByOid(ObjectIdentifier oid)
		{
			return GetHolderByOid(oid)?.GetParameters();
		}
        
        /// <summary>
        /// The private constructor means the only object of this class is Instance, which is
        /// registered under FourthGroupNestedFirstKey.
        /// </summary>
        internal sealed class PlainCurveHolder : LazyFactoryBase
        {
            private PlainCurveHolder()
            {
            }
            internal static readonly LazyFactoryBase Instance = new PlainCurveHolder();
        }

        /// <summary>
        /// Registered under FourthGroupNestedEighthKey. BuildEntry supplies the curve and
        /// CreateSpec combines it with its base point.
        /// </summary>
        internal sealed class CurveHolderWithBuilder : LazyFactoryBase
        {
            private CurveHolderWithBuilder()
            {
            }
            internal static readonly LazyFactoryBase Instance = new CurveHolderWithBuilder();


            /// <summary>
            /// The order comes from its own StringTable entry and the cofactor is fixed at one.
            /// Three further decoded values, the order, the cofactor and a true flag go to the
            /// PrimeCurve constructor in that argument order.
            /// </summary>
            protected override Curve BuildEntry()
            {
                Org.BouncyCastle.Math.BigInteger order = CurveRegistry.FromHex(StringTable.GetString(-301759460));
                Org.BouncyCastle.Math.BigInteger cofactor = Org.BouncyCastle.Math.BigInteger.One;
                return CurveRegistry.ConfigureCurve(new PrimeCurve(CurveRegistry.FromHex(StringTable.GetString(-301759403)), CurveRegistry.FromHex(StringTable.GetString(-301753609)), CurveRegistry.FromHex(StringTable.GetString(-301753816)), order, cofactor, true));
            }

            protected override DomainParameters6 CreateSpec()
            {
                // Order and cofactor are read back from this curve rather than decoded again, so
                // the spec follows whatever curve GetCurve returns.
                Curve curve = GetCurve();
                // The base point is decoded against the same curve that the spec is built on.
                KeyContainer basePoint = CurveRegistry.CreateKeyContainer(curve, StringTable.GetString(-301753759));
                return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor());
            }
        }

        /// <summary>
        /// Overrides nothing; it exists only as the single Instance registered under
        /// FourthGroupNestedFifthKey.
        /// </summary>
        internal sealed class SimpleCurveHolderA : LazyFactoryBase
        {
            private SimpleCurveHolderA()
            {
            }
            internal static readonly LazyFactoryBase Instance = new SimpleCurveHolderA();
        }

        /// <summary>
        /// Uses the same order string and the same first PrimeCurve value as
        /// CurveHolderWithBuilderD. Only the second and third curve values and the base point
        /// differ.
        /// </summary>
        internal sealed class CurveHolderWithBuilderB : LazyFactoryBase
        {
            private CurveHolderWithBuilderB()
            {
            }
            internal static readonly LazyFactoryBase Instance = new CurveHolderWithBuilderB();


            /// <summary>
            /// The cofactor is fixed at one here, as in every builder holder in this class.
            /// </summary>
            protected override Curve BuildEntry()
            {
                Org.BouncyCastle.Math.BigInteger order = CurveRegistry.FromHex(StringTable.GetString(-301752828));
                Org.BouncyCastle.Math.BigInteger cofactor = Org.BouncyCastle.Math.BigInteger.One;
                return CurveRegistry.ConfigureCurve(new PrimeCurve(CurveRegistry.FromHex(StringTable.GetString(-301752419)), CurveRegistry.FromHex(StringTable.GetString(-301752929)), CurveRegistry.FromHex(StringTable.GetString(-301753040)), order, cofactor, true));
            }

            protected override DomainParameters6 CreateSpec()
            {
                Curve curve = GetCurve();
                KeyContainer basePoint = CurveRegistry.CreateKeyContainer(curve, StringTable.GetString(-301753015));
                return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor());
            }
        }

        internal sealed class SimpleCurveHolderB : LazyFactoryBase
        {
            private SimpleCurveHolderB()
            {
            }
            internal static readonly LazyFactoryBase Instance = new SimpleCurveHolderB();
        }

        /// <summary>
        /// Uses the same order string and the same first PrimeCurve value as
        /// CurveHolderWithBuilderE. Only the other two curve values and the base point differ.
        /// </summary>
        internal sealed class CurveHolderWithBuilderC : LazyFactoryBase
        {
            private CurveHolderWithBuilderC()
            {
            }
            internal static readonly LazyFactoryBase Instance = new CurveHolderWithBuilderC();


            protected override Curve BuildEntry()
            {
                Org.BouncyCastle.Math.BigInteger order = CurveRegistry.FromHex(StringTable.GetString(-301753384));
                Org.BouncyCastle.Math.BigInteger cofactor = Org.BouncyCastle.Math.BigInteger.One;
                return CurveRegistry.ConfigureCurve(new PrimeCurve(CurveRegistry.FromHex(StringTable.GetString(-301753599)), CurveRegistry.FromHex(StringTable.GetString(-301753901)), CurveRegistry.FromHex(StringTable.GetString(-301754108)), order, cofactor, true));
            }

            protected override DomainParameters6 CreateSpec()
            {
                Curve curve = GetCurve();
                KeyContainer basePoint = CurveRegistry.CreateKeyContainer(curve, StringTable.GetString(-301752659));
                return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor());
            }
        }

        internal sealed class SimpleCurveHolderC : LazyFactoryBase
        {
            private SimpleCurveHolderC()
            {
            }
            internal static readonly LazyFactoryBase Instance = new SimpleCurveHolderC();
        }

        /// <summary>
        /// Registered under FourthGroupNestedEleventhKey and built the same way as
        /// CurveHolderWithBuilderB, except for the two curve values and the base point.
        /// </summary>
        internal sealed class CurveHolderWithBuilderD : LazyFactoryBase
        {
            private CurveHolderWithBuilderD()
            {
            }
            internal static readonly LazyFactoryBase Instance = new CurveHolderWithBuilderD();


            protected override Curve BuildEntry()
            {
                Org.BouncyCastle.Math.BigInteger order = CurveRegistry.FromHex(StringTable.GetString(-301752828));
                Org.BouncyCastle.Math.BigInteger cofactor = Org.BouncyCastle.Math.BigInteger.One;
                return CurveRegistry.ConfigureCurve(new PrimeCurve(CurveRegistry.FromHex(StringTable.GetString(-301752419)), CurveRegistry.FromHex(StringTable.GetString(-301752522)), CurveRegistry.FromHex(StringTable.GetString(-301752497)), order, cofactor, true));
            }

            protected override DomainParameters6 CreateSpec()
            {
                Curve curve = GetCurve();
                KeyContainer basePoint = CurveRegistry.CreateKeyContainer(curve, StringTable.GetString(-301753120));
                return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor());
            }
        }

        internal sealed class SimpleCurveHolderD : LazyFactoryBase
        {
            private SimpleCurveHolderD()
            {
            }
            internal static readonly LazyFactoryBase Instance = new SimpleCurveHolderD();
        }

        internal sealed class CurveHolderWithBuilderE : LazyFactoryBase
        {
            private CurveHolderWithBuilderE()
            {
            }
            internal static readonly LazyFactoryBase Instance = new CurveHolderWithBuilderE();


            protected override Curve BuildEntry()
            {
                Org.BouncyCastle.Math.BigInteger order = CurveRegistry.FromHex(StringTable.GetString(-301753384));
                Org.BouncyCastle.Math.BigInteger cofactor = Org.BouncyCastle.Math.BigInteger.One;
                return CurveRegistry.ConfigureCurve(new PrimeCurve(CurveRegistry.FromHex(StringTable.GetString(-301753599)), CurveRegistry.FromHex(StringTable.GetString(-301754198)), CurveRegistry.FromHex(StringTable.GetString(-301754157)), order, cofactor, true));
            }

            protected override DomainParameters6 CreateSpec()
            {
                Curve curve = GetCurve();
                KeyContainer basePoint = CurveRegistry.CreateKeyContainer(curve, StringTable.GetString(-301754364));
                return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor());
            }
        }

        internal sealed class SimpleCurveHolderE : LazyFactoryBase
        {
            private SimpleCurveHolderE()
            {
            }
            internal static readonly LazyFactoryBase Instance = new SimpleCurveHolderE();
        }

        /// <summary>
        /// Uses the same order string and the same first PrimeCurve value as
        /// CurveHolderWithBuilderG. Only the remaining two curve values and the base point differ.
        /// </summary>
        internal sealed class CurveHolderWithBuilderF : LazyFactoryBase
        {
            private CurveHolderWithBuilderF()
            {
            }
            internal static readonly LazyFactoryBase Instance = new CurveHolderWithBuilderF();


            protected override Curve BuildEntry()
            {
                Org.BouncyCastle.Math.BigInteger order = CurveRegistry.FromHex(StringTable.GetString(-301755904));
                Org.BouncyCastle.Math.BigInteger cofactor = Org.BouncyCastle.Math.BigInteger.One;
                return CurveRegistry.ConfigureCurve(new PrimeCurve(CurveRegistry.FromHex(StringTable.GetString(-301755399)), CurveRegistry.FromHex(StringTable.GetString(-301755534)), CurveRegistry.FromHex(StringTable.GetString(-301756181)), order, cofactor, true));
            }

            protected override DomainParameters6 CreateSpec()
            {
                Curve curve = GetCurve();
                KeyContainer basePoint = CurveRegistry.CreateKeyContainer(curve, StringTable.GetString(-301756308));
                return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor());
            }
        }

        internal sealed class SimpleCurveHolderF : LazyFactoryBase
        {
            private SimpleCurveHolderF()
            {
            }
            internal static readonly LazyFactoryBase Instance = new SimpleCurveHolderF();
        }

        /// <summary>
        /// Registered under FourthGroupNestedFourteenthKey, the last entry added by the static
        /// constructor.
        /// </summary>
        internal sealed class CurveHolderWithBuilderG : LazyFactoryBase
        {
            private CurveHolderWithBuilderG()
            {
            }
            internal static readonly LazyFactoryBase Instance = new CurveHolderWithBuilderG();


            protected override Curve BuildEntry()
            {
                Org.BouncyCastle.Math.BigInteger order = CurveRegistry.FromHex(StringTable.GetString(-301755904));
                Org.BouncyCastle.Math.BigInteger cofactor = Org.BouncyCastle.Math.BigInteger.One;
                return CurveRegistry.ConfigureCurve(new PrimeCurve(CurveRegistry.FromHex(StringTable.GetString(-301755399)), CurveRegistry.FromHex(StringTable.GetString(-301756069)), CurveRegistry.FromHex(StringTable.GetString(-301754660)), order, cofactor, true));
            }

            protected override DomainParameters6 CreateSpec()
            {
                Curve curve = GetCurve();
                KeyContainer basePoint = CurveRegistry.CreateKeyContainer(curve, StringTable.GetString(-301754795));
                return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor());
            }
        }


    }
