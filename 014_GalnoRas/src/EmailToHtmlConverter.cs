/// <summary>
/// Builds the Aspose.Email HTML save options used to render an email from the email load options.
/// CreateSaveOptions starts from the vCard rendering flag and adds the header and complete-address
/// flags when those options ask for them. It then takes the library's default HTML options and
/// strips the headers the load options hide. It embeds resources into the HTML, renders all
/// existing contact fields, and finally overrides format templates. If the load options are not
/// EmailLoadOptions, a freshly constructed EmailLoadOptions is used instead, so every setting falls
/// back to that type's defaults. The header keys removed in RemoveHiddenHeaders use the same
/// resource ids as the matching field template keys, such as From, To, Cc, Bcc, Subject,
/// Attachments and Sent.
/// </summary>
internal sealed class EmailToHtmlConverter<TDocument> : ImageConverterBase<TDocument, Aspose.Email.HtmlSaveOptions>
{
    /// <summary>
    /// Read once per instance and used as a composite format pattern whose single argument is a
    /// field's replacement text.
    /// </summary>
    private readonly string templateFormat = ResourceStrings.GetString(1061116783);

    public EmailToHtmlConverter(GalnoRas.Conversion.Options.Load.LoadOptions loadOptions)
        : base(loadOptions)
    {
    }

    public override Aspose.Email.HtmlSaveOptions CreateSaveOptions(TDocument document, GalnoRas.Conversion.Options.Convert.ConvertOptions convertOptions)
    {
        // Vcard rendering is always on; the two optional flags below are OR-ed onto it.
        Aspose.Email.HtmlFormatOptions htmlFormatOptions = Aspose.Email.HtmlFormatOptions.RenderVCardInfo;
        if (!(LoadOptions is GalnoRas.Conversion.Options.Load.EmailLoadOptions emailLoadOptions))
        {
            emailLoadOptions = new GalnoRas.Conversion.Options.Load.EmailLoadOptions();
        }

        if (emailLoadOptions.DisplayHeader)
        {
            htmlFormatOptions |= Aspose.Email.HtmlFormatOptions.WriteHeader;
        }

        if (emailLoadOptions.DisplayEmailAddresses)
        {
            htmlFormatOptions |= Aspose.Email.HtmlFormatOptions.WriteCompleteEmailAddress;
        }

        // The steps below all modify the object this property returns before it is handed back to
        // the caller.
        Aspose.Email.HtmlSaveOptions defaultHtml = Aspose.Email.SaveOptions.DefaultHtml;
        RemoveHiddenHeaders(emailLoadOptions, defaultHtml);
        defaultHtml.ResourceRenderingMode = Aspose.Email.ResourceRenderingMode.EmbedIntoHtml;
        defaultHtml.RenderedContactFields = Aspose.Email.ContactFieldsSet.AllExisting;
        defaultHtml.HtmlFormatOptions = htmlFormatOptions;
        ApplyFormatTemplates(emailLoadOptions, defaultHtml);
        return defaultHtml;
    }

    /// <summary>
    /// Each Display flag that is false removes its header key from RenderingHeaders; a true flag
    /// leaves that header as the library default has it.
    /// </summary>
    private static void RemoveHiddenHeaders(GalnoRas.Conversion.Options.Load.EmailLoadOptions emailLoadOptions, Aspose.Email.HtmlSaveOptions saveOptions)
    {
        if (!emailLoadOptions.DisplayFromEmailAddress)
        {
            saveOptions.RenderingHeaders.Remove(ResourceStrings.GetString(1061116877));
        }

        if (!emailLoadOptions.DisplayToEmailAddress)
        {
            saveOptions.RenderingHeaders.Remove(ResourceStrings.GetString(1061116918));
        }

        if (!emailLoadOptions.DisplayCcEmailAddress)
        {
            saveOptions.RenderingHeaders.Remove(ResourceStrings.GetString(1061116921));
        }

        if (!emailLoadOptions.DisplayBccEmailAddress)
        {
            saveOptions.RenderingHeaders.Remove(ResourceStrings.GetString(1061116896));
        }

        if (!emailLoadOptions.DisplaySubject)
        {
            saveOptions.RenderingHeaders.Remove(ResourceStrings.GetString(1061116906));
        }

        if (!emailLoadOptions.DisplayAttachments)
        {
            saveOptions.RenderingHeaders.Remove(ResourceStrings.GetString(1061116824));
        }

        if (!emailLoadOptions.DisplaySent)
        {
            saveOptions.RenderingHeaders.Remove(ResourceStrings.GetString(1061116810));
        }
    }

    private void ApplyFormatTemplates(GalnoRas.Conversion.Options.Load.EmailLoadOptions emailLoadOptions, Aspose.Email.HtmlSaveOptions saveOptions)
    {
        System.Globalization.CultureInfo currentCulture = System.Globalization.CultureInfo.CurrentCulture;
        // The date-time template is the current culture's long date pattern, then a separator from
        // the resource table, then its short time pattern, so it follows the thread culture at the
        // time of the call. Under en-US that is "dddd, MMMM d, yyyy" + separator + "h:mm tt".
        saveOptions.FormatTemplates[ResourceStrings.GetString(1061116863)] = currentCulture.DateTimeFormat.LongDatePattern + ResourceStrings.GetString(1061110911) + currentCulture.DateTimeFormat.ShortTimePattern;
        // Each of the eighteen fields is tried against its own template key. A field with no entry
        // in FieldTextMap keeps whatever template the options already had.
        ApplyFieldTemplate(emailLoadOptions, GalnoRas.Conversion.Options.Load.EmailField.Start, saveOptions, ResourceStrings.GetString(1061116844));
        ApplyFieldTemplate(emailLoadOptions, GalnoRas.Conversion.Options.Load.EmailField.Attachments, saveOptions, ResourceStrings.GetString(1061116824));
        ApplyFieldTemplate(emailLoadOptions, GalnoRas.Conversion.Options.Load.EmailField.Cc, saveOptions, ResourceStrings.GetString(1061116921));
        ApplyFieldTemplate(emailLoadOptions, GalnoRas.Conversion.Options.Load.EmailField.Bcc, saveOptions, ResourceStrings.GetString(1061116896));
        ApplyFieldTemplate(emailLoadOptions, GalnoRas.Conversion.Options.Load.EmailField.End, saveOptions, ResourceStrings.GetString(1061115984));
        ApplyFieldTemplate(emailLoadOptions, GalnoRas.Conversion.Options.Load.EmailField.From, saveOptions, ResourceStrings.GetString(1061116877));
        ApplyFieldTemplate(emailLoadOptions, GalnoRas.Conversion.Options.Load.EmailField.Importance, saveOptions, ResourceStrings.GetString(1061115994));
        ApplyFieldTemplate(emailLoadOptions, GalnoRas.Conversion.Options.Load.EmailField.Location, saveOptions, ResourceStrings.GetString(1061116021));
        ApplyFieldTemplate(emailLoadOptions, GalnoRas.Conversion.Options.Load.EmailField.Organizer, saveOptions, ResourceStrings.GetString(1061116026));
        ApplyFieldTemplate(emailLoadOptions, GalnoRas.Conversion.Options.Load.EmailField.PageHeader, saveOptions, ResourceStrings.GetString(1061116010));
        ApplyFieldTemplate(emailLoadOptions, GalnoRas.Conversion.Options.Load.EmailField.Recurrence, saveOptions, ResourceStrings.GetString(1061115909));
        ApplyFieldTemplate(emailLoadOptions, GalnoRas.Conversion.Options.Load.EmailField.RecurrencePattern, saveOptions, ResourceStrings.GetString(1061115956));
        ApplyFieldTemplate(emailLoadOptions, GalnoRas.Conversion.Options.Load.EmailField.RequiredAttendees, saveOptions, ResourceStrings.GetString(1061115951));
        ApplyFieldTemplate(emailLoadOptions, GalnoRas.Conversion.Options.Load.EmailField.Sent, saveOptions, ResourceStrings.GetString(1061116810));
        ApplyFieldTemplate(emailLoadOptions, GalnoRas.Conversion.Options.Load.EmailField.ShowTimeAs, saveOptions, ResourceStrings.GetString(1061116102));
        ApplyFieldTemplate(emailLoadOptions, GalnoRas.Conversion.Options.Load.EmailField.Subject, saveOptions, ResourceStrings.GetString(1061116906));
        ApplyFieldTemplate(emailLoadOptions, GalnoRas.Conversion.Options.Load.EmailField.TabField, saveOptions, ResourceStrings.GetString(1061116147));
        ApplyFieldTemplate(emailLoadOptions, GalnoRas.Conversion.Options.Load.EmailField.To, saveOptions, ResourceStrings.GetString(1061116918));
    }

    /// <summary>
    /// Writes a template only when the field has custom text. Any existing template under that key
    /// is overwritten by templateFormat filled with that text.
    /// </summary>
    private void ApplyFieldTemplate(GalnoRas.Conversion.Options.Load.EmailLoadOptions emailLoadOptions, GalnoRas.Conversion.Options.Load.EmailField field, Aspose.Email.HtmlSaveOptions saveOptions, string templateKey)
    {
        if (emailLoadOptions.FieldTextMap.TryGetValue(field, out var value))
        {
            saveOptions.FormatTemplates[templateKey] = string.Format(templateFormat, value);
        }
    }
}
