/*
 * Defines a script number constructor: calling it converts the first argument to a number, and
 * RegisterConstants installs eight numeric constants and six function properties on it. The four
 * checking functions take their first argument without converting it, so a non-number argument
 * gives false. The constructor links the object to its owner and creates its prototype with this
 * object as the constructor. CreateNumberObject builds wrapper objects tied to that prototype.
 */
using System;

internal sealed class NumberConstructor : lle, IFontMapper
{
	private static readonly yno ConstructorName = new yno(StringTable3.evnc(561198690));

	private readonly kcz prototype;

	public NumberConstructor(NodeKind3 kind, rdi realm, yfc owner, xal options)
		: base(kind, realm, ConstructorName)
	{
		ford = owner;
		// prototype must be assigned before ddit is built, because GetPrototype simply returns
		// this field.
		prototype = new kcz(kind, realm, this, options);
		ddiu = new edn(sqb.eyre, xpl.epns);
		ddit = new edn(GetPrototype(), xpl.epoe);
	}

	protected override void RegisterConstants()
	{
		ybq key = StringTable3.evnc(561759989);
		ybq key2 = StringTable3.evnc(561759941);
		ybq key3 = StringTable3.evnc(561716104);
		ybq key4 = StringTable3.evnc(561716184);
		ybq key5 = StringTable3.evnc(561716128);
		ybq key6 = StringTable3.evnc(560212602);
		ybq key7 = StringTable3.evnc(560212552);
		ybq key8 = StringTable3.evnc(560212561);
		ybq key9 = StringTable3.evnc(561716836);
		ybq key10 = StringTable3.evnc(560212542);
		ybq key11 = StringTable3.evnc(561716624);
		ybq key12 = StringTable3.evnc(560212494);
		ybq key13 = StringTable3.evnc(561716609);
		ybq key14 = StringTable3.evnc(561716656);
		// 2.220446049250313E-16 is 2^-52, and 9007199254740991 is 2^53 − 1, entered together with
		// its negative. The four checking functions are named by the same string-table text as
		// their keys and take one argument, while the two frs entries take zero.
		rnk dictionary = new rnk(15, false)
		{
			[key] = new edn(new edn((zvu)double.MaxValue, xpl.epoe)),
			[key2] = new edn(new edn((zvu)double.Epsilon, xpl.epoe)),
			[key3] = new edn(new edn((zvu)double.NaN, xpl.epoe)),
			[key4] = new edn(new edn((zvu)double.NegativeInfinity, xpl.epoe)),
			[key5] = new edn(new edn((zvu)double.PositiveInfinity, xpl.epoe)),
			[key6] = new edn(new edn((zvu)2.220446049250313E-16, xpl.epoe)),
			[key7] = new edn(new edn((zvu)(-9007199254740991L), xpl.epoe)),
			[key8] = new edn(new edn((zvu)9007199254740991L, xpl.epoe)),
			[key9] = new edn(new wle(forg(), StringTable3.evnc(561716836), IsFinite, 1, xpl.epns), true, false, true),
			[key10] = new edn(new wle(forg(), StringTable3.evnc(560212542), IsInteger, 1, xpl.epns), true, false, true),
			[key11] = new edn(new wle(forg(), StringTable3.evnc(561716624), IsNaN, 1, xpl.epns), true, false, true),
			[key12] = new edn(new wle(forg(), StringTable3.evnc(560212494), IsSafeInteger, 1, xpl.epns), true, false, true),
			[key13] = new edn(new wle(forg(), StringTable3.evnc(561716609), frs.bwgx, 0, xpl.epns), true, false, true),
			[key14] = new edn(new wle(forg(), StringTable3.evnc(561716656), frs.bwgw, 0, xpl.epns), true, false, true)
		};
		forp(dictionary);
	}

	private static zvu IsFinite(zvu thisValue, zvu[] args)
	{
		sqb number = nlt.doeh(args, 0) as sqb;
		if (number == null)
		{
			return false;
		}
		// NaN and both infinities select gqu.cbvq, and every other number selects gqu.cbvr.
		if (!double.IsInfinity(number.eyqu) && !double.IsNaN(number.eyqu))
		{
			return gqu.cbvr;
		}
		return gqu.cbvq;
	}

	private static zvu IsInteger(zvu thisValue, zvu[] args)
	{
		sqb number = nlt.doeh(args, 0) as sqb;
		if (number == null)
		{
			return false;
		}
		if (double.IsInfinity(number.eyqu) || double.IsNaN(number.eyqu))
		{
			return gqu.cbvq;
		}
		// A finite number counts only when sed.evpe returns it unchanged.
		return sed.evpe(number) == number.eyqu;
	}

	private static zvu IsNaN(zvu thisValue, zvu[] args)
	{
		sqb number = nlt.doeh(args, 0) as sqb;
		if (number == null)
		{
			return false;
		}
		// Only a number that is NaN passes; a non-number argument is not converted and gives
		// false.
		return double.IsNaN(number.eyqu);
	}

	private static zvu IsSafeInteger(zvu thisValue, zvu[] args)
	{
		sqb number = nlt.doeh(args, 0) as sqb;
		if (number == null)
		{
			return false;
		}
		if (double.IsInfinity(number.eyqu) || double.IsNaN(number.eyqu))
		{
			return gqu.cbvq;
		}
		double num = sed.evpe(number);
		if (num != number.eyqu)
		{
			return false;
		}
		// The bound is 2^53 − 1 on the magnitude, so -9007199254740991 passes and 9007199254740992
		// fails.
		return Math.Abs(num) <= 9.007199254740991E+15;
	}

	public override zvu Call(zvu thisValue, zvu[] args)
	{
		// thisValue is ignored, so the result depends only on args.
		return ToNumber(args);
	}

	private static sqb ToNumber(zvu[] args)
	{
		sqb result = sqb.eyrd;
		// With no arguments the result is sqb.eyrd, and any arguments after the first are ignored.
		if (args.Length != 0)
		{
			zvu value = sed.evoz(args[0]);
			// When vfg.fmtt accepts the converted value, its otq dvol is turned into a double
			// number. Otherwise the value is cast straight to sqb, which throws
			// InvalidCastException for any other type.
			if (vfg.fmtt(value))
			{
				result = (sqb)(object)(zvu)(double)((otq)(object)value).dvol;
			}
			else
			{
				result = (sqb)(object)value;
			}
		}
		return result;
	}

	public kcz GetPrototype()
	{
		return prototype;
	}

	public pjt CreateNumberObject(sqb value)
	{
		// The new object gets forg() and the value, and its ford is set to this constructor's
		// prototype.
		return new pjt(forg(), value)
		{
			ford = GetPrototype()
		};
	}
}
