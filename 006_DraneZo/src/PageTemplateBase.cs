/*
 * Abstract page-template node that loads its layout settings (frame, theme, brush, header and
 * footer style and height, data source, title, borders, accent color) from a ParseContext in
 * ReadIdentity and exposes them through plain getters. The host scope arrives separately through
 * SetHost and is handed back by GetResult. Until ReadIdentity and SetHost have run, the getters
 * return field defaults.
 */
using System.Collections.Generic;
using Color = System.Drawing.Color;

internal abstract class PageTemplateBase : TreeNodeBase, IResultProvider2, IFrameSource
{
	private StringPair3 frame;
	private StyleSpec theme;
	private CellFormatKey brush;
	private BlockValue headerStyle;
	private int headerHeight;
	private BlockValue footerStyle;
	private int footerHeight;
	private ElementScope host;
	private DualSurfaceState dataSource;
	private string pageTitle;
	private CellBorders metrics;
	private Color accentColor;

	/// <summary>
	/// Each alau call takes a numeric key and converts its result with a typed accessor; the
	/// accent-color accessor also receives ajwn() as an argument.
	/// </summary>
	public override void ReadIdentity(ParseContext context) {
		base.ReadIdentity(context);
		frame = StringPair3.Create(context);
		theme = context.albj();
		brush = context.albt();
		headerStyle = context.alau(3).__na0ba9654c4432c8d4b8ad9cf();
		headerHeight = context.alau(4).__n89fb19598f301a1da5586b5c();
		footerStyle = context.alau(15).__na0ba9654c4432c8d4b8ad9cf();
		footerHeight = context.alau(88).__n89fb19598f301a1da5586b5c();
		dataSource = context.alau(144).__n4b9047cade24c22d216ed993();
		pageTitle = context.alau(198).__n0e0ca680fc98242befd8ef07();
		metrics = context.albu();
		accentColor = context.alau(72).__n4514872972cfc64c08ffca8e(ajwn());
	}

	public override void __n719701aefac49ebdb4abe2dc(string name, IViewportInfo viewport, IStringTable strings, ParseContext context) {
		base.__n719701aefac49ebdb4abe2dc(name, viewport, strings, context);
		// Only when the inherited check is false and no title was read does ajwx get the decoded
		// string.
		if (!__n1d300a3e0d658ffa8f0c6a79()) {
			if (string.IsNullOrEmpty(pageTitle)) {
				ajwx(StringDecoder2.GetString(1580671512));
			}
		}
	}

	internal override void OnNotify(IViewportInfo viewport, string key, string value) {
		// Only the one key matching the decoded string is forwarded to ajwv; every other key is
		// ignored.
		if (StringDecoder2.GetString(1580666737).Equals(key)) {
			ajwv(viewport, key, value);
		}
	}

	public StringPair3 GetFrame() {
		return frame;
	}

	public CellFormatKey GetBrush() {
		return brush;
	}

	public Color GetAccentColor() {
		return accentColor;
	}

	public CellBorders GetMetrics() {
		return metrics;
	}

	/// <summary>
	/// GetResult returns null until this has been called.
	/// </summary>
	public override void SetHost(ElementScope scope) {
		host = scope;
	}

	public ElementScope GetResult() {
		return host;
	}

	public BlockValue GetHeaderStyle() {
		return headerStyle;
	}

	public int GetHeaderHeight() {
		return headerHeight;
	}

	public BlockValue GetFooterStyle() {
		return footerStyle;
	}

	public int GetFooterHeight() {
		return footerHeight;
	}

	public StyleSpec GetTheme() {
		return theme;
	}

	public DualSurfaceState GetDataSource() {
		return dataSource;
	}

	public string GetPageTitle() {
		return pageTitle;
	}

	/// <summary>
	/// No index is supported.
	/// </summary>
	public override bool SupportsIndex(int index) {
		return false;
	}

	/// <summary>
	/// A null builder is skipped; otherwise the node inserts one U+FFFC object-replacement
	/// character linked to itself. The stack is returned unchanged.
	/// </summary>
	protected override Stack<TextSpanBuilder> CollectPlaceholders(Stack<TextSpanBuilder> stack, TextSpanBuilder builder) {
		if (builder != null) {
			builder.Append('\uFFFC', (Node10)this);
		}
		return stack;
	}
}
