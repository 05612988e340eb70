/*
 * Rewrites pagination artifacts, such as header and footer text, across a page collection.
 * ProcessDocumentPages scans every page, keeps the largest pagination set found on any one page
 * and notes the pages that have none. If no page has any, it stops there. Otherwise it clones that
 * set onto the bare pages and fills each pagination artifact from XML settings stored in its
 * form's resources. The artifact's position picks the header or footer slot that supplies a page
 * number or date. Pages excluded by the settings' range lose the artifact.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using DraneZo;
using Point = DraneZo.Point;
using Rectangle = DraneZo.Rectangle;

internal static class HeaderFooterArtifactProcessor
{
	internal static void ProcessDocumentPages(PageCollection pages)
	{
		List<Artifact> list = new List<Artifact>();
		List<int> list2 = new List<int>();
		foreach (Page item in pages)
		{
			CollectPaginationArtifacts(item, ref list, list2);
		}
		if (list.Count == 0)
		{
			return;
		}
		CopyArtifactsToPages(pages, list, list2);
		foreach (Page item2 in pages)
		{
			UpdatePageArtifacts(item2);
		}
	}

	/// <summary>
	/// pageNumbers holds only the pages that had no pagination artifacts. Clone is called once per
	/// page and artifact, so no artifact object is added to two pages. BeginUpdates pairs with the
	/// SaveUpdates call in UpdateArtifact.
	/// </summary>
	private static void CopyArtifactsToPages(PageCollection pages, List<Artifact> artifacts, List<int> pageNumbers)
	{
		foreach (int item in pageNumbers)
		{
			int num = item;
			foreach (Artifact item2 in artifacts)
			{
				Artifact artifact = item2.Clone();
				artifact.BeginUpdates();
				pages[num].Artifacts.Add(artifact);
			}
		}
	}

	/// <summary>
	/// The list is passed by ref so that a page with more pagination artifacts than any earlier
	/// page replaces the caller's list. On a tie the earlier page wins, because the test is strict.
	/// Position becomes the rectangle's lower-left corner, which UpdateArtifact uses to pick a
	/// slot.
	/// </summary>
	private static void CollectPaginationArtifacts(Page page, ref List<Artifact> artifacts, List<int> pageNumbers)
	{
		Artifact artifact = default(Artifact);
		List<Artifact> list = new List<Artifact>();
		foreach (Artifact artifact2 in page.Artifacts)
		{
			artifact = artifact2;
			if (artifact.Type != Artifact.ArtifactType.Pagination)
			{
				continue;
			}
			list.Add(artifact);
			artifact.BeginUpdates();
			artifact.Position = new Point(artifact.Rectangle.LowerLeftX, artifact.Rectangle.LowerLeftY);
		}
		if (list.Count > artifacts.Count)
		{
			artifacts = list;
		}
		if (list.Count == 0)
		{
			pageNumbers.Add(page.Number);
		}
	}

	private static void UpdatePageArtifacts(Page page)
	{
		// Copies to an array first, because UpdateArtifact may Delete the artifact from
		// page.Artifacts while this loop runs.
		Artifact[] array = new Artifact[page.Artifacts.Count];
		page.Artifacts.CopyTo(array, 0);
		Artifact[] array2 = array;
		foreach (Artifact artifact in array2)
		{
			if (artifact.Type == Artifact.ArtifactType.Pagination)
			{
				UpdateArtifact(artifact, page);
			}
		}
	}

	private static void UpdateArtifact(Artifact artifact, Page page)
	{
		HeaderFooterSettings headerFooterSettings = ReadHeaderFooterSettings(artifact.Form.hkxp());
		if (headerFooterSettings == null)
		{
			return;
		}
		PageNumber pageNumber = null;
		PageDate pageDate = null;
		artifact.SetFormProperties(artifact.Form.hkxp());
		Point position = artifact.Position;
		Rectangle rectangle = page.hife();
		// The halves and thirds split the page into six slots that cover every position. On a 600
		// by 800 page, position (250, 40) has X between 200 and 400 and Y below 400, so it lands
		// in the footer center.
		if (IsFooterRight(position, rectangle))
		{
			pageNumber = headerFooterSettings.Footer.Right.PageNumber;
			pageDate = headerFooterSettings.Footer.Right.PageDate;
		}
		else if (IsFooterCenter(position, rectangle))
		{
			pageNumber = headerFooterSettings.Footer.Center.PageNumber;
			pageDate = headerFooterSettings.Footer.Center.PageDate;
		}
		else if (IsFooterLeft(position, rectangle))
		{
			pageNumber = headerFooterSettings.Footer.Left.PageNumber;
			pageDate = headerFooterSettings.Footer.Left.PageDate;
		}
		else if (IsHeaderCenter(position, rectangle))
		{
			pageNumber = headerFooterSettings.Header.Center.PageNumber;
			pageDate = headerFooterSettings.Header.Center.PageDate;
		}
		else if (IsHeaderRight(position, rectangle))
		{
			pageNumber = headerFooterSettings.Header.Right.PageNumber;
			pageDate = headerFooterSettings.Header.Right.PageDate;
		}
		else if (IsHeaderLeft(position, rectangle))
		{
			pageNumber = headerFooterSettings.Header.Left.PageNumber;
			pageDate = headerFooterSettings.Header.Left.PageDate;
		}
		// This check runs after slot selection and deletes the artifact outright, so an excluded
		// page keeps no pagination text at all.
		if (IsExcludedPage(page.Number, headerFooterSettings.PageRange))
		{
			page.Artifacts.Delete(artifact);
			return;
		}
		// A date wins when the slot defines both. With neither, the text stays as it is, but the
		// updates are still saved.
		if (pageDate != null)
		{
			artifact.Text = pageDate.GetFormattedDate();
		}
		else if (pageNumber != null)
		{
			// A Start of -1 counts from the page's own number. Otherwise both values shift by
			// Start, so with Start 2, page 5 of 10 becomes 3 of 8.
			int sequenceNumber = ((headerFooterSettings.PageRange.Start == -1) ? page.Number : (page.Number - headerFooterSettings.PageRange.Start));
			int totalPages = ((headerFooterSettings.PageRange.Start == -1) ? page.hied().Count : (page.hied().Count - headerFooterSettings.PageRange.Start));
			string pageNumberString = pageNumber.GetPageNumberString(sequenceNumber, totalPages);
			artifact.Text = pageNumberString;
		}
		artifact.SaveUpdates();
	}

	/// <summary>
	/// Drops pages whose parity is switched off and pages numbered at or below Start. Start 2
	/// excludes pages 1 and 2, while Start -1 sets the threshold to 0.
	/// </summary>
	private static bool IsExcludedPage(int pageNumber, PageRange range)
	{
		if (pageNumber % 2 == 0 && !range.Even)
		{
			return true;
		}
		if (pageNumber % 2 != 0 && !range.Odd)
		{
			return true;
		}
		if (pageNumber < range.Start + 1)
		{
			return true;
		}
		return false;
	}

	private static bool IsHeaderLeft(Point position, Rectangle pageRect)
	{
		if (IsUpperHalf(position, pageRect))
		{
			return IsLeftThird(position, pageRect);
		}
		return false;
	}

	private static bool IsHeaderCenter(Point position, Rectangle pageRect)
	{
		if (IsUpperHalf(position, pageRect))
		{
			return IsMiddleThird(position, pageRect);
		}
		return false;
	}

	private static bool IsHeaderRight(Point position, Rectangle pageRect)
	{
		if (IsUpperHalf(position, pageRect))
		{
			return IsRightThird(position, pageRect);
		}
		return false;
	}

	private static bool IsFooterLeft(Point position, Rectangle pageRect)
	{
		if (!IsUpperHalf(position, pageRect))
		{
			return IsLeftThird(position, pageRect);
		}
		return false;
	}

	private static bool IsFooterCenter(Point position, Rectangle pageRect)
	{
		if (!IsUpperHalf(position, pageRect))
		{
			return IsMiddleThird(position, pageRect);
		}
		return false;
	}

	private static bool IsFooterRight(Point position, Rectangle pageRect)
	{
		if (!IsUpperHalf(position, pageRect))
		{
			return IsRightThird(position, pageRect);
		}
		return false;
	}

	private static bool IsLeftThird(Point position, Rectangle pageRect)
	{
		return position.X <= (double)pageRect.Width / 3.0;
	}

	private static bool IsMiddleThird(Point position, Rectangle pageRect)
	{
		if (position.X > (double)pageRect.Width / 3.0)
		{
			return position.X < (double)pageRect.Width * 2.0 / 3.0;
		}
		return false;
	}

	private static bool IsRightThird(Point position, Rectangle pageRect)
	{
		return position.X >= (double)pageRect.Width * 2.0 / 3.0;
	}

	private static bool IsUpperHalf(Point position, Rectangle pageRect)
	{
		return position.Y >= (double)pageRect.Height / 2.0;
	}

	/// <summary>
	/// Follows resources to a named dictionary, then to an appearance and its stream. It returns
	/// null as soon as any link is missing.
	/// </summary>
	private static HeaderFooterSettings ReadHeaderFooterSettings(INamedNodeCollection resources)
	{
		if (resources == null)
		{
			return null;
		}
		INamedNodeCollection dictionary = null;
		if (resources[StringTable5.Lookup(-844450334)] != null)
		{
			dictionary = resources[StringTable5.Lookup(-844450334)].__n60ce7a6f460d0f6727ed136b();
		}
		if (dictionary == null)
		{
			return null;
		}
		Appearance appearance = null;
		if (dictionary[StringTable5.Lookup(-844425257)] != null)
		{
			appearance = dictionary[StringTable5.Lookup(-844425257)].__nbad25f458777881a9093bb20().__n239081240f4a52041fe794af().__n2ac0737d8fb08834d040709b();
		}
		if (appearance == null)
		{
			return null;
		}
		Stream stream = appearance.__nb86fcbca087e7fd5a0207988().__n17cef8989d57d11ddcf4d48c();
		try
		{
			// DTDs are ignored and no XmlResolver is set, so no external resources are resolved. A
			// malformed document makes Deserialize throw, and the exception leaves
			// ProcessDocumentPages after the finally block disposes the stream.
			XmlReaderSettings readerSettings = new XmlReaderSettings();
			readerSettings.DtdProcessing = DtdProcessing.Ignore;
			readerSettings.XmlResolver = null;
			using (XmlReader reader = XmlReader.Create(stream, readerSettings))
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(HeaderFooterSettings));
				return (HeaderFooterSettings)xmlSerializer.Deserialize(reader);
			}
		}
		finally
		{
			if (stream != null)
			{
				((IDisposable)stream).Dispose();
			}
		}
	}
}
