/*
 * Describes one crop operation: the source page, the work page that receives the result, the crop
 * rectangle, an OperatorList and two flags. The constructor validates its inputs and then picks
 * the work page. When takeCropMarkImages is true, the source page itself is the work page.
 * Otherwise the constructor adds a new page to the source document, deletes it from the page
 * collection again by its number, and calls BlankPage with the source page's number. SyncOutlines
 * copies one resource subtree from one page to the other. Depending on its argument it does this
 * unconditionally, or only when the target lacks identifiers that the source has.
 */
using System;
using System.Drawing;
using DraneZo;

/// <summary>
/// Contains short information about operation: source, destination pages and crop dimensions.
/// </summary>
internal sealed class PageLayout6
{
    private readonly Page destinationPage;

    private readonly Page sourcePage;

    private readonly RectangleF cropRect;

    /// <summary>
    /// Starts as an empty OperatorList in the constructor; SetHandler can replace it with any
    /// value, including null.
    /// </summary>
    private OperatorList cropDimensions;

    private bool useExternalImageResources;

    private bool takeCropMarkImages;

    public PageLayout6(Page sourcePage, RectangleF cropRect, bool useExternalImageResources, bool takeCropMarkImages)
    {
        if (sourcePage == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581164753));
        }

        // RectangleF.IsEmpty is true when width or height is zero or negative, so degenerate crops
        // are rejected before any page is created.
        if (cropRect.IsEmpty)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581164778), StringDecoder2.GetString(1581164787));
        }

        // Only the size is compared, not the position. A 600x800 crop on a 612x792 media box
        // passes the width test but fails because 800 > 792.
        if (sourcePage.MediaBox.Width < cropRect.Width || sourcePage.MediaBox.Height < cropRect.Height)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581164676), StringDecoder2.GetString(1581164723));
        }

        this.cropRect = cropRect;
        if (!takeCropMarkImages)
        {
            // Delete uses the number that Add gave the new page, so these two calls must stay in
            // this order and run before BlankPage. Only the object is kept, not an entry in the
            // collection.
            destinationPage = sourcePage.Parent.Pages.Add();
            sourcePage.Parent.Pages.Delete(destinationPage.Number);
            destinationPage.BlankPage(sourcePage.Number);
        }
        else
        {
            destinationPage = sourcePage;
        }

        this.sourcePage = sourcePage;
        cropDimensions = new OperatorList();
        this.useExternalImageResources = useExternalImageResources;
        this.takeCropMarkImages = takeCropMarkImages;
    }

    public Page GetWorkPage()
    {
        Object l_Temp = destinationPage;
        return (Page) l_Temp;
    }

    internal Page GetSourcePage()
    {
        Object l_Temp = sourcePage;
        return (Page) l_Temp;
    }

    public RectangleF GetBounds()
    {
        Object l_Temp = cropRect;
        return (RectangleF) l_Temp;
    }

    public OperatorList GetHandler()
    {
        Object l_Temp = cropDimensions;
        return (OperatorList) l_Temp;
    }

    public void SetHandler(OperatorList value)
    {
        cropDimensions = value;
    }

    public bool GetFlatten()
    {
        Object l_Temp = useExternalImageResources;
        return (bool) l_Temp;
    }

    public void SetFlatten(bool value)
    {
        useExternalImageResources = value;
    }

    public bool GetUseSourcePage()
    {
        Object l_Temp = takeCropMarkImages;
        return (bool) l_Temp;
    }

    public void SetUseSourcePage(bool value)
    {
        takeCropMarkImages = value;
    }

    /// <summary>
    /// A true argument reads from the source page and writes into the work page, but only when
    /// identifiers are missing. A false argument reads from the work page and always writes into
    /// the source page.
    /// </summary>
    internal void SyncOutlines(bool checkDuplicatesSrc)
    {
        var srcResDict = checkDuplicatesSrc ? GetSourcePage().Resources.GetResourceNames() : GetWorkPage().Resources.GetResourceNames();
        var trgResDict = checkDuplicatesSrc ? GetWorkPage().Resources.GetResourceNames() : GetSourcePage().Resources.GetResourceNames();

        if (checkDuplicatesSrc)
        {
            // The same top-level key is looked up on both sides, and its sub-dictionaries are then
            // searched for two named entries.
            var images = srcResDict[StringDecoder2.GetString(1580206073)].GetResourceNames();
            var targetImages = trgResDict[StringDecoder2.GetString(1580206073)].GetResourceNames();
            // For the first named entry, every key on the source side must also be present on the
            // target side. A missing target entry, or any missing key, triggers the copy. For
            // example, source keys {a, b} against target keys {a} copy.
            if (images.ContainsKey(StringDecoder2.GetString(1580727635)))
            {
                var idsSrc = images[StringDecoder2.GetString(1580727635)].GetResourceNames();
                var allIdsIn = true;
                if (targetImages.ContainsKey(StringDecoder2.GetString(1580727635)))
                {
                    var idsTrg = targetImages[StringDecoder2.GetString(1580727635)].GetResourceNames();
                    foreach (var identSrc in idsSrc.Keys())
                    {
                        if (!idsTrg.ContainsKey(identSrc))
                        {
                            allIdsIn = false;
                            break;
                        }
                    }
                }
                else
                {
                    allIdsIn = false;
                }

                if (!allIdsIn)
                {
                    // The copy replaces the target's whole top-level subtree with one built from
                    // the source subtree through the work page document's image retriever, not
                    // only the missing keys. The work page is then refreshed.
                    trgResDict.AddChild(StringDecoder2.GetString(1580206073), GetWorkPage().Parent.Objects.GetImageRetriever().GetInfo(srcResDict[StringDecoder2.GetString(1580206073)], true));
                    GetWorkPage().RefreshPage();
                }
            }

            // The second named entry gets the same all-keys test, and a failure copies the same
            // whole top-level subtree.
            if (images.ContainsKey(StringDecoder2.GetString(1580250535)))
            {
                var idsSrc = images[StringDecoder2.GetString(1580250535)].GetResourceNames();
                var allIdsIn = true;
                if (targetImages.ContainsKey(StringDecoder2.GetString(1580250535)))
                {
                    var idsTrg = targetImages[StringDecoder2.GetString(1580250535)].GetResourceNames();
                    foreach (var identSrc in idsSrc.Keys())
                    {
                        if (!idsTrg.ContainsKey(identSrc))
                        {
                            allIdsIn = false;
                            break;
                        }
                    }
                }
                else
                {
                    allIdsIn = false;
                }

                if (!allIdsIn)
                {
                    trgResDict.AddChild(StringDecoder2.GetString(1580206073), GetWorkPage().Parent.Objects.GetImageRetriever().GetInfo(srcResDict[StringDecoder2.GetString(1580206073)], true));
                    GetWorkPage().RefreshPage();
                    return;
                }
            }
        }
        else
        {
            // With no duplicate check, the work page's subtree is copied into the source page, and
            // the source page is the one refreshed.
            trgResDict.AddChild(StringDecoder2.GetString(1580206073), GetSourcePage().Parent.Objects.GetImageRetriever().GetInfo(srcResDict[StringDecoder2.GetString(1580206073)], true));
            GetSourcePage().RefreshPage();
        }
    }
}
