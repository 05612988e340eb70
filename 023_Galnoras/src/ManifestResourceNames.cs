/*
 * Returns the names of an assembly's embedded manifest resources and, only when that assembly is
 * the one that defines this class, adds a fixed list of further file names after them.
 * GetResourceNames is the entry point and hands straight to appendExtraNames. appendExtraNames
 * reads the real names and compares the assembly with the one cached by the static constructor. On
 * a match it grows the array and copies the extra names into its tail. For any other assembly the
 * names come back untouched, so callers see the combined list only for this assembly.
 */
using System;
using System.Linq;
using System.Reflection;

static class ManifestResourceNames
{
    /// <summary>
    /// Set once by the static constructor and only read afterwards; it decides which assembly gets
    /// the extra names.
    /// </summary>
    private static readonly Assembly s_ownAssembly;

    /// <summary>
    /// Runs once, before the first use of the class, so the cached assembly is in place before
    /// appendExtraNames compares against it.
    /// </summary>
    static ManifestResourceNames()
    {
        // The assembly that contains this class; appendExtraNames compares the incoming assembly
        // with it.
        s_ownAssembly = typeof(ManifestResourceNames).Assembly;
    }

    /// <summary>
    /// The result holds the assembly's own resource names first, then the extra names in the order
    /// they appear in the literal below. Example: with 4 embedded resources and 10 extra names the
    /// result has 14 entries, with real names at indices 0 to 3 and extras at 4 to 13.
    /// </summary>
    static String[] appendExtraNames(Assembly _assembly)
    {
        // Names of the resources actually embedded in the given assembly; this array becomes the
        // front part of the result.
        String[] resourceNames = _assembly.GetManifestResourceNames();

        // Any assembly other than the one cached in s_ownAssembly leaves here, so only this
        // class's assembly gets the extra names.
        if (_assembly != s_ownAssembly)
        {
            return resourceNames;
        }

        // Pipe-separated list of extra names. Entries are appended as written, and a name repeated
        // in it stays repeated in the result, because nothing below filters them or compares them
        // with the real resource names.
        string extraNames = @"notranslate-icon.png|webicons/icon_saaspose.png|webicons/icon_saaspose_hover.png|documents-icon.png|metro-logo.png|metro-multiple-window.png|metro-shield.png|metro-tiles.png|metro-toolbar.png|files-list-icon.png|edit-icon.png|pages-icon.png|paw-download-icon.png|pen-icon.png|share-message-icon.png|spanner-icon.png|map-ico.png|IBM-film.jpg|IBM-film.png|IBM-film1.png|IBM-film2.jpg|IBM-film3.jpg|custom-mix-film.jpg|collection-product-tile2.jpg|collection-product-tile0.jpg|collection-product-tile1.jpg|examples-viewer-tile.png|examples-editor-tile.png|viewer-api-global-logo.png|like-it-icon-green-preload.png|like-it-icon-yellow-preload.png|thumbs-up-2-icon.png|viewer-api-screenshot-abstract.jpg|image-converter-api-screenshot-abstract.jpg|comparison-api-screenshot-abstract.jpg|format_awards_winners_for_gv_visualiser_2013.png|documment_processing-awards-winners-for-GV-visualiser-2014.png|hr-primary.png|popup-product-ico.png|button-sprites.jpg|coloured-glass.png|custom-grabbers.jpg|delete-icon.png|downloaded-document-icon.png|edit-icon.png|ico-checkbox-disabled.png|ico-checkbox-selected.png|ico-checkbox-un-selected.png|ico-fail.png|ico-success.png|ico-error-step.png|ico-fail-step.png|ico-option-un-selected.png|ico-option-selected.png|ico-option-un-selected.png|ico-warning.png|icon-clear.png|img-example-img1.png|img-example-img2.png|img-example-img3.png|java-icon-32x32.png|sprites-v2.png|transformations-diff-icon.png_small.png|upload-document-icon.png|word-icon.png|logo.png|google-play.png|certificate-for-scanstand.png|comparing-diff-icon.png|conversion-xls-to-html-old.png|download.png|footer-vertical-1.png|footer-vertical-2.png|format-converter-tile.png|format_awards_winners_for_gv_visualiser_2013.png|how-do.png|img-3-screenshot-1.jpg|img-3-screenshot-2.jpg|img-3-screenshot-3.jpg|img-screenshot-3.png|img_how-1-screenshot.jpg|img_how-2-screenshot.jpg|img_how-3-screenshot.jpg|load-API-tile.png|metro-logo.png|metro-multiple-window.png|metro-shield.png|metro-tiles.png|metro-toolbar.png|notranslate-icon-small.png|our-customers-1.png|our-customers-2.png|our-customers-4.png|our-customers-6.png|our-customers-7.png|our-customers-8.jpg|our-customers-9.jpg|our-customers-10.png|our-customers-11.png|our-customers-13.png|our-customers-14.png|our-customers-15.png|our-customers-16.png|product-family-1.png|product-family-2.png|product-family-3.png|read-more.png|save-editted-preload.png|screen-4.jpg|splitting-files-tile.png|statistics-info.png.png|storage-icon.png|up-screen-api.png|word-icon.png_small.png|conversion-word-dox-to-html-tile.png|conversion-word-dox-to-html-tile-hover.png|logo-blue.png|combining-tile.png|conversion-pdf-to-image-tile.png|conversion-pdf-to-image-tile_hover.png|highlight-text-icon-green48x48.png|highlight-text-icon-yellow48x48.png|like-it-icon-green48x48.png|like-it-icon-yellow48x48.png|summarization-api-tile.png|icon_30x30.png|Business-Cards.jpg|Conservation.jpg|Picture-Hanging.jpg|Aligning-Captions.jpg|Format_icon_30x30.png|Drafthouse-PDF888.pdf|the_face_workshop_article-1.pdf|text-extraction-image-18897096.pdf|Icon.png|Overlay-Rectangular_with_foreground.pdf|StructureMap.pdf|reports_issue460PDF.pdf|covert-all-pdf-to-image-tile.png|covert-all-pdf-to-image-tile_hover.png|overlay-api-tile.png|overlay-api-tile_hover.png|rotat-pdf-api-tile.png|rotat-pdf-api-tile_hover.png|add-file-icon.png|delete-icon.png|edit-icon.png|rename-file-icon.png|toolbar-background.png|home-background-screen.png|screen-create-or-upload-document-in-folder.png|screen-uploadrelativefile.png|uploadfilefromwindows_screen.png|edit-file-icon.png|pdf-document-icon.png|unknown-document-icon.png|word-document-icon.png|left_align.png|left_align_hover.png|no_align.png|no_align_hover.png|right_align.png|right_align_hover.png|overprinting-api-download.png|overprinting-api-tile.png|overprinting-api-tile_hover.png|sign-document-api-download.png|account-login_logo.png|metro-ico-close.png|metro-ico-max.png|metro-ico-min.png|viewer-api-global-logo.png|ico_user.png|icon_arrow_close.gif|image-1.jpg|image-2.png|icon_question_mark.png|delete-page.jpg|reorger-icon.jpg|rotate-page.jpg|page-list-viewer.png|metro-blue-loading-72.gif|icon-document-in-folder.png_small.png|select-files-pop-up-1.png|select-files-pop-up-2.png|select-files-pop-up-3.png|transformations-diff-window.png|comparing-window.png|load-file-from-desctop-icon.png|metro-download.png|textures-08.png|divider.gif|5.png|spanner-grey-icon.png|splitting-tile.png|IBM-file-tile.png|IBM-file-tile_hover.png|conversion-word-tile.png|conversion-word-tile_hover.png|document-updator-tile.png|document-updator-tile_hover.png|document-processing-api.png|document-processing-api_on-hover.png|examples-tile.png|examples-tile_hover.png|image-1.jpg|image-2.jpg|add-data-to-UI-tile.png|add-data-to-UI-tile_hover.png|ico-expander-down.png|ico-expander-up.png|ico-rename.png|annotation_api_tile.png|annotation_api_tile_hover.png|document-merge-template-tiles.png|document-merge-template-tiles_hover.png|markdown-heading.png|white-space.png|text-compression.png|search-and-replace_on-hover.png|header-background.png|container-decorator-bkg.png|container-dark-decorator-bkg.png|download-files-icon.png|api-grid-table-icon.png|api-grid-section-icon.png|api-grid-pdf-icon.png|api-grid-picker-handle.png|api-grid-format-align-left.png|api-grid-format-align-center.png|api-grid-format-align-right.png|icon-upload-large.png|edit-document-tile.png|recalculate-formulae-to-pdf-tile.png|choose-document.png|input-document.png|choose-method.png|choose-method-doc-merge.png|choose-method-join-section.png|input-status.png|output-status.png|other-file-type-icon.png|txt-file-type-icon.png|failed-step-icon.png|success-step-icon.png|test-api.png|choose-data.png|document-preview-loading.gif|xmldata-icon.png|google-cloud-logo.png|asp-web-forms.png|asp-web-mvc.png|asp-web-api.png|java-logo.png|dot-net-logo.png|drafthouse.jpg|homebanner.jpg|vickers-stone.jpg|cpas-logo.gif|link-arrow.png|documents-at-work.png|edit-file.png|editor-file.png|naal-logo.jpg|oracle-logo-lg_0.jpg|cstars-logo-optimized-4.jpg|usmbb.jpg|white-bkg.jpg|drafthouse-logo.png|ico_x2.png|ico_v2.png|ico_triangle.png|img-slideshare.png|tags-editor-tile.png|slside-tile.png|fonts-tile.png|tales.png|tales2.png|tales3.png|metro-file.png|metro-folder.png|metro-delete.png|metro-download.png|webpage-tile.png|webpage-tile_hover.png|viewer-api-global-logo.png|download-doc.png|next-page.png|add-new-page.png|add-new-page-in-doc.png|ftp-server-api-tile.png|ftp-server_ios.png|ftp-server_android.png|ftp-server_windows.png|ftp-server_desktop.png|3-format-converter.png|1-convert-documents.png|2-order-converted_format.png|editor-file-icon.png|file-converter-email-document_preload.png|powered-by-saaspose-logo.png|page-area-tile.png|page-area-tile_hover.png|wrap-borders.png|schemes-demo.png|meet-our-apis.png|ico_downloadvо.png";
        // Splitting on '|' gives one entry per segment between separators and keeps their order.
        String[] extraNameList = extraNames.Split('|');
        Int32 ownCount = resourceNames.Length;
        Int32 extraCount = extraNameList.Length;
        // Array.Resize allocates a longer array, copies the existing names into its front and
        // rebinds resourceNames to it. Slots from ownCount onward stay null until the loop fills
        // them.
        Array.Resize<String>(ref resourceNames, ownCount + extraCount);

        // The loop starts at 0 and stops when index reaches extraCount, so every extra name is
        // copied exactly once, and ownCount + index addresses the tail. Example: with ownCount 4,
        // index 0 writes slot 4 and index 9 writes slot 13.
        for (Int32 index = 0; index != extraCount; index++)
        {
            resourceNames[ownCount + index] = extraNameList[index];
        }
        // Every slot is now filled: the real names first, then the extras.
        return resourceNames;
    }

    /// <summary>
    /// Entry point for other code. It returns the array from appendExtraNames unchanged, so the
    /// combined list appears only for this class's own assembly.
    /// </summary>
    internal static String[] GetResourceNames(Assembly _assembly)
    {
        String[] names = appendExtraNames(_assembly);
        return names;
    }
}
