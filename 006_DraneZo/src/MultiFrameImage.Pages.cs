using System;
using System.Collections.Generic;
using System.IO;

internal sealed partial class MultiFrameImage : oxy, ght, edu
{
    /// <summary>
    /// Creates new instance of the collection including one page.
    /// </summary>
    /// <param name="page">page to include in collection.</param>
    ///
    /// <exception cref="ArgumentNullException">page is null</exception>
    ///
    public MultiFrameImage(ImagePage page)
    {
        // The list and a default byte order exist before the null check, so an early throw still
        // leaves the fields initialized.
        pages = new List<ImagePage>();
        byteOrder = ByteOrder.LittleEndian;

        if (page == null)
        {
            throw new ArgumentNullException(StringTable.aavq(243873100));
        }

        // The page is added before it is made active, because SetActivePage rejects a page whose
        // owner is not this collection.
        AddPage(page);
        // The byte order follows the first page's source, replacing the little-endian default set
        // above.
        byteOrder = page.btxx().eaqv();
        SetActivePage(page);
        aeog(new FrameProxy(this));
        __n1f4a553924dc76a592918a56(false);
    }

    /// <summary>
    /// Creates new instance of the collection.
    /// </summary>
    /// <param name="pages">pages to add to collection.</param>
    ///
    /// <exception cref="ArgumentNullException">pages is null</exception>
    ///
    public MultiFrameImage(ImagePage[] pages)
    {
        this.pages = new List<ImagePage>();
        byteOrder = ByteOrder.LittleEndian;

        if (pages == null)
        {
            throw new ArgumentNullException(StringTable.aavq(243873115));
        }

        // With an empty array no page is active, so GetActivePage throws until a page is added and
        // made active.
        if (pages.Length != 0)
        {
            AddPages(pages);
            // The first page becomes active, and its source supplies the byte order.
            SetActivePage(pages[0]);
            byteOrder = GetActivePage().btxx().eaqv();
        }

        aeog(new FrameProxy(this));
        __n1f4a553924dc76a592918a56(false);
    }

    /// <summary>
    /// Returns tiff as the format of the multi-page collection.
    /// </summary>
    public override ImageFormat2 GetFormat()
    {
        return ImageFormat2.Tiff;
    }

    /// <summary>
    /// Gets the flag of the current page's source.
    /// </summary>
    public override bool GetFlagValue()
    {
        return GetActivePage().btxx().eaqi();
    }

    /// <summary>
    /// Sets the flag of the current page's source.
    /// </summary>
    public override void SetFlagValue(bool value)
    {
        GetActivePage().btxx().eaqj(value);
        // After the source flag changes, the page is told about it so its own state follows.
        GetActivePage().btyf();
    }

    public ByteOrder GetByteOrder()
    {
        efwg();
        return byteOrder;
    }

    public void SetByteOrder(ByteOrder value)
    {
        efwg();
        byteOrder = value;
        // Changing the byte order marks the collection as changed, so the next save writes the new
        // order.
        __n6980f34ef09946a733235103(true);
    }

    /// <summary>
    /// Gets horizontal resolution in dpi.
    /// </summary>
    public override double GetXResolution()
    {
        return GetActivePage().btxx().eaub() != null ? GetActivePage().btxx().eaub().fftk() : base.GetXResolution();
    }

    /// <summary>
    /// The value passed in becomes the first argument of SetResolution, its horizontal value, and
    /// the current vertical value is kept.
    /// </summary>
    public override void SetYResolution(double value)
    {
        if (GetActivePage().btxx().eauf() != null)
        {
            SetResolution(value, GetActivePage().btxx().eauf().fftk());
        }
        else
        {
            SetResolution(value, base.GetYResolution());
        }
        __n6980f34ef09946a733235103(true);
    }

    /// <summary>
    /// Gets vertical resolution in dpi.
    /// </summary>
    public override double GetYResolution()
    {
        return GetActivePage().btxx().eauf() != null ? GetActivePage().btxx().eauf().fftk() : base.GetYResolution();
    }

    /// <summary>
    /// The value passed in becomes the second argument of SetResolution, its vertical value, and
    /// the current horizontal value is kept.
    /// </summary>
    public override void SetXResolution(double value)
    {
        if (GetActivePage().btxx().eaub() != null)
        {
            SetResolution(GetActivePage().btxx().eaub().fftk(), value);
        }
        else
        {
            SetResolution(base.GetXResolution(), value);
        }
        __n6980f34ef09946a733235103(true);
    }

    public ImagePage GetActivePage()
    {
        efwg();
        // Fails rather than returning null when no page is active, for example after the
        // empty-array constructor or ReleasePages.
        if (activePage == null)
        {
            throw new ffw(StringTable.aavq(243873110));
        }
        return activePage;
    }

    public void SetActivePage(ImagePage value)
    {
        efwg();
        // Null is accepted and clears the active page; a page that is not null must already be
        // owned by this collection.
        if (value != null)
        {
            if (object.ReferenceEquals(value.ffrw(), this) != true)
            {
                throw new ffw(StringTable.aavq(243873039));
            }
        }

        this.activePage = value;
    }

    /// <summary>
    /// Gets all pages of collection in array.
    /// </summary>
    /// <returns>Array of images of the collection.</returns>
    ///
    public ImagePage[] GetPages()
    {
        efwg();
        // Returns a copy, so callers can loop over it while the collection changes.
        ImagePage[] retvals = new ImagePage[pages.Count];
        pages.CopyTo(retvals, 0);
        return retvals;
    }

    /// <summary>
    /// Gets the page information of the current page.
    /// </summary>
    public PageInfo GetPageInfo()
    { return activePage.btxy(); }

    /// <summary>
    /// Sets the page information of the current page.
    /// </summary>
    public void SetPageInfo(PageInfo value)
    { activePage.btxz(value); }

    /// <summary>
    /// Returns the number of images in the collection.
    /// </summary>
    public override int GetPageCount()
    {
        return GetPages().Length;
    }

    /// <summary>
    /// Returns all images in the collection.
    /// </summary>
    /// <returns>Array of images in the collection.</returns>
    public override ujf[] GetPageList()
    { ujf[] temp = GetPages(); return temp; }

    /// <summary>
    /// Returns current image of the collection.
    /// </summary>
    public override ujf __nea7057afffb8ab476cd27aa5()
    {
        return GetActivePage();
    }

    public override bool HasChanges()
    {
        return base.HasChanges();
    }

    /// <summary>
    /// Adds new image to collection.
    /// </summary>
    /// <param name="image">Image to add</param>
    /// <exception cref="ArgumentNullException">image is null</exception>
    public void AddImage(aej image)
    {
        if (image == null)
        {
            throw new ArgumentNullException(StringTable.aavq(243873216));
        }

        AddPage(new ImagePage(image));
    }

    /// <summary>
    /// Calls the flush of every page of the collection.
    /// </summary>
    public void FlushAll()
    {
        foreach (ImagePage page in GetPages())
        {
            page.btyc();
        }
    }

    /// <summary>
    /// Sets the horizontal and vertical device resolution (dpi) of the image.
    /// </summary>
    /// <param name="rh">Horizontal device resolution</param>
    /// <param name="rv">Vertical device resolution</param>
    public override void SetResolution(double rh, double rv)
    {
        // Convert.ToUInt32 rounds to the nearest whole number, so 299.5 dpi is stored as 300 with
        // banker's rounding, and negative values throw an OverflowException.
        GetActivePage().btxx().eauc(new ujl(Convert.ToUInt32(rh)));
        GetActivePage().btxx().eaug(new ujl(Convert.ToUInt32(rv)));
    }

    /// <summary>
    /// Writes every page of the collection while holding the lock.
    /// </summary>
    /// <param name="bNewLocation">Flag passed to every page.</param>
    /// <param name="options">Options passed to every page.</param>
    public override void WritePagesLocked(bool bNewLocation, CmykColor options)
    {
        // The call paired with cpvz runs in finally, so it runs even when writing a page throws.
        lock (cpvl)
        {
            try
            {
                cpvz();
                foreach (ImagePage page in GetPages())
                {
                    page.aepf(bNewLocation, options);
                }
            }
            finally
            {
                cpwa();
            }
        }
    }

    /// <summary>
    /// Adds page to the end of collection.
    /// </summary>
    /// <param name="page">Image to add to the end of collection.</param>
    ///
    /// <exception cref="ffw">Page belongs to another collection.</exception>
    ///
    public void AddPage(ImagePage page)
    {
        efwg();
        // A page with no owner is claimed. A page already owned by this collection is added again,
        // so the same page can appear twice.
        if (page.ffrw() == null || object.ReferenceEquals(page.ffrw(), this) == true)
        {
            page.ffsr(this);
            pages.Add(page);
        }
        else
        {
            throw new ffw(StringTable.aavq(243873247));
        }
    }

    /// <summary>
    /// Adds copies of the pages of specified image collection to the end of collection.
    /// </summary>
    /// <param name="imageCollection">Image collection to add to the end of collection.</param>
    public void MergeFrom(MultiFrameImage imageCollection)
    {
        int count = imageCollection.pages.Count;
        for (int i = 0; i < count; i++)
        {
            ImagePage page = imageCollection.pages[i];
            if (page != null)
            {
                // The pages are copied, because the source pages stay owned by the other
                // collection and AddPage would reject them.
                ImagePage temp = ImagePage.btyd(page);
                AddPage(temp);
            }
        }
    }

    /// <summary>
    /// Adds a range of pages to the end of collection.
    /// </summary>
    /// <param name="pages">Images to add to the end of collection.</param>
    ///
    /// <exception cref="ffw">Pages is null</exception>
    ///
    public void AddPages(ImagePage[] pages)
    {
        efwg();
        if (pages == null)
        {
            throw new ffw(StringTable.aavq(243873266));
        }

        // Every page is checked before any owner changes, so a bad element leaves the collection
        // unchanged.
        for (int i = 0; i < pages.Length; i++)
        {
            if (pages[i] == null)
            {
                throw new ffw(StringTable.aavq(243873181));
            }

            if (object.ReferenceEquals(pages[i].ffrw(), this) != true && pages[i].ffrw() != null)
            {
                throw new ffw(StringTable.aavq(243873247));
            }
        }

        foreach (ImagePage item in pages)
        {
            item.ffsr(this);
        }

        this.pages.AddRange(pages);
    }

    /// <summary>
    /// Adds page to specified position in collection.
    /// </summary>
    /// <param name="index">Zero-based index at which page is inserted.</param>
    /// <param name="page">Image to insert into collection.</param>
    ///
    /// <exception cref="ffw">Page is null or index out of range</exception>
    ///
    public void InsertPage(int index, ImagePage page)
    {
        efwg();
        if (page == null)
        {
            throw new ffw(StringTable.aavq(243873355));
        }

        if (object.ReferenceEquals(page.ffrw(), this) != true && page.ffrw() != null)
        {
            throw new ffw(StringTable.aavq(243873247));
        }

        // Only the range 0 to Count-1 is accepted, so InsertPage cannot append at Count; AddPage
        // does that.
        if (pages.Count <= index || index < 0)
        {
            throw new ffw(StringTable.aavq(243873375));
        }

        pages.Insert(index, page);
        page.ffsr(this);
    }

    /// <summary>
    /// Replaces page in collection and returns replaced one.
    /// </summary>
    /// <param name="index">Zero-based index at which page is replaced.</param>
    /// <param name="page">Image to replace collection.</param>
    /// <returns>Replaced image is collection is returned.</returns>
    ///
    /// <exception cref="ffw">Page is null or index out of range.</exception>
    ///
    public ImagePage ReplacePage(int index, ImagePage page)
    {
        efwg();
        if (page == null)
        {
            throw new ffw(StringTable.aavq(243873355));
        }

        if (object.ReferenceEquals(page.ffrw(), this) != true && page.ffrw() != null)
        {
            throw new ffw(StringTable.aavq(243873247));
        }

        if (pages.Count <= index || index < 0)
        {
            throw new ffw(StringTable.aavq(243873392));
        }

        // The new page is claimed before the swap. If the replaced page was active, the first page
        // becomes active, and the replaced page is then released.
        page.ffsr(this);
        ImagePage replaced = this.pages[index];
        this.pages.RemoveAt(index);
        this.pages.Insert(index, page);
        if (object.ReferenceEquals(GetActivePage(), replaced) == true)
        {
            this.SetActivePage(this.pages[0]);
        }

        replaced.ffsr(null);
        return replaced;
    }

    /// <summary>
    /// Removes page from specified position from collection.
    /// </summary>
    /// <param name="index">Zero-based index of the page to remove.</param>
    /// <returns>Image removed from collection.</returns>
    ///
    /// <exception cref="ffw">index out of range.</exception>
    ///
    public ImagePage RemovePageAt(int index)
    {
        efwg();
        ImagePage retval;
        if (index >= 0 && index < pages.Count)
        {
            retval = pages[index];
            // The active page cannot be removed; make another page active first.
            if (object.ReferenceEquals(GetActivePage(), retval) == true)
            {
                throw new ffw(StringTable.aavq(243873284));
            }

            // The last remaining page can never be removed.
            if (pages.Count > 1)
            {
                pages.RemoveAt(index);
            }
            else
            {
                throw new ffw(StringTable.aavq(243873337));
            }

            retval.ffsr(null);
        }
        else
        {
            throw new ffw(StringTable.aavq(243873392));
        }

        return retval;
    }

    /// <summary>
    /// Removes specified page from collection.
    /// </summary>
    /// <param name="page">Image to remove from collection.</param>
    ///
    /// <exception cref="ArgumentNullException">page is null</exception>
    ///
    /// <exception cref="ArgumentOutOfRangeException">Page doesn't belong to this collection.</exception>
    ///
    public void RemovePage(ImagePage page)
    {
        efwg();
        if (page == null)
        {
            throw new ArgumentNullException(StringTable.aavq(243873503));
        }

        // Pages owned by another collection, or by no collection, are rejected before any change.
        if (object.ReferenceEquals(page.ffrw(), this) != true)
        {
            throw new ArgumentOutOfRangeException(StringTable.aavq(243873514), StringTable.aavq(243873505));
        }

        if (true == object.ReferenceEquals(GetActivePage(), page))
        {
            throw new ffw(StringTable.aavq(243873284));
        }

        if (pages.Count > 1)
        {
            pages.Remove(page);
            page.ffsr(null);
        }
        else
        {
            throw new ffw(StringTable.aavq(243873337));
        }
    }

    /// <summary>
    /// Scales every page in proportion to the new size of the collection
    /// </summary>
    /// <param name="newWidth">new width</param>
    /// <param name="newHeight">new height</param>
    /// <param name="interpolationMode">interpolation mode to be used</param>
    public void ScalePages(int newWidth, int newHeight, uyz interpolationMode)
    {
        // The scale is measured against the collection's size, so pages of different sizes keep
        // their proportions. For example, a width of 200 scaled to 100 gives 0.5, and a 150-wide
        // page becomes (int)(75+.5)=75.
        double scaleX = (double)newWidth / (double)__nbcbd40c564994513b0c09233();
        double scaleY = (double)newHeight / (double)__n26a6d81f5d27bc95322a5a6a();

        int widthNew;
        int heightNew;
        foreach (ImagePage page in this.pages)
        {
            widthNew = (int)(scaleX * page.__nbcbd40c564994513b0c09233() + .5);
            heightNew = (int)(scaleY * page.__n26a6d81f5d27bc95322a5a6a() + .5);
            page.ffsl(widthNew, heightNew, interpolationMode);
        }
    }

    public override void __nc66623fcc736366e429f7364(float value, bool flag, CmykColor color)
    {
        base.__nc66623fcc736366e429f7364(value, flag, color);
    }

    public override void __n488f59d12ff27f8f79220f09(int width, int height, uyz mode)
    {
        base.__n488f59d12ff27f8f79220f09(width, height, mode);
    }

    public override void __nf16f1d4f94ec3ad8638eb5e8(int value, uyz mode)
    {
        base.__nf16f1d4f94ec3ad8638eb5e8(value, mode);
    }

    public override void __n1aa60c7e607648a894e77f35(int value, uyz mode)
    {
        base.__n1aa60c7e607648a894e77f35(value, mode);
    }

    public override void __n9601f06d671451d0e19c81a9(eak value)
    {
        base.__n9601f06d671451d0e19c81a9(value);
    }

    public override void __nba1f9f000701a163cc4242d6(pzz value, int index, lxl option)
    {
        base.__nba1f9f000701a163cc4242d6(value, index, option);
    }

    public override void __n9d69233643dc363f0986779f(PlaneSource source)
    {
        base.__n9d69233643dc363f0986779f(source);
    }

    public override void __n9d69233643dc363f0986779f(int x, int y, int width, int height)
    {
        base.__n9d69233643dc363f0986779f(x, y, width, height);
    }

    public override void __n2fc91dae770ebdd6a4c092e6(byte value)
    {
        base.__n2fc91dae770ebdd6a4c092e6(value);
    }

    public override void __naee1ad4df4ecf77c08eec3a1()
    {
        base.__naee1ad4df4ecf77c08eec3a1();
    }

    public override void __nfe07b30f579f5fce7d73f4d0(double value, int index)
    {
        base.__nfe07b30f579f5fce7d73f4d0(value, index);
    }

    public override void __n9cf5d467b3d7503306d71634()
    {
        base.__n9cf5d467b3d7503306d71634();
    }

    public override void __n3ca422bae68a6df059c28733(float value)
    {
        base.__n3ca422bae68a6df059c28733(value);
    }

    public override void __n3ca422bae68a6df059c28733(float first, float second, float third)
    {
        base.__n3ca422bae68a6df059c28733(first, second, third);
    }

    public override void __n27e6cb1bfa5e746f70cd2dc4(int value)
    {
        base.__n27e6cb1bfa5e746f70cd2dc4(value);
    }

    public override void __nf4b3d206cb9f33563b7076f3(float value)
    {
        base.__nf4b3d206cb9f33563b7076f3(value);
    }

    public override void __n5496e014057e02a789902426(PlaneSource source, rwg option)
    {
        base.__n5496e014057e02a789902426(source, option);
    }

    public override void __n488f59d12ff27f8f79220f09(int width, int height, itj mode)
    {
        base.__n488f59d12ff27f8f79220f09(width, height, mode);
    }

    protected override void SaveToStream(Stream stream)
    {
        efwg();
        // Runs before the stream is wrapped; the saved data depends on it being done first.
        __n4168bedfebc204a29da4ee2f();
        using (ByteSource source = new ByteSource(stream))
        {
            // The writer uses the collection's byte order, not the byte order of each page.
            szz target = flb.blxl(source, byteOrder);
            WriteAllPages(target);
        }
    }

    protected override void ReleasePages()
    {
        efwg();
        foreach (ImagePage page in pages)
        {
            page.Dispose();
        }
        // The active page is cleared along with the list, so it never points to a disposed page.
        pages.Clear();
        activePage = null;
        base.ReleasePages();
    }

    protected override void OnResized(int width, int height)
    {
    }

    internal override void PropagateContext(object context)
    {
        base.PropagateContext(context);
        foreach (ImagePage page in pages)
        {
            page.__n5c0508741b59939308d714c2(context);
        }
    }

    private void WriteAllPages(szz target)
    {
        efwg();
        // Writing starts at offset 0 of the target stream.
        target.exms(0L);
        fre.bncp(target);
        for (int i = 0; i < pages.Count; i++)
        {
            ImagePage page = pages[i];
            eali(i, page);
            // Only the final page is flagged as last, so the page chain is closed after it.
            ImagePage.btyh(page, target, i == pages.Count - 1, page.btxx(), page.btxy(), page.__n62e41702e0bf3f7e3cdd6ff0(), page.__n96c37eae97babf8e5b621c7b());
            ealj(i, page);
        }
    }

    private sealed partial class FrameProxy : eqn, arw
    {
        public FrameProxy(MultiFrameImage image)
        {
            owner = image;
        }

        public bool IsOwnerDirty()
        {
            // Reads the active page without the check GetActivePage makes, so this throws a
            // NullReferenceException when no page is active.
            return owner.activePage.__n4b2cf4cbae446d7c5ce46f7d();
        }

        public ColorProfileInfo GetOwnerInfo()
        {
            return owner.activePage.__ned6e0516283044e96cef037d();
        }

        public void __n811f26eb37c8e30530d1cc09(PlaneSource source, eew target)
        {
            owner.efwg();
            owner.GetActivePage().__n811f26eb37c8e30530d1cc09(source, target);
        }

        public void __n0c2b746d55579247ee8f7763(PlaneSource source, ColorProfileInfo profile, tmo target)
        {
            owner.efwg();
            owner.activePage.__n0c2b746d55579247ee8f7763(source, profile, target);
        }
    }
}
