/*
 * Collects pages flagged with a 90-degree rotation, clears that flag on the input document, and
 * has PdfPageEditor rotate just those pages by 90. The result is saved to memory and reloaded as a
 * new Document. With no such pages the original is returned untouched.
 */
using DraneZo;
using DraneZo.Facades;
using System.Collections.Generic;
using System.IO;

internal sealed class PageRotator
{
	public PageRotator()
	{
	}

	public DraneZo.Document RotatePages(DraneZo.Document pdfDocument)
	{
		MemoryStream memoryStream = new MemoryStream();
		List<int> nums = new List<int>();
		foreach (Page page in pdfDocument.Pages)
		{
			if (page.Rotate != Rotation.on90)
			{
				continue;
			}
			page.Rotate = Rotation.None;
			nums.Add(page.Number);
		}
		if (nums.Count == 0)
		{
			return pdfDocument;
		}
		PdfPageEditor pdfPageEditor = new PdfPageEditor(pdfDocument)
		{
			Rotation = 90
		};
		pdfPageEditor.ProcessPages = nums.ToArray();
		pdfPageEditor.Save(memoryStream);
		// ToArray gives the new document its own buffer, so disposing memoryStream on the next
		// line does not affect it.
		DraneZo.Document document = new DraneZo.Document(new MemoryStream(memoryStream.ToArray()));
		memoryStream.Dispose();
		return document;
	}
}
