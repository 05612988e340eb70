/*
 * Turns the given XFA streams into laid-out blocks. It builds a document with the default
 * processors, lays it out onto a ContentWriter7 locked per EmulateRequierdGroups, writes font
 * subsets, and returns the blocks.
 */
using System.Collections.Generic;
using System.IO;
using DraneZo;
using DraneZo.XfaConverter;

internal sealed class ElementBuilder
{
	internal static List<SizedItem> BuildElements(Dictionary<XfaTag, Stream> neededStreams, XfaParserOptions options, FontRegistry2 graphicscontext)
	{
		try
		{
			var backgroundMethodData = new XfaFormBuilder();
			var tCurCulture = XfaFormBuilder.CreateDefaultProcessors();
			var tXfaConfig = backgroundMethodData.BuildXfaDocument(neededStreams, options, tCurCulture, graphicscontext);
			var surface = new ContentWriter7();
			surface.SetLocked(options.EmulateRequierdGroups);
			backgroundMethodData.ExecuteLayoutStages(surface, tXfaConfig, tCurCulture);
			graphicscontext.WriteFontSubsets();
			return surface.GetBlocks();
		}
		finally
		{
			// This runs even when building throws, so the shared shape cache is reset after every
			// call.
			ShapeCache.GetInstance().Reset();
		}
	}
}
