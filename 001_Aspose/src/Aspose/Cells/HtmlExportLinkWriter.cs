/*
 * Writes an HTML export's list of links into a stream taken from the export context.
 * BuildLinkLines assembles entries from fixed table strings, the optional link base, and names
 * looked up in context.FileNames. WriteHtmlLinks streams those entries out and closes the stream
 * with the same options object used to open it.
 */
using System.Collections;
namespace Aspose.Cells
{
	internal sealed class HtmlExportLinkWriter
	{
		private ExportContext6 context;

		internal HtmlExportLinkWriter(ExportContext6 c)
		{
			context = c;
		}

		internal void WriteHtmlLinks()
		{
			StreamProviderOptions streamProviderOptions = new StreamProviderOptions();
			HtmlDocumentWriter writer = context.OpenWriter(streamProviderOptions);
			ArrayList arrayList = BuildLinkLines();
			// The first entry goes out with Write and the rest with WriteLine, so only the later
			// entries are followed by a line break.
			writer.Write((string)arrayList[0]);
			for (int i = 1; i < arrayList.Count; i++)
			{
				string value = (string)arrayList[i];
				writer.WriteLine(value);
			}
			writer.Flush();
			context.StreamProvider.CloseStream(streamProviderOptions);
		}

		private ArrayList BuildLinkLines()
		{
			ArrayList arrayList = new ArrayList();
			arrayList.Add(StringTable.Get(-301227748));
			if (context.LinkBase != null)
			{
				arrayList.Add(StringTable.Get(-301227682) + context.LinkBase + StringTable.Get(-301226311));
			}
			arrayList.Add(StringTable.Get(-301226313));
			string text = (string)context.FileNames[StringTable.Get(-301226358)];
			string text2 = (string)context.FileNames[StringTable.Get(-301428144)];
			string text3 = (string)context.FileNames[StringTable.Get(-301226241)];
			// A mapped file name is used only when one exists and IsFullPathLink is set; otherwise
			// a fixed entry is written, and the same rule applies to each file below.
			if (text2 != null && context.SaveOptions.IsFullPathLink)
			{
				arrayList.Add(StringTable.Get(-301226260) + text2 + StringTable.Get(-301226311));
			}
			else
			{
				arrayList.Add(StringTable.Get(-301226282));
			}
			if (text3 != null && context.SaveOptions.IsFullPathLink)
			{
				arrayList.Add(StringTable.Get(-301226260) + text3 + StringTable.Get(-301226311));
			}
			else
			{
				arrayList.Add(StringTable.Get(-301226449));
			}
			for (int i = 0; i < context.Worksheets.Length; i++)
			{
				// Sheet keys join a prefix, the 1-based sheet number padded to width 3, and a
				// suffix; when no full-path name applies, the key itself goes into the link.
				string text4 = StringTable.Get(-301226494) + CssValueFormatter.PadNumber(i + 1, 3) + StringTable.Get(-301357703);
				string text5 = (string)context.FileNames[text4];
				if (text5 != null && context.SaveOptions.IsFullPathLink)
				{
					arrayList.Add(StringTable.Get(-301226260) + text5 + StringTable.Get(-301226311));
				}
				else
				{
					arrayList.Add(StringTable.Get(-301226260) + text4 + StringTable.Get(-301226311));
				}
				// A second link per sheet is added only when worksheet CSS is exported separately.
				if (context.SaveOptions.ExportWorksheetCSSSeparately)
				{
					string text6 = StringTable.Get(-301226494) + CssValueFormatter.PadNumber(i + 1, 3) + StringTable.Get(-301357776);
					string text7 = (string)context.FileNames[text6];
					if (text7 != null && context.SaveOptions.IsFullPathLink)
					{
						arrayList.Add(StringTable.Get(-301226260) + text7 + StringTable.Get(-301226311));
					}
					else
					{
						arrayList.Add(StringTable.Get(-301226260) + text6 + StringTable.Get(-301226311));
					}
				}
			}
			if (text != null && context.SaveOptions.IsFullPathLink)
			{
				arrayList.Add(StringTable.Get(-301226260) + text + StringTable.Get(-301226311));
			}
			else
			{
				arrayList.Add(StringTable.Get(-301226370));
			}
			arrayList.Add(StringTable.Get(-301226415));
			return arrayList;
		}
	}
}
