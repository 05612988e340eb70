/*
 * Supplies the fixed strings, numeric limits and checks for an annotation-handling subclass of
 * cuf. Most overrides run the base member first and then add their own step, so base behaviour
 * always comes before this class's. Problems are reported through epns, with RuleName or a string
 * override as the rule text and a StringTable entry as the message.
 */
using System.Collections.Generic;
using System.IO;
using DraneZo;
using DraneZo.Annotations;

internal abstract class AnnotationExportBase : cuf, ojo
{
	public string RuleName()
	{
		return StringTable.gqox(-1696249227);
	}

	public float MinimumValue()
	{
		return float.MinValue;
	}

	public float MaximumValue()
	{
		return float.MaxValue;
	}

	public int MaxShortValue()
	{
		return 32767;
	}

	public int OperatorLimit()
	{
		// ReportOperatorOverflow compares against this with a strict greater-than, so a count of
		// 28 passes and 29 triggers a report.
		return 28;
	}

	public int MaxSByteValue()
	{
		return 127;
	}

	public bool IsWithinRange(double a)
	{
		// The float bounds widen to double, so a value outside the float range fails. For example,
		// 1e39 exceeds float.MaxValue (about 3.4e38) and returns false, and NaN fails both
		// comparisons and also returns false.
		if (MinimumValue() <= a)
		{
			return a <= MaximumValue();
		}
		return false;
	}

	protected override bool __n5b69d301fe52fa319392fffe()
	{
		// True only for the bbfj enum values 0 and 2; any other value, such as 1, gives false.
		if (this.bbfj == (cuf.cuh)0)
		{
			return true;
		}
		return this.bbfj == (cuf.cuh)2;
	}

	/// <summary>
	/// Each of these overrides returns one fixed StringTable entry. Some share a key, such as
	/// __nc3438858caa40370660c9cdf and __na4ff63c0761de0588431ba9c, so changing the key in one
	/// method leaves the others as they were.
	/// </summary>
	protected override string __nb08649650f0b25465f284e29()
	{
		return StringTable.gqox(-1696248102);
	}

	protected override string __n2b5ad48397b7317365bbcc9c()
	{
		return StringTable.gqox(-1696248120);
	}

	internal override string __nc3438858caa40370660c9cdf()
	{
		return StringTable.gqox(-1696248258);
	}

	protected override string __n3b16f81751b8b1989bab353e()
	{
		// ApplyOptions also uses this as its rule text, so changing the entry changes that report
		// too.
		return StringTable.gqox(-1696249697);
	}

	protected override string __n82f7a3fef4861071e8a4df17()
	{
		return StringTable.gqox(-1696249262);
	}

	protected override string __n1ddce5497941473eda13c2a4()
	{
		return StringTable.gqox(-1696249054);
	}

	protected override string __n0b93e3dae58cc64d880d06e1()
	{
		return StringTable.gqox(-1696248275);
	}

	protected override string __n5374787252b3595f02d10b09()
	{
		return StringTable.gqox(-1696248287);
	}

	protected override string __n903f420e7f39b91954fbbfce()
	{
		return StringTable.gqox(-1696249711);
	}

	protected override string __ne550bc5c10345e9ff3607211()
	{
		return StringTable.gqox(-1696248293);
	}

	protected override string __nb4bf143ae30e10630d239752()
	{
		return StringTable.gqox(-1696248311);
	}

	protected override string __n42310c4efc6831798a50c387()
	{
		return StringTable.gqox(-1696248193);
	}

	protected override string __n598c02dd21779d43f3eac867()
	{
		return StringTable.gqox(-1696248205);
	}

	protected override string __n863bd044735eaaa9b1ae0366()
	{
		return StringTable.gqox(-1696248217);
	}

	protected override string __na2967411ad7c42e74f5b0f25()
	{
		return StringTable.gqox(-1696248229);
	}

	protected override string __nba7441a86cfe1a15ae3f7d66()
	{
		return StringTable.gqox(-1696248247);
	}

	protected override string __n6fe7432e7378f2873a4e6123()
	{
		return StringTable.gqox(-1696247873);
	}

	protected override string __n5c7c497550465782c8457c52()
	{
		return StringTable.gqox(-1696247891);
	}

	protected override string __n0007eee452db0037d7ae7877()
	{
		return StringTable.gqox(-1696247903);
	}

	protected override string __n0d6c55b6308418cbb62885ae()
	{
		return StringTable.gqox(-1696247920);
	}

	protected override string __ndc5f043f189825b5b196f60d()
	{
		return StringTable.gqox(-1696247929);
	}

	protected override string __na4ff63c0761de0588431ba9c()
	{
		return StringTable.gqox(-1696248258);
	}

	protected override string __n3848b5e64dee5f824a559b40()
	{
		return StringTable.gqox(-1696247929);
	}

	protected override string __n274ebab3c08c3b73d688e471()
	{
		return StringTable.gqox(-1696247929);
	}

	protected override string __n6045c013d0fdf60e52de0810()
	{
		return StringTable.gqox(-1696247818);
	}

	protected override string __n7bc7aede5468bdd430cc6b38()
	{
		return StringTable.gqox(-1696247835);
	}

	protected override string __na2c16cc4df613d5792a91272()
	{
		return StringTable.gqox(-1696247852);
	}

	protected override string __nd5cc404243210904583f85e6()
	{
		return StringTable.gqox(-1696247864);
	}

	protected override string __nf377d2c6d75f33a214fa6a2a()
	{
		return StringTable.gqox(-1696248002);
	}

	protected override string __n4881f47d6736941888ba78be()
	{
		return StringTable.gqox(-1696248020);
	}

	protected override string __n36c8d0a187c17054964abd3f()
	{
		return StringTable.gqox(-1696249673);
	}

	protected override string __ne6a7e31c0622e1f86723d612()
	{
		return StringTable.gqox(-1696248030);
	}

	protected override string __n926fc936a99ba6f50914f2f1()
	{
		return StringTable.gqox(-1696248048);
	}

	protected override string __n90b99898751b4872735000c6()
	{
		return StringTable.gqox(-1696249021);
	}

	protected override string __n8c7ab16fb092f2a6cd9a67ad()
	{
		return StringTable.gqox(-1696248901);
	}

	internal override string __nf34e530edead0c70bb925523()
	{
		return StringTable.gqox(-1696249722);
	}

	protected override string __nc5423481a4bed381b9f8576d()
	{
		return StringTable.gqox(-1696248058);
	}

	protected override List<string> GetExtraNames()
	{
		// The five names are appended to the list object the base returns, and that same object is
		// returned, so base entries come first.
		List<string> a = base.GetExtraNames();
		string[] array = new string[5]
		{
			StringTable.gqox(-1696314707),
			StringTable.gqox(-1696247942),
			StringTable.gqox(-1696311988),
			StringTable.gqox(-1695861377),
			StringTable.gqox(-1696247964)
		};
		a.AddRange(array);
		return a;
	}

	protected override bool IsSpecialAnnotation(Annotation a)
	{
		// The base check runs first, and the six annotation types listed here count as special
		// only when the base declines. This override therefore adds to the base set and never
		// removes from it.
		if (!base.IsSpecialAnnotation(a))
		{
			if (!(a is PolygonAnnotation) && !(a is PolylineAnnotation) && !(a is CaretAnnotation) && !(a is WatermarkAnnotation) && !(a is RedactionAnnotation))
			{
				return a is FileAttachmentAnnotation;
			}
			return true;
		}
		return true;
	}

	protected override void WriteSettings(fuc a)
	{
		base.WriteSettings(a);
		bbgp(a, StringTable.gqox(-1696228760), StringTable.gqox(-1696228771), rna.epnn(epms));
	}

	protected override void WriteTo(IDataDictionary a)
	{
		base.WriteTo(a);
		// The static cuf.WriteTo overload runs after the instance base call and receives this
		// object.
		cuf.WriteTo(a, this);
	}

	protected override bool IsSkippedKey(string a)
	{
		// Both keys are matched by ordinal, case-sensitive string equality; every other key
		// returns false.
		if (a != StringTable.gqox(-1696036408))
		{
			return a == StringTable.gqox(-1696247979);
		}
		return true;
	}

	protected override void ApplyOptions(IPdfElement a, string b, string c, string d)
	{
		base.ApplyOptions(a, b, c, d);
		IDataDictionary attributes = a.GetAttributes();
		// The base options are already applied at this point, and nothing is reported unless the
		// attribute check on this key succeeds.
		if (!attributes.__n21bed8a583968f5c77f57e87(StringTable.gqox(-1696322808)))
		{
			return;
		}
		base.epns(StringTable.gqox(-1695583080), __n3b16f81751b8b1989bab353e(), b, null, StringTable.gqox(-1696247985), epnl(), null);
		// epnl() is called again here after being passed to epns, and the second call on
		// attributes, with the same key, happens only when it returns true.
		if (epnl())
		{
			attributes.__ndb6ce83a791ef858d6ca0b1c(StringTable.gqox(-1696322808));
		}
	}

	protected override bool ReportOperatorOverflow(OperatorCollection a, Resources b, Stream c)
	{
		// The count from bqik() is compared with OperatorLimit(), so 29 reports and 28 does not.
		// The report's flag is false, and the method returns false either way.
		if (bbjo(this, a, b, c).bqik() > OperatorLimit())
		{
			base.epns(StringTable.gqox(-1695583080), RuleName(), null, null, StringTable.gqox(-1696248172), false, null);
		}
		return false;
	}
}
