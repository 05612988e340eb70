/*
 * Writes an editable document out as a presentation file using Aspose.Slides. Save builds a fresh
 * presentation. SaveFromStream instead opens an existing one from a source stream, after checking
 * for encryption and a password. Both paths then let PresentationLoader copy the document in and
 * save to the output stream in the format mapped from the options. ValidateArguments runs first on
 * both paths and requires a writable output stream, content nodes, and a root first element
 * carrying one of two class names. IsPresentationStream is a probe that returns false instead of
 * throwing.
 */
using Aspose.Slides;
using Aspose.Slides.Export;
using GalnoRas.Editor;
using GalnoRas.Editor.Formats;
using GalnoRas.Editor.Options;
using System;
using System.IO;

internal static class PresentationExporter {

    internal static void Save
                (
                EditableDocument editableDocument, 
                Stream documentStream, 
                PresentationSaveOptions options
                ) {
       
      ValidateArguments(editableDocument, documentStream, options);
      Presentation presentation = CreatePresentation(options, LicenseLoader2.IsLicensed());
      // ProcessDocument fills the new presentation, and the write happens only after it returns.
      PresentationLoader.Create(presentation, editableDocument).ProcessDocument();
      presentation.Save(documentStream, ToSaveFormat(options.OutputFormat));
    }

    internal static void SaveFromStream
                (
                Stream sourceStream, 
                EditableDocument editableDocument, 
                Stream documentStream, 
                PresentationSaveOptions options, 
                GalnoRas.Editor.Options.ILoadOptions loadOptions
                ) 
    {
       
      ValidateArguments(editableDocument, documentStream, options);
      // The source stream is checked after the shared validation, so a null document or null
      // output stream is reported before a null source.
      if (sourceStream == null)
        throw new ArgumentNullException(StringResolver.GetString(-1069178931), StringResolver.GetString(-1069178918));
      Presentation presentation = LoadPresentation(sourceStream, loadOptions);
      // This path calls ProcessForSave and passes it the save options, unlike Save, which calls
      // ProcessDocument.
      PresentationLoader.Create(presentation, editableDocument).ProcessForSave(options);
      presentation.Save(documentStream, ToSaveFormat(options.OutputFormat));
    }

    internal static bool IsPresentationStream(Stream sourceStream)
    {
      if (sourceStream == null)
        return false;

      PresentationInfo presentationInfo;

      // Any exception thrown while reading the info, such as on unreadable input, turns into
      // false, as does an Unknown load format.
      try
      {
        presentationInfo = (PresentationInfo) PresentationFactory.Instance.GetPresentationInfo(sourceStream);
      }
      catch (Exception)
      {
        return false;
      }

      return presentationInfo.LoadFormat != LoadFormat.Unknown;
    }

    private static SaveFormat ToSaveFormat(PresentationFormats format)
    {
      // Ppt95 and Ppt both map to SaveFormat.Ppt. Each other listed format maps to its same-named
      // SaveFormat.
      if (format == PresentationFormats.Ppt95 || format == PresentationFormats.Ppt)
        return SaveFormat.Ppt;
      
      if (format == PresentationFormats.Pptx)
        return SaveFormat.Pptx;

      if (format == PresentationFormats.Pptm)
        return SaveFormat.Pptm;
      
      if (format == PresentationFormats.Pps)
        return SaveFormat.Pps;
      
      if (format == PresentationFormats.Ppsx)
        return SaveFormat.Ppsx;
      
      if (format == PresentationFormats.Ppsm)
        return SaveFormat.Ppsm;
      
      if (format == PresentationFormats.Pot)
        return SaveFormat.Pot;
      
      if (format == PresentationFormats.Potx)
        return SaveFormat.Potx;
      
      if (format == PresentationFormats.Potm)
        return SaveFormat.Potm;
      
      if (format == PresentationFormats.Odp)
        return SaveFormat.Odp;
      
      if (format == PresentationFormats.Otp)
        return SaveFormat.Otp;
      
      // Any other format throws, with its name and extension in the message.
      throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069179071), (object) format.Name, 
                                                          (object) format.Extension));
    }

    private static Presentation CreatePresentation
                                (
                                PresentationSaveOptions options, 
                                bool isLicensed
                                )

                                {
      LoadOptions loadOptions = new LoadOptions();
      Presentation presentation = !isLicensed ? LicenseHelper.OpenPresentation(loadOptions, false, DefaultFormat.GetInstance2().CopyrightNotice()) : LicenseHelper.OpenPresentation(loadOptions, true, (string) null);
      // A non-empty password sets write protection on the new presentation; null options or an
      // empty password leave it unprotected.
      if (options != null && !string.IsNullOrEmpty(options.Password))
        presentation.ProtectionManager.SetWriteProtection(options.Password);
      
      return presentation;
    }

    private static Presentation LoadPresentation(Stream sourceStream, GalnoRas.Editor.Options.ILoadOptions editorOptions)
    {
      // flag is true only when load options exist and carry a non-empty password.
      bool flag = editorOptions != null && !string.IsNullOrEmpty(editorOptions.Password);
      
      LoadOptions loadOptions = new LoadOptions(LoadFormat.Auto);
      // The stream is inspected before opening so that encryption can be detected up front.
      PresentationInfo presentationInfo = (PresentationInfo) PresentationFactory.Instance.GetPresentationInfo(sourceStream);
      
      // An encrypted source without a password fails early with PasswordRequiredException. An
      // unencrypted source ignores any supplied password.
      if (presentationInfo.IsEncrypted && !flag)
        throw new PasswordRequiredException(StringResolver.GetString(-1069179113));
      
      if (presentationInfo.IsEncrypted && flag)
        loadOptions.Password = editorOptions.Password;
      
      return LicenseHelper.OpenPresentation(sourceStream, loadOptions, true, (string) null);
    }

    private static void ValidateArguments
                        (
                        EditableDocument editableDocument,
                        Stream documentStream, PresentationSaveOptions options
                        ) {

      if (editableDocument == null)
        throw new ArgumentNullException(StringResolver.GetString(-1069179218), StringResolver.GetString(-1069179205));
      
      if (documentStream == null)
        throw new ArgumentNullException(StringResolver.GetString(-1069179272), StringResolver.GetString(-1069178918));
      
      if (options == null)
        throw new ArgumentNullException(StringResolver.GetString(-1069179275), StringResolver.GetString(-1069179390));
      
      // The output stream must be writable, and this is checked before the document itself is
      // inspected.
      if (!documentStream.CanWrite)
        throw new ArgumentException(StringResolver.GetString(-1069182497), StringResolver.GetString(-1069182474));
      
      // A document whose content nodes are null or empty is rejected.
      if (editableDocument.GetDocumentTree().GetContentNodes() == null || editableDocument.GetDocumentTree().GetContentNodes().Count == 0)
        throw new ArgumentException(StringResolver.GetString(-1069182589), StringResolver.GetString(-1069182609));

      // The root's first element child must be an Element3, and its class list decides the
      // outcome.
      Element3 element = editableDocument.GetDocumentTree().GetRootNode().FirstElementChild() as Element3;
      
      if (element == null)
        throw new InvalidOperationException(StringResolver.GetString(-1069182595));
      
      // The first class name accepts the element immediately. The second accepts it after calling
      // As on it. Any other element throws with its tag name.
      if (element.GetAttributes().GetClassList().Contains(StringResolver.GetString(-1069182765)))
        return;
      
      if (element.GetAttributes().GetClassList().Contains(StringResolver.GetString(-1069195019)))
      {
        ((NodeWrapper) element).As();
      }
      else {
        throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069182737), (object) ((HtmlNode) element).GetTagName()));
      }
    }
}
