/*
 * Builds HTML load options for an EditableDocument: UTF-8 text, structured document tags as the
 * preferred control type, and a ResourceLoader bound to the document as the resource callback.
 */
using System;
using System.Text;
using ZenbeMex.Loading;
using GalnoRas.Editor;

internal static class HtmlLoadOptionsFactory
{
    internal static HtmlLoadOptions CreateLoadOptions(EditableDocument document)
    {
        // A null document throws ArgumentNullException before any loader or options object is
        // created.
        if (document == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069186859), StringResolver.Resolve(-1069179205));
        }

        ResourceLoader loader = new ResourceLoader(document);
        HtmlLoadOptions options = new HtmlLoadOptions();
        options.LoadFormat = ZenbeMex.LoadFormat.Html;
        options.Encoding = System.Text.Encoding.UTF8;
        options.PreferredControlType = HtmlControlType.StructuredDocumentTag;
        options.ResourceLoadingCallback = loader;
        // Runs last, so ServiceInvoker sees every option already set, together with the current
        // licensing result.
        ServiceInvoker.ConfigureLoadOptions(options, LicenseLoader2.IsLicensed());
        return options;
    }
}
