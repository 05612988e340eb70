/*
 * Binds an ltc object: RegisterMappings adds 27 numeric constants and one read-only property, and
 * Evaluate turns a string argument into a new ikh. The uim passed to the constructor is kept in
 * the factory field and returned by GetFactory. Indexing returns bokg() whatever the key, and
 * assignments through the indexer are dropped.
 */
using System;
using Aspose.Html.Dom.Svg;


internal sealed class StyleMap : BindingContext<ltc> {
	public StyleMap(uim a)
	{
		SetFactory(a);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetRegistryName()
	{
		return StringTable.xmn(-74621372);
	}

	protected override void RegisterMappings(BindingContext<ltc>.PropertyBuilder memberSetter) {
		// Values run 1 through 25, then jump to 51 and 52.
		memberSetter.fazj(StringTable.xmn(-74621333), bokn(1d));
		memberSetter.fazj(StringTable.xmn(-74624612), bokn(2d));
		memberSetter.fazj(StringTable.xmn(-74624635), bokn(3d));
		memberSetter.fazj(StringTable.xmn(-74624607), bokn(4d));
		memberSetter.fazj(StringTable.xmn(-74624562), bokn(5d));
		memberSetter.fazj(StringTable.xmn(-74624534), bokn(6d));
		memberSetter.fazj(StringTable.xmn(-74624752), bokn(7d));
		memberSetter.fazj(StringTable.xmn(-74624714), bokn(8d));
		memberSetter.fazj(StringTable.xmn(-74624678), bokn(9d));
		memberSetter.fazj(StringTable.xmn(-74624702), bokn(10d));
		memberSetter.fazj(StringTable.xmn(-74624664), bokn(11d));
		memberSetter.fazj(StringTable.xmn(-74624880), bokn(12d));
		memberSetter.fazj(StringTable.xmn(-74624895), bokn(13d));
		memberSetter.fazj(StringTable.xmn(-74624864), bokn(14d));
		memberSetter.fazj(StringTable.xmn(-74624812), bokn(15d));
		memberSetter.fazj(StringTable.xmn(-74624771), bokn(16d));
		memberSetter.fazj(StringTable.xmn(-74624794), bokn(17d));
		memberSetter.fazj(StringTable.xmn(-74625010), bokn(18d));
		memberSetter.fazj(StringTable.xmn(-74624963), bokn(19d));
		memberSetter.fazj(StringTable.xmn(-74624989), bokn(20d));
		memberSetter.fazj(StringTable.xmn(-74624941), bokn(21d));
		memberSetter.fazj(StringTable.xmn(-74624902), bokn(22d));
		memberSetter.fazj(StringTable.xmn(-74624925), bokn(23d));
		memberSetter.fazj(StringTable.xmn(-74624111), bokn(24d));
		memberSetter.fazj(StringTable.xmn(-74624067), bokn(25d));
		memberSetter.fazj(StringTable.xmn(-74624090), bokn(51d));
		memberSetter.fazj(StringTable.xmn(-74624061), bokn(52d));
		memberSetter.fazh(StringTable.xmn(-74899363), ValueKind.Read, new System.Func<ltc, BindingValue>(GetTransformType), (System.Action<ltc, BindingValue>)null);
	}

	private BindingValue GetTransformType(ltc a)
	{
		// The result of aiha is boxed before wrapping.
		return fazb((object)a.aiha());
	}

	protected uim GetFactory()
	{
		return this.factory;
	}

	private void SetFactory(uim a)
	{
		this.factory = a;
	}

	protected override BindingValue Evaluate(BindingValue[] a) {
		if (a.Length == 0)
		{
			// Calling with no arguments throws the exception that tvv.ewvq returns.
			throw tvv.ewvq();
		}
		// The registry entry under this class's own name must be a wlb; the as cast yields null
		// otherwise, and the flvx call below then throws NullReferenceException.
		wlb registered = bokf()[GetRegistryName()] as wlb;
		// The first argument is cast straight to string and passed to tvv.ewvv, whose result is
		// cast to ltc; extra arguments are ignored.
		ikh u = new ikh((ltc)tvv.ewvv((string)a[0].abcg()), registered.flvx());
		return u;
	}

	public override BindingValue this[BindingValue a] {
		get {
			return bokg();
		}

		set {
		}
	}

	protected override void ApplyValue(BindingValue a) {
		base.ApplyValue(a);
	}

	private uim factory;
}
