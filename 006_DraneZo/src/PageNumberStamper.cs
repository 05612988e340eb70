/*
 * Copies pagination artifacts onto pages that lack them and fills in their text. StampDocument
 * scans every page, keeping the largest single page's set of pagination artifacts and noting pages
 * that have none, and returns if no page has any. AssignArtifacts adds clones of that set to each
 * noted page. FixPage then fills every pagination artifact from header/footer settings
 * deserialized from the artifact form's dictionary. The slot is chosen by which third of the page
 * width and which half of its height the artifact's position falls in, and artifacts on excluded
 * pages are deleted.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DraneZo;
using A = DraneZo;

static class PageNumberStamper
{
    internal static void StampDocument(PageCollection pages)
    {
        List<Artifact> art = new List<Artifact>();
        List<int> is_not_done = new List<int>();

        foreach (Page page in pages)
        {
            // art is passed by ref so a page with more pagination artifacts can replace the list
            // held so far.
            GetPageArtifacts(page, ref art, is_not_done);
        }

        if (art.Count == 0)
            return;

        // Each recorded page number is used directly as the index into pages.
        AssignArtifacts(pages, art, is_not_done);

        foreach (Page page in pages)
            FixPage(page);
    }

    private static void AssignArtifacts(PageCollection pages, List<Artifact> art, List<int> is_not_done)
    {
        int page_number;
        foreach (int p_number in is_not_done)
        {
            page_number = p_number;

            foreach (Artifact p in art)
            {
                // Every noted page receives its own Clone of each artifact in the chosen set, with
                // BeginUpdates called before it is added.
                Artifact artifact = p.Clone();

                artifact.BeginUpdates();
                pages[page_number].Artifacts.Add(artifact);
            }
        }
    }

    private static void GetPageArtifacts(Page page, ref List<Artifact> art, List<int> is_not_done)
    {
        Artifact artifact = null;

        List<Artifact> tmp_art = new List<Artifact>();
        foreach (Artifact a in page.Artifacts)
        {
            artifact = a;
            if (artifact.Type != Artifact.ArtifactType.Pagination)
                continue;

            tmp_art.Add(artifact);
            artifact.BeginUpdates();
            // Position is set to the rectangle's lower-left corner, and FixPageArtifact classifies
            // the slot from this point.
            artifact.Position = new Point(artifact.Rectangle.LLX, artifact.Rectangle.LLY);
        }

        // The comparison is strict, so on equal counts the earlier page's list is kept; for
        // example, page 1 and page 2 with two each keeps page 1's.
        if (tmp_art.Count > art.Count) art = tmp_art;

        // Only pages with no pagination artifact at all are queued to receive copies.
        if (tmp_art.Count == 0)
        {
            is_not_done.Add(page.Number);
        }
    }

    private static void FixPage(Page page)
    {
        // The array is a snapshot, because FixPageArtifact may delete from page.Artifacts while
        // this loop runs.
        Artifact[] arts = new Artifact[page.Artifacts.Count];
        page.Artifacts.CopyTo(arts, 0);

        foreach (Artifact artifact in arts)
        {
            if (artifact.Type != Artifact.ArtifactType.Pagination)
                continue;

            FixPageArtifact(artifact, page);
        }
    }

    private static void FixPageArtifact(Artifact artifact, Page page)
    {
        HeaderFooterSettings settings = GetHeaderFooterSettings(artifact.Form.GetDictionary());

        // Without readable settings the artifact is left unchanged.
        if (settings == null) return;

        PageNumber pgNumber = null;
        PageDate pgDate = null;

        artifact.ApplyDictionary(artifact.Form.GetDictionary());

        A.Point artifact_pos = artifact.Position;
        DraneZo.Rectangle pg_size = page.GetPageSize();

        // The X tests split the width into thirds and the Y test splits the height into halves,
        // with Y counted upward. On a 600×800 page, position (500, 50) gives X ≥ 400 and Y < 400,
        // which selects Footer.Right. If no test matches, both pgNumber and pgDate stay null.
        if (IsBottomRight(artifact_pos, pg_size))
        {
            pgNumber = settings.Footer.Right.PageNumber;
            pgDate = settings.Footer.Right.PageDate;
        }
        else if (IsBottomCenter(artifact_pos, pg_size))
        {
            pgNumber = settings.Footer.Center.PageNumber;
            pgDate = settings.Footer.Center.PageDate;
        }
        else if (IsBottomLeft(artifact_pos, pg_size))
        {
            pgNumber = settings.Footer.Left.PageNumber;
            pgDate = settings.Footer.Left.PageDate;
        }
        else if (IsTopCenter(artifact_pos, pg_size))
        {
            pgNumber = settings.Header.Center.PageNumber;
            pgDate = settings.Header.Center.PageDate;
        }
        else if (IsTopRight(artifact_pos, pg_size))
        {
            pgNumber = settings.Header.Right.PageNumber;
            pgDate = settings.Header.Right.PageDate;
        }
        else if (IsTopLeft(artifact_pos, pg_size))
        {
            pgNumber = settings.Header.Left.PageNumber;
            pgDate = settings.Header.Left.PageDate;
        }


        // Exclusion is checked before any text is set, and a deleted artifact returns without
        // SaveUpdates.
        if (IsExcludedPage(page.Number, settings.PageRange))
        {
            page.Artifacts.Delete(artifact);
            return;
        }

        // A date in the slot takes priority over a page number.
        if (pgDate != null)
        {
            artifact.Text = pgDate.GetFormattedDate();
        }
        else if (pgNumber != null)
        {
            // A Start of -1 means no shift; otherwise both number and total are reduced by Start.
            // For example, with Start 2, page 5 of 10 gives v=3 and z=8.
            int v = settings.PageRange.Start == -1 ? page.Number : page.Number - settings.PageRange.Start;
            int z = settings.PageRange.Start == -1 ? page.GetPageCollection().Count : page.GetPageCollection().Count - settings.PageRange.Start;

            string pageNumberString = pgNumber.GetPageNumberString(v, z);
            artifact.Text = pageNumberString;
        }

        artifact.SaveUpdates();
    }


    private static bool IsExcludedPage(int page_num, PageRange pgnumber)
    {
        // A page is excluded by parity or by lying before the range. With Start 2, pages 1 and 2
        // fail page_num < 3; with Start -1, only the parity flags exclude positive page numbers.
        if ((page_num % 2 == 0 && !pgnumber.Even) || (page_num % 2 != 0 && !pgnumber.Odd) || page_num < pgnumber.Start + 1)
            return true;
        return false;
    }

    private static bool IsTopLeft(A.Point artifact_pos, DraneZo.Rectangle pg_size)
    {
        if (IsUpperHalf(artifact_pos, pg_size) && IsLeft(artifact_pos, pg_size))
            return true;
        return false;
    }

    private static bool IsTopCenter(A.Point artifact_pos, DraneZo.Rectangle pg_size)
    {
        if (IsUpperHalf(artifact_pos, pg_size) && IsCenter(artifact_pos, pg_size))
            return true;
        return false;
    }

    private static bool IsTopRight(A.Point artifact_pos, DraneZo.Rectangle pg_size)
    {
        if (IsUpperHalf(artifact_pos, pg_size) && IsRight(artifact_pos, pg_size))
            return true;
        return false;
    }

    private static bool IsBottomLeft(A.Point artifact_pos, DraneZo.Rectangle pg_size)
    {
        if (!IsUpperHalf(artifact_pos, pg_size) && IsLeft(artifact_pos, pg_size))
            return true;
        return false;
    }

    private static bool IsBottomCenter(A.Point artifact_pos, DraneZo.Rectangle pg_size)
    {
        if (!IsUpperHalf(artifact_pos, pg_size) && IsCenter(artifact_pos, pg_size))
            return true;
        return false;
    }

    private static bool IsBottomRight(A.Point artifact_pos, DraneZo.Rectangle pg_size)
    {
        if (!IsUpperHalf(artifact_pos, pg_size) && IsRight(artifact_pos, pg_size))
            return true;
        return false;
    }

    private static bool IsLeft(A.Point artifact_pos, DraneZo.Rectangle pg_size)
    {
        if (artifact_pos.X <= pg_size.Width / 3)
            return true;
        return false;
    }

    private static bool IsCenter(A.Point artifact_pos, DraneZo.Rectangle pg_size)
    {
        if (artifact_pos.X > pg_size.Width / 3 && artifact_pos.X < pg_size.Width * 2 / 3)
            return true;
        return false;
    }


    private static bool IsRight(A.Point artifact_pos, DraneZo.Rectangle pg_size)
    {
        if (artifact_pos.X >= pg_size.Width * 2 / 3)
            return true;
        return false;
    }

    private static bool IsUpperHalf(A.Point artifact_pos, DraneZo.Rectangle pg_size)
    {
        if (artifact_pos.Y >= pg_size.Height / 2)
            return true;
        return false;
    }

    /// <summary>
    /// Follows dict, then the entry's dictionary, then the stream entry, then the decoded data; any
    /// missing step returns null.
    /// </summary>
    private static HeaderFooterSettings GetHeaderFooterSettings(INamedValueMap dict)
    {
        if (dict == null)
            return null;
        INamedValueMap tableDict = null;
        IStreamObject tableEntry = dict[StringDecoder2.GetString(1580957076)];
        if (tableEntry != null)
            tableDict = tableEntry.GetDictionary();
        if (tableDict == null)
        {
            return null;
        }
        PdfStream xStream = null;
        IStreamObject streamEntry = tableDict[StringDecoder2.GetString(1580900090)];
        if (streamEntry != null)
            xStream = streamEntry.GetWav().GetValue().GetAbma();
        if (xStream == null)
        {
            return null;
        }

        using (var stream = xStream.GetDecodedData().GetStream())
        {
            // XmlSerializer throws InvalidOperationException on XML it cannot map, and the using
            // block disposes the stream once this returns.
            return (HeaderFooterSettings)new System.Xml.Serialization.XmlSerializer(typeof(HeaderFooterSettings)).Deserialize(stream);
        }
    }
}
