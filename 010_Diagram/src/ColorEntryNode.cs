/*
 * Binds one ColorEntry to a sheet node: OnLoad reads its IX and a color string, parsed with
 * DiagramValueConverter.ParseHtmlColor, through GetSheet(), and WriteHeader writes both back
 * through GetList(), formatting the color with FormatHtmlColor.
 */
using Aspose.Diagram;

internal sealed class ColorEntryNode : DocumentProcessorBase
	{
		private ColorEntry colorEntry;

		public ColorEntryNode(ColorEntry e, DisposableBase2 f)
			: base(e.acyo(), f)
		{
			colorEntry = e;
		}

		protected override void OnLoad()
		{
			colorEntry.IX = GetSheet().eyo(StringTable.GetString2(-231419198), colorEntry.IX);
			colorEntry.Color = DiagramValueConverter.ParseHtmlColor(GetSheet().eyo(StringTable.GetString2(-231423650), StringTable.GetString2(-231423664)));
		}

		protected override void WriteHeader()
		{
			GetList().snw(StringTable.GetString2(-231419198), colorEntry.IX);
			GetList().snw(StringTable.GetString2(-231423650), DiagramValueConverter.FormatHtmlColor(colorEntry.Color));
		}
	}
