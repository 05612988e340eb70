/// <summary>
/// Exposes PaintElement as ten numeric constants, two read-only members and two methods registered
/// with cxug. The methods take a ScriptValue2 array, unwrap its entries with zoz and forward them
/// to atgh or atgi on the element.
/// </summary>
internal sealed class PaintElementMap : ElementBinding<PaintElement> {
	public PaintElementMap(BindingContext context) : base(context) {
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName() {
		return StringTable.zlf(-880872532);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string NamespaceUri() {
		return StringTable.zlf(-880875579);
	}

	protected override void RegisterMembers(AttributeRegistry<PaintElement>.Builder builder) {
		// The constants are ejdp of 0, 1 and 2, then 101 to 107. The gap comes from the written
		// numbers, not from line order.
		builder.cxuj(StringTable.zlf(-880872515), ejdp(0d));
		builder.cxuj(StringTable.zlf(-880872551), ejdp(1d));
		builder.cxuj(StringTable.zlf(-880898972), ejdp(2d));
		builder.cxuj(StringTable.zlf(-880898982), ejdp(101d));
		builder.cxuj(StringTable.zlf(-880899035), ejdp(102d));
		builder.cxuj(StringTable.zlf(-880899068), ejdp(103d));
		builder.cxuj(StringTable.zlf(-880898845), ejdp(104d));
		builder.cxuj(StringTable.zlf(-880898874), ejdp(105d));
		builder.cxuj(StringTable.zlf(-880898887), ejdp(106d));
		builder.cxuj(StringTable.zlf(-880898925), ejdp(107d));
		builder.cxuh(StringTable.zlf(-880898693), MemberKind.ReadOnly, new System.Func<PaintElement, ScriptValue2>(GetPaintType), (System.Action<PaintElement, ScriptValue2>)null);
		builder.cxuh(StringTable.zlf(-880884576), MemberKind.ReadOnly, new System.Func<PaintElement, ScriptValue2>(GetUri), (System.Action<PaintElement, ScriptValue2>)null);
		builder.cxug(StringTable.zlf(-880898741), new System.Action<PaintElement, ScriptValue2[]>((PaintElement element, ScriptValue2[] arguments) => {
			// arguments[0] must unwrap to a string or null, or the cast throws
			// InvalidCastException. An empty array throws before atgh is called.
			string uri = (string)arguments[0].zoz();
			element.atgh(uri);
		}));
		builder.cxug(StringTable.zlf(-880898746), new System.Action<PaintElement, ScriptValue2[]>(CallSetPaint));
	}

	private ScriptValue2 GetPaintType(PaintElement element) {
		return cxub((object)element.PaintType);
	}

	private ScriptValue2 GetUri(PaintElement element) {
		return cxub(element.Uri);
	}

	private void CallSetPaint(PaintElement element, ScriptValue2[] arguments) {
		// All four arguments must be present. The paint type goes through ChangeType to ushort, so
		// a number outside 0 to 65535 throws OverflowException, while the three strings are cast
		// directly.
		ushort paintType = (ushort)System.Convert.ChangeType(arguments[0].zoz(), typeof(ushort));
		string uri = (string)arguments[1].zoz();
		string rgbColor = (string)arguments[2].zoz();
		string iccColor = (string)arguments[3].zoz();
		element.atgi(paintType, uri, rgbColor, iccColor);
	}
}
