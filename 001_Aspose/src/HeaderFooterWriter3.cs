using System;
using System.Collections;
using System.Web;

using Aspose.Cells;

/// <summary>
/// HeaderFooterWriter3 writes the header and footer information of each
/// sheet of a workbook as XML to the provided writer.
/// </summary>
internal sealed class HeaderFooterWriter3  
{
	// Save the references for further use.
	private XmlStreamWriter     xmlDoc;
	private OdsExportContext    context;

	/// <summary>
	/// Public constructor. Takes in the export context whose sheets
	/// will be written.
	/// </summary>
	/// <param name="ex">The export context.</param>
	public HeaderFooterWriter3(OdsExportContext ex)
	{
		this.context = ex;
	}

	/// <summary>
	/// Method to write the header and footer information.
	/// </summary>
	/// <param name="xmlDoc">The writer that receives the XML.</param>
	internal void WriteWorkbook( XmlStreamWriter xmlDoc )
	{
		// The do/while(false) runs its body exactly once; a break inside it would skip the closing
		// end element.
		do 
		{
			// The writer is stored in a field so the per-sheet helpers can reach it without
			// passing it on.
			this.xmlDoc = xmlDoc;
			//Start the document
			xmlDoc.WriteSimpleElement( "hdftr" );
			
			//Iterate through every sheet
			for( int i = 0; i < this.context.bomq.Count; i++ )
			{
				BookContext ws = (BookContext)this.context.bomq[i];
				// Each sheet gets its own hdr element, written in the order the sheets appear in
				// bomq.
				processOnePage( ws );
			}

			xmlDoc.WriteFullEndElement();//Finish the document.
		}while(false);
	}


	/// <summary>
	/// This generates the hdr element for one worksheet
	/// </summary>
	/// <param name="ws">Sheet that will be written.</param>
	private void processOnePage( BookContext ws )
	{
		xmlDoc.WriteSimpleElement( "hdr" );

		string sheetName = ws.wnd();
		xmlDoc.WriteQualifiedAttribute( StringTable.xjd(-301208447), "sheetName", null, StringTable.xjd(-301304228) + sheetName );
		xmlDoc.WriteQualifiedAttribute( StringTable.xjd(-301208447), "type", null, StringTable.xjd(-301303883) + sheetName );

		// The page index is written one-based, so a sheet with Index 0 is written as 1.
		xmlDoc.WriteQualifiedAttribute( StringTable.xjd(-301208447), "pi", null, StringTable.xjd(-301322233) + NumberFormatter.aped(ws.wmd.Index + 1) );

		//Process the header and footer information
		processHeaderFooter(ws);

		//Process the first header and footer
		processFirstHeaderFooter(ws);

		xmlDoc.WriteFullEndElement();

		return;
	}


	/// <summary>
	/// Process the header and footer information
	/// </summary>
	/// <param name="ws">Sheet object</param>
	private void processHeaderFooter(BookContext ws)
	{
		// When wmn is null, both header and footer are written as empty elements marked with
		// n="true".
		if (ws.wmn != null)
		{
			xmlDoc.WriteSimpleElement("h");

			this.processaList("l",ws.wmn[0]);
			this.processaList("c",ws.wmn[1]);
			this.processaList("r",ws.wmn[2]);

			xmlDoc.WriteFullEndElement();
			xmlDoc.WriteSimpleElement("f");

			// The footer parts are written only when wmk is set; otherwise the footer is marked
			// empty even though a header exists.
			if (ws.wmk)
			{
				this.processaList("l",ws.wml[0]);
				this.processaList("c",ws.wml[1]);
				this.processaList("r",ws.wml[2]);
			}
			else
			{
				xmlDoc.WriteQualifiedAttribute(StringTable.xjd(-301208447),"n",null,"true");
			}

			xmlDoc.WriteFullEndElement();
		}
		else
		{
			xmlDoc.WriteSimpleElement("h");
			xmlDoc.WriteQualifiedAttribute(StringTable.xjd(-301208447),"n",null,"true");
			xmlDoc.WriteFullEndElement();

			xmlDoc.WriteSimpleElement("f");
			xmlDoc.WriteQualifiedAttribute(StringTable.xjd(-301208447),"n",null,"true");
			xmlDoc.WriteFullEndElement();
		}

		return;
	}

	
	/// <summary>
	/// Process the first header and footer information
	/// </summary>
	/// <param name="ws">Sheet object</param>
	private void processFirstHeaderFooter(BookContext ws)
	{
		if (ws.wmo != null)
		{
			//Processing the first header
			xmlDoc.WriteSimpleElement("fh");

			processaList("l", ws.wmo[0]);
			processaList("c", ws.wmo[1]);
			processaList("r", ws.wmo[2]);

			xmlDoc.WriteFullEndElement();

			//Processing the first footer
			xmlDoc.WriteSimpleElement("ff");

			// The first-page footer needs both wmk and a non-null wmm; either one missing marks it
			// empty.
			if (ws.wmk && ws.wmm != null)
			{
				//Processing the first left footer
				processaList("l", ws.wmm[0]);

				//Processing the first center footer
				processaList("c", ws.wmm[1]);

				//Processing the first right footer
				processaList("r", ws.wmm[2]);
			}
			else
			{
				xmlDoc.WriteQualifiedAttribute(StringTable.xjd(-301208447),"n",null,"true");
			}

			xmlDoc.WriteFullEndElement();
		}
		else
		{
			xmlDoc.WriteSimpleElement("fh");
			xmlDoc.WriteQualifiedAttribute(StringTable.xjd(-301208447),"n",null,"true");
			xmlDoc.WriteFullEndElement();

			xmlDoc.WriteSimpleElement("ff");
			xmlDoc.WriteQualifiedAttribute(StringTable.xjd(-301208447),"n",null,"true");
			xmlDoc.WriteFullEndElement();
		}
	}

	/// <summary>
	/// Process a list and generate the corresponding xml 
	/// </summary>
	/// <param name="tag">name of the element that wraps the list</param>
	/// <param name="list">list which contain HeaderFooter commands</param>
	private void processaList(string tag, ArrayList list)
	{
		// An empty or null part writes nothing at all, not even its l, c or r wrapper.
		if (list == null || list.Count == 0)
		{
			return;
		}

		int i;
		HeaderFooterCommand cmd;

		xmlDoc.WriteSimpleElement(tag);

		//Process every section of header or footer
		xmlDoc.WriteSimpleElement("hdftr");

		for(i = 0; i<list.Count; i++)			
		{
			cmd = (HeaderFooterCommand)list[i];
			// A FileName that directly follows a FilePath is skipped, so the pair produces a
			// single entry.
			if (i != 0 && cmd.Type == HeaderFooterCommandType.FileName && 
				((HeaderFooterCommand)list[i-1]).Type == HeaderFooterCommandType.FilePath)
			{
				continue;
			}

			this.processOneEntry(cmd);
		}

		xmlDoc.WriteFullEndElement();
		// Two end elements close the inner hdftr and the outer l, c or r wrapper, in that order.
		xmlDoc.WriteFullEndElement();
	}

	/// <summary>
	/// Generate xml for one section
	/// </summary>
	/// <param name="cmd">HeaderFooterCommand instance</param>
	private void processOneEntry(HeaderFooterCommand cmd)
	{
		xmlDoc.WriteSimpleElement("e");

		// With no font the attribute holds the literal "null"; otherwise the font value is
		// prefixed with "512".
		string fontName = cmd.Font == null ? "null" : "512" + cmd.Font.cfev().ToString();
		xmlDoc.WriteQualifiedAttribute(StringTable.xjd(-301361690), "f", null, fontName);

		switch (cmd.Type) 
		{
			case HeaderFooterCommandType.Text:
				//Process text here
				string[] sTexts = cmd.Text.Split(new char[]{'\n'});

				// Split always returns at least one element, so text without a newline is written
				// once as is.
				if (sTexts.Length == 1)
				{
					xmlDoc.WriteText(cmd.Text);
				}
				else
				{
					xmlDoc.WriteText(sTexts[0]);
					// Each newline closes the current e and hdftr and opens new ones. For "a\nb"
					// this writes two e elements, one per line.
					xmlDoc.WriteFullEndElement( );
					xmlDoc.WriteFullEndElement( );

					for(int i=1;i<sTexts.Length;i++)
					{
						xmlDoc.WriteSimpleElement("hdftr");
						xmlDoc.WriteSimpleElement("e");
						fontName = cmd.Font == null ? "null" : "512" + cmd.Font.cfev().ToString();
						xmlDoc.WriteQualifiedAttribute(StringTable.xjd(-301361690), "f", null, fontName);

						xmlDoc.WriteText(sTexts[i]);
						// The last line's e and hdftr are left open; the end element after the
						// switch and the caller's end elements close them.
						if(i<sTexts.Length-1)
						{
							xmlDoc.WriteFullEndElement( );
							xmlDoc.WriteFullEndElement( );
						}
					}
				}
				break;

			case HeaderFooterCommandType.CurrentPage:
				//Process CurrentPage here
				xmlDoc.WriteSimpleElement("tag");
				xmlDoc.WriteText(char.ConvertFromUtf32(0xF013));
				xmlDoc.WriteFullEndElement();
				break;

			case HeaderFooterCommandType.Pagecount:
				//Process Pagecount here
				xmlDoc.WriteSimpleElement("tag");
				xmlDoc.WriteText(char.ConvertFromUtf32(0xF014));
				xmlDoc.WriteFullEndElement();
				break;

			case HeaderFooterCommandType.CurrentDate:
				// The date is taken once, so the attribute and the text always match.
				DateTime dtNow = System.DateTime.Now;
				xmlDoc.WriteSimpleElement("global");
				xmlDoc.WriteQualifiedAttribute(StringTable.xjd(-301208447), "prop", null, dtNow.ToString(StringTable.xjd(-301427971)));
				xmlDoc.WriteText(dtNow.ToString("yyyyMMdd"));
				xmlDoc.WriteFullEndElement();
				break;

			case HeaderFooterCommandType.CurrentTime:
				//Process CurrentTime here
				DateTime dt = System.DateTime.Now;
				xmlDoc.WriteSimpleElement("global");
				// The "HH" format gives a 24-hour clock, so 15:00 is written as 15:00:00.
				xmlDoc.WriteText(dt.ToString("HH:mm:ss"));
				xmlDoc.WriteFullEndElement();
				break;

			case HeaderFooterCommandType.FilePath:
				//Process FilePath here
				xmlDoc.WriteSimpleElement("global");
				xmlDoc.WriteQualifiedAttribute(StringTable.xjd(-301361690), "n", null, StringTable.xjd(-301304076));
				xmlDoc.WriteText(StringTable.xjd(-301304614));
				xmlDoc.WriteFullEndElement();
				break;

			case HeaderFooterCommandType.FileName:
				//Process FileName here
				xmlDoc.WriteSimpleElement("global");
				xmlDoc.WriteQualifiedAttribute(StringTable.xjd(-301361690), "n", null, StringTable.xjd(-301304624));
				xmlDoc.WriteText(StringTable.xjd(-301304614));
				xmlDoc.WriteFullEndElement();
				break;

			case HeaderFooterCommandType.SheetName:
				//Process SheetName here
				xmlDoc.WriteSimpleElement("global");
				xmlDoc.WriteText(StringTable.xjd(-301304614));
				xmlDoc.WriteFullEndElement();
				break;
		}

		xmlDoc.WriteFullEndElement();

		return;
	}
}
