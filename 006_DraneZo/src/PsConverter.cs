/*
 * Converts between the document model and PostScript. LoadPsAsStream runs a PostScript reader over
 * the input and returns the output in a memory stream. SavePs lays the document out into pages and
 * hands them to WritePs, which configures a writer, in EPS mode when requested, and renders the
 * pages to the output. Both directions pass the same document-derived text and an invoker-computed
 * flag to zcl.glkb before converting.
 */
using DraneZo;
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class PsConverter : oeq
{
	internal static Stream LoadPsAsStream(Document document, Stream input, PsLoadOptions options)
	{
		eph reader = new eph(input);
		MemoryStream memoryStream = new MemoryStream();
		lna settings = new lna(true);
		settings.__n3386c46c96127bb405b95c1b(false);
		settings.deza(options.FontsFolders);
		settings.__n29543b8db84bc98f23e56a5d(options.ConvertFontsToTTF);
		string text = AnnotationFactory.dayw(document).Replace(StringDecoder.cnxq(-1297787284), StringDecoder.cnxq(-1297773029) + Environment.NewLine);
		object[] args = new object[1] { document };
		zcl.glkb(reader, (bool)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "NQ8lNa2Z*Q", args), text);
		try
		{
			reader.bqdy(memoryStream, settings);
		}
		finally
		{
			// The input is closed even when conversion throws, so callers cannot reuse it
			// afterwards.
			input.Close();
		}
		return memoryStream;
	}

	internal static void SavePs(Document document, Stream output, PsSaveOptions options)
	{
		int count = 0;
		OperatorVisitor visitor = null;
		try
		{
			oeq.oev pages = oeq.dxfd(document, ref visitor, options, ref count, false);
			oeq.dxgc(pages, options, true, document.gxlo);
			WritePs(document, options, pages, output, oeq.dxet(document));
		}
		finally
		{
			// The visitor is released only when one was created and its expd check is true;
			// naw.dqsw runs on success and on failure.
			if (visitor != null && visitor.expd())
			{
				visitor.expu();
			}
			naw.dqsw();
		}
	}

	internal static void WritePs(Document document, PsSaveOptions options, List<olw> pages, Stream output, bool prepare)
	{
		if (prepare)
		{
			oeq.dxfe(pages);
		}
		qra settings = new qra();
		if (options.SaveFormat == SaveFormat.Eps)
		{
			settings.epwv(wfp.Eps);
		}
		settings.epwx(nsc.dutb(StringDecoder.cnxq(-1298003662), StringDecoder.cnxq(-1298003706)));
		settings.epwz(nsc.dutc(StringDecoder.cnxq(-1298003653)));
		settings.epxf(true);
		settings.epxh(StringDecoder.cnxq(-1297800929));
		qfc renderOptions = new qfc();
		renderOptions.eipq(255);
		eph writer = new eph(output, settings, pages.Count);
		string text = AnnotationFactory.dayw(document).Replace(StringDecoder.cnxq(-1297787284), StringDecoder.cnxq(-1297773029) + Environment.NewLine);
		object[] args = new object[1] { document };
		zcl.glkb(writer, (bool)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "NQ8lNa2Z*Q", args), text);
		// Array covariance lets the olw array be stored as whg[], so every page must be a whg.
		whg[] pageArray = pages.ToArray();
		qjk pageSource = new qjk(pageArray);
		writer.bqej(pageSource, renderOptions);
	}
}
