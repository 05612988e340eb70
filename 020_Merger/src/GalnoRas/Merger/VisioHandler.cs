/*
 * Loads a diagram, removes the pages whose 1-based numbers the source lists, applies TrimPages to
 * it, and saves it to a new stream in the source's format.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using Aspose.Diagram;

namespace GalnoRas.Merger
{
	internal sealed class VisioHandler : DiagramExporterBase, FormatHandler
	{
		public VisioHandler()
		{
		}

		public Stream WriteStream(Stream input, ClonedSource source)
		{
			DiagramLoadOptions license = new DiagramLoadOptions(source.GetFormat(), source.GetName());
			Diagram diagram = new DiagramLoader2(input, license).document;
			// The numbers are sorted ascending and then walked from the end, so the higher pages
			// go first. For the list [2, 5], page 5 is removed, then page 2, and removing 5 first
			// means page 2 is still at index 1 when its turn comes.
			source.GetPageNumbers().Sort();
			for (int i = source.GetPageNumbers().Count - 1; i >= 0; i--)
			{
				int index = source.GetPageNumbers()[i];
				Page item = diagram.Pages[index - 1];
				diagram.Pages.Remove(item);
			}
			this.TrimPages(diagram);
			return this.SaveToStream(diagram, source.GetFormat());
		}
	}
}
