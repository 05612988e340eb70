/// <summary>
/// Rewrites pagination artifacts across pages. ProcessDocument scans each page, sets every
/// pagination artifact's Position to its Rectangle's lower-left corner, keeps the largest such list
/// and notes pages with none. If no page has one it stops; otherwise each empty page receives the
/// object from __n001c53663032c88e4ac617cc() for every artifact in that list, and then every page
/// is visited. There, a pagination artifact whose form carries header/footer settings is deleted
/// when the page range excludes the page, or gets its text from the date or page number of the slot
/// its Position falls in.
/// </summary>
internal static class PdfArtifactCleaner
{
    /// <summary>
    /// Collecting, filling and updating must run in this order: the update pass reads the Position
    /// set during collection and must also see the artifacts added to empty pages.
    /// </summary>
    internal static void ProcessDocument(DraneZo.PageCollection pages)
    {
        System.Collections.Generic.List<DraneZo.Artifact> list;
        list = new System.Collections.Generic.List<DraneZo.Artifact>();
        System.Collections.Generic.List<int> list2;
        list2 = new System.Collections.Generic.List<int>();
        System.Collections.Generic.IEnumerator<DraneZo.Page> enumerator;
        enumerator = pages.GetEnumerator();
        while (enumerator.MoveNext())
        {
            DraneZo.Page page;
            page = enumerator.Current;
            // list is passed by ref so the callee can swap in a page's own list when it holds more
            // pagination artifacts; list2 gathers the numbers of pages with none.
            PdfArtifactCleaner.CollectPaginationArtifacts(page, ref list, list2);
        }
        // An empty list means no page has any pagination artifact, so nothing is added, updated or
        // saved.
        if (list.Count == 0)
        {
            return;
        }
        PdfArtifactCleaner.CopyArtifactsToPages(pages, list, list2);
        System.Collections.Generic.IEnumerator<DraneZo.Page> enumerator2;
        enumerator2 = pages.GetEnumerator();
        while (enumerator2.MoveNext())
        {
            DraneZo.Page page2;
            page2 = enumerator2.Current;
            PdfArtifactCleaner.UpdatePage(page2);
        }
    }

    /// <summary>
    /// For each listed page number, adds one new artifact per source entry; e.g. 3 empty pages and
    /// 2 source artifacts give 6 additions. Each one comes from a fresh
    /// __n001c53663032c88e4ac617cc() call on the shared source artifact.
    /// </summary>
    private static void CopyArtifactsToPages(DraneZo.PageCollection pages, System.Collections.Generic.List<DraneZo.Artifact> artifacts, System.Collections.Generic.List<int> pageNumbers)
    {
        System.Collections.Generic.IEnumerator<int> enumerator;
        enumerator = pageNumbers.GetEnumerator();
        while (enumerator.MoveNext())
        {
            int i;
            i = enumerator.Current;
            System.Collections.Generic.IEnumerator<DraneZo.Artifact> enumerator2;
            enumerator2 = artifacts.GetEnumerator();
            while (enumerator2.MoveNext())
            {
                DraneZo.Artifact artifact;
                artifact = enumerator2.Current;
                DraneZo.Artifact artifact2;
                artifact2 = artifact.__n001c53663032c88e4ac617cc();
                // The new artifact enters update mode as the collected ones did, matching the
                // SaveUpdates that UpdateArtifact ends with.
                artifact2.BeginUpdates();
                // The page number is used directly as the index into pages.
                pages[i].Artifacts.Add(artifact2);
            }
        }
    }

    /// <summary>
    /// Each pagination artifact on the page is put in update mode and gets its Position set to its
    /// Rectangle's lower-left corner, the point the zone tests later read; other artifact types are
    /// left alone.
    /// </summary>
    private static void CollectPaginationArtifacts(DraneZo.Page page, ref System.Collections.Generic.List<DraneZo.Artifact> largest, System.Collections.Generic.List<int> emptyPages)
    {
        DraneZo.Artifact artifact;
        System.Collections.Generic.IEnumerator<DraneZo.Artifact> enumerator;
        enumerator = page.Artifacts.GetEnumerator();
        System.Collections.Generic.List<DraneZo.Artifact> list;
        list = new System.Collections.Generic.List<DraneZo.Artifact>();
        while (enumerator.MoveNext())
        {
            artifact = enumerator.Current;
            if (artifact.Type != DraneZo.Artifact.ArtifactType.Pagination)
            {
                continue;
            }
            list.Add(artifact);
            artifact.BeginUpdates();
            artifact.Position = new DraneZo.Point(artifact.Rectangle.LLX, artifact.Rectangle.LLY);
        }
        // Strictly greater, so a tie keeps the earlier page's list; e.g. counts 2, 3, 3 keep the
        // second page's list.
        if (list.Count > largest.Count)
        {
            largest = list;
        }
        // A page counts as empty when it has no pagination artifacts, even if it has artifacts of
        // other types.
        if (list.Count == 0)
        {
            emptyPages.Add(page.Number);
        }
    }

    /// <summary>
    /// Works on a snapshot array because UpdateArtifact may delete from page.Artifacts while this
    /// loop is still running.
    /// </summary>
    private static void UpdatePage(DraneZo.Page page)
    {
        DraneZo.Artifact[] array;
        array = new DraneZo.Artifact[page.Artifacts.Count];
        page.Artifacts.CopyTo(array, 0);
        DraneZo.Artifact[] array2;
        array2 = array;
        for (int i = 0; i < array2.Length; i++)
        {
            DraneZo.Artifact artifact;
            artifact = array2[i];
            if (artifact.Type == DraneZo.Artifact.ArtifactType.Pagination)
            {
                PdfArtifactCleaner.UpdateArtifact(artifact, page);
            }
        }
    }

    /// <summary>
    /// Settings come from the form's resources via hlee(); when none are found the method returns
    /// without changing the text or calling SaveUpdates.
    /// </summary>
    private static void UpdateArtifact(DraneZo.Artifact artifact, DraneZo.Page page)
    {
        DraneZo.HeaderFooterSettings headerFooterSettings;
        headerFooterSettings = PdfArtifactCleaner.ReadHeaderFooterSettings(artifact.Form.hlee());
        if (headerFooterSettings == null)
        {
            return;
        }
        DraneZo.PageNumber pageNumber;
        pageNumber = null;
        DraneZo.PageDate pageDate;
        pageDate = null;
        artifact.hddh(artifact.Form.hlee());
        DraneZo.Point position;
        position = artifact.Position;
        DraneZo.Rectangle rectangle;
        rectangle = page.hils();
        // The column thirds and the half-height split leave no gaps or overlaps, so exactly one of
        // the six tests matches any finite position. For example, on a 600 by 800 page, X 300 with
        // Y 50 is footer center, and X 450 with Y 700 is header right.
        if (PdfArtifactCleaner.IsFooterRight(position, rectangle))
        {
            pageNumber = headerFooterSettings.Footer.Right.PageNumber;
            pageDate = headerFooterSettings.Footer.Right.PageDate;
        }
        else if (PdfArtifactCleaner.IsFooterCenter(position, rectangle))
        {
            pageNumber = headerFooterSettings.Footer.Center.PageNumber;
            pageDate = headerFooterSettings.Footer.Center.PageDate;
        }
        else if (PdfArtifactCleaner.IsFooterLeft(position, rectangle))
        {
            pageNumber = headerFooterSettings.Footer.Left.PageNumber;
            pageDate = headerFooterSettings.Footer.Left.PageDate;
        }
        else if (PdfArtifactCleaner.IsHeaderCenter(position, rectangle))
        {
            pageNumber = headerFooterSettings.Header.Center.PageNumber;
            pageDate = headerFooterSettings.Header.Center.PageDate;
        }
        else if (PdfArtifactCleaner.IsHeaderRight(position, rectangle))
        {
            pageNumber = headerFooterSettings.Header.Right.PageNumber;
            pageDate = headerFooterSettings.Header.Right.PageDate;
        }
        else if (PdfArtifactCleaner.IsHeaderLeft(position, rectangle))
        {
            pageNumber = headerFooterSettings.Header.Left.PageNumber;
            pageDate = headerFooterSettings.Header.Left.PageDate;
        }
        // Exclusion is tested after the slot lookup and before any text change; on an excluded
        // page the artifact is deleted and SaveUpdates is skipped.
        if (PdfArtifactCleaner.IsPageExcluded(page.Number, headerFooterSettings.PageRange))
        {
            page.Artifacts.Delete(artifact);
            return;
        }
        // A date in the chosen slot takes precedence over a page number; a slot with neither
        // leaves Text as it was and only saves.
        if (pageDate != null)
        {
            artifact.Text = pageDate.GetFormattedDate();
        }
        else if (pageNumber != null)
        {
            int num;
            // With Start -1 the page's own Number and the hikr().Count total are used; otherwise
            // both are reduced by Start, e.g. Start 2, page 5 and Count 10 give 3 of 8.
            num = ((headerFooterSettings.PageRange.Start != -1) ? (page.Number - headerFooterSettings.PageRange.Start) : page.Number);
            int num2;
            num2 = ((headerFooterSettings.PageRange.Start != -1) ? (page.hikr().Count - headerFooterSettings.PageRange.Start) : page.hikr().Count);
            string text;
            text = pageNumber.GetPageNumberString(num, num2);
            artifact.Text = text;
        }
        artifact.SaveUpdates();
    }

    /// <summary>
    /// Parity is tested first: an even number is excluded when Even is false, and an odd one when
    /// Odd is false.
    /// </summary>
    private static bool IsPageExcluded(int number, DraneZo.PageRange range)
    {
        if (number % 2 == 0)
        {
            DraneZo.PageRange pageRange;
            pageRange = range;
            if (!pageRange.Even)
            {
                return true;
            }
        }
        if (number % 2 != 0)
        {
            DraneZo.PageRange pageRange2;
            pageRange2 = range;
            if (!pageRange2.Odd)
            {
                return true;
            }
        }
        // Beyond parity, pages numbered up to Start are excluded, e.g. Start 2 excludes pages 1
        // and 2; with Start -1 only numbers below 0 are.
        return number < range.Start + 1;
    }

    /// <summary>
    /// Each header test needs IsUpperHalf plus one column test; the footer tests below need its
    /// negation instead.
    /// </summary>
    private static bool IsHeaderLeft(DraneZo.Point position, DraneZo.Rectangle bounds)
    {
        DraneZo.Point point;
        point = position;
        DraneZo.Rectangle rectangle;
        rectangle = bounds;
        if (PdfArtifactCleaner.IsUpperHalf(point, rectangle))
        {
            DraneZo.Point point2;
            point2 = position;
            DraneZo.Rectangle rectangle2;
            rectangle2 = bounds;
            return PdfArtifactCleaner.IsLeft(point2, rectangle2);
        }
        return false;
    }

    private static bool IsHeaderCenter(DraneZo.Point position, DraneZo.Rectangle bounds)
    {
        DraneZo.Point point;
        point = position;
        DraneZo.Rectangle rectangle;
        rectangle = bounds;
        if (PdfArtifactCleaner.IsUpperHalf(point, rectangle))
        {
            DraneZo.Point point2;
            point2 = position;
            DraneZo.Rectangle rectangle2;
            rectangle2 = bounds;
            return PdfArtifactCleaner.IsCenter(point2, rectangle2);
        }
        return false;
    }

    private static bool IsHeaderRight(DraneZo.Point position, DraneZo.Rectangle bounds)
    {
        DraneZo.Point point;
        point = position;
        DraneZo.Rectangle rectangle;
        rectangle = bounds;
        if (PdfArtifactCleaner.IsUpperHalf(point, rectangle))
        {
            DraneZo.Point point2;
            point2 = position;
            DraneZo.Rectangle rectangle2;
            rectangle2 = bounds;
            return PdfArtifactCleaner.IsRight(point2, rectangle2);
        }
        return false;
    }

    /// <summary>
    /// Footer means IsUpperHalf is false, so a Y of exactly half the height counts as header.
    /// </summary>
    private static bool IsFooterLeft(DraneZo.Point position, DraneZo.Rectangle bounds)
    {
        DraneZo.Point point;
        point = position;
        DraneZo.Rectangle rectangle;
        rectangle = bounds;
        if (!PdfArtifactCleaner.IsUpperHalf(point, rectangle))
        {
            DraneZo.Point point2;
            point2 = position;
            DraneZo.Rectangle rectangle2;
            rectangle2 = bounds;
            return PdfArtifactCleaner.IsLeft(point2, rectangle2);
        }
        return false;
    }

    private static bool IsFooterCenter(DraneZo.Point position, DraneZo.Rectangle bounds)
    {
        DraneZo.Point point;
        point = position;
        DraneZo.Rectangle rectangle;
        rectangle = bounds;
        if (!PdfArtifactCleaner.IsUpperHalf(point, rectangle))
        {
            DraneZo.Point point2;
            point2 = position;
            DraneZo.Rectangle rectangle2;
            rectangle2 = bounds;
            return PdfArtifactCleaner.IsCenter(point2, rectangle2);
        }
        return false;
    }

    private static bool IsFooterRight(DraneZo.Point position, DraneZo.Rectangle bounds)
    {
        DraneZo.Point point;
        point = position;
        DraneZo.Rectangle rectangle;
        rectangle = bounds;
        if (!PdfArtifactCleaner.IsUpperHalf(point, rectangle))
        {
            DraneZo.Point point2;
            point2 = position;
            DraneZo.Rectangle rectangle2;
            rectangle2 = bounds;
            return PdfArtifactCleaner.IsRight(point2, rectangle2);
        }
        return false;
    }

    /// <summary>
    /// The width is cut into thirds from X = 0. Left includes X at one third, right includes X at
    /// two thirds, and center lies strictly between, so with width 600, X 200 is left and X 400 is
    /// right.
    /// </summary>
    private static bool IsLeft(DraneZo.Point position, DraneZo.Rectangle bounds)
    {
        double x;
        x = position.X;
        DraneZo.Rectangle rectangle;
        rectangle = bounds;
        return x <= rectangle.Width / 3.0;
    }

    private static bool IsCenter(DraneZo.Point position, DraneZo.Rectangle bounds)
    {
        DraneZo.Point point;
        point = position;
        DraneZo.Rectangle rectangle;
        rectangle = bounds;
        if (point.X > rectangle.Width / 3.0)
        {
            DraneZo.Point point2;
            point2 = position;
            DraneZo.Rectangle rectangle2;
            rectangle2 = bounds;
            return point2.X < rectangle2.Width * 2.0 / 3.0;
        }
        return false;
    }

    private static bool IsRight(DraneZo.Point position, DraneZo.Rectangle bounds)
    {
        double x;
        x = position.X;
        DraneZo.Rectangle rectangle;
        rectangle = bounds;
        return x >= rectangle.Width * 2.0 / 3.0;
    }

    /// <summary>
    /// Compares Y with half the rectangle's Height without using its origin; e.g. Height 800 puts Y
    /// 400 and above in the upper half.
    /// </summary>
    private static bool IsUpperHalf(DraneZo.Point position, DraneZo.Rectangle bounds)
    {
        double y;
        y = position.Y;
        DraneZo.Rectangle rectangle;
        rectangle = bounds;
        return y >= (double)rectangle.Height / 2.0;
    }

    /// <summary>
    /// Follows the resources to a nested collection under one key, then to an entry under another,
    /// then through that entry's document to a settings node; a missing link at any step returns
    /// null.
    /// </summary>
    private static DraneZo.HeaderFooterSettings ReadHeaderFooterSettings(INamedObjectCollection resources)
    {
        if (resources == null)
        {
            return null;
        }
        INamedObjectCollection collection;
        collection = null;
        IDocumentObject entry;
        entry = resources[StringTable2.ezih(936952954)];
        if (entry != null)
        {
            collection = entry.__nce988007bbac7410c647fb11();
        }
        if (collection == null)
        {
            return null;
        }
        IDocumentObject settingsEntry;
        settingsEntry = collection[StringTable2.ezih(936994706)];
        IBranchNode settings;
        settings = null;
        if (settingsEntry != null)
        {
            settings = settingsEntry.GetDocument().GetOuter().GetSettings();
        }
        if (settings == null)
        {
            return null;
        }
        System.IO.Stream stream;
        // The stream is disposed in the finally block whether deserialization succeeds or throws;
        // exceptions still reach UpdateArtifact and ProcessDocument, which do not catch them.
        stream = settings.__nf8beab74df52376dc7dd92a4().__n50122c0eea9773d1f37ddfd5();
        try
        {
            System.Xml.Serialization.XmlSerializer xmlSerializer;
            xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(DraneZo.HeaderFooterSettings));
            System.Xml.XmlReaderSettings readerSettings;
            readerSettings = new System.Xml.XmlReaderSettings();
            // DTDs are ignored, and with XmlResolver set to null no external resources are fetched
            // while reading.
            readerSettings.DtdProcessing = System.Xml.DtdProcessing.Ignore;
            readerSettings.XmlResolver = null;
            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(stream, readerSettings))
            {
                // XML that does not match HeaderFooterSettings makes Deserialize throw
                // InvalidOperationException.
                return (DraneZo.HeaderFooterSettings)xmlSerializer.Deserialize(reader);
            }
        }
        finally
        {
            if (stream != null)
            {
                global::System.IDisposable disposable;
                disposable = stream as global::System.IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
    }
}
