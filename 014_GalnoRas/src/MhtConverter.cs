/*
 * Builds the MHTML save options for an email conversion from the email load options supplied with
 * the request. CreateSaveOptions first picks the rendering flags, then strips the headers the
 * caller hid, then copies the date, flags and contact settings. Last, it applies the custom field
 * labels through ApplyFieldTemplates. Each ApplyFieldTemplate call writes a format template only
 * for a field that has an entry in FieldTextMap, so fields without an entry keep the defaults from
 * SaveOptions.DefaultMhtml.
 */
using System.Globalization;
using Aspose.Email;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using EmailField = GalnoRas.Conversion.Options.Load.EmailField;
using LoadOptions = GalnoRas.Conversion.Options.Load.LoadOptions;

internal sealed class MhtConverter<TDocument>(LoadOptions options) : ImageConverterBase<TDocument, MhtSaveOptions>(options)
{
    /// <summary>
    /// The {0} placeholder takes the mapped text, and the doubled braces become single braces, so
    /// the template reads "text: {EmailField.Value}".
    /// </summary>
    private readonly string fieldTemplate = "{0}: {{" + typeof(EmailField).Name + ".Value}}";

    /// <summary>
    /// Rendering of vCard information is always on, and the header and full-address flags are OR-ed
    /// in on top of it.
    /// </summary>
    public override MhtSaveOptions CreateSaveOptions(TDocument document, ConvertOptions convertOptions)
    {
        var formatOptions = MhtFormatOptions.RenderVCardInfo;
        // Load options of any other type, or none, fall back to a default EmailLoadOptions, so the
        // Display and FieldTextMap settings below are always readable.
        var loadOptions = sourceLoadOptions as EmailLoadOptions ?? new EmailLoadOptions();
        if (loadOptions.DisplayHeader)
        {
            formatOptions |= MhtFormatOptions.WriteHeader;
        }

        if (loadOptions.DisplayEmailAddresses)
        {
            formatOptions |= MhtFormatOptions.WriteCompleteEmailAddress;
        }

        // All the header removals and template changes below are made on this DefaultMhtml options
        // object.
        var saveOptions = SaveOptions.DefaultMhtml;

        // Hidden headers are removed before the field templates are set, so a hidden header stays
        // out of the output even if its field also has a custom label.
        RemoveHiddenHeaders(loadOptions, saveOptions);

        saveOptions.PreserveOriginalDate = loadOptions.PreserveOriginalDate;
        saveOptions.MhtFormatOptions = formatOptions;
        // Every existing contact field is rendered, whatever the Display flags say.
        saveOptions.RenderedContactFields = ContactFieldsSet.AllExisting;

        ApplyFieldTemplates(loadOptions, saveOptions);

        return saveOptions;
    }

    /// <summary>
    /// Each Display flag that is false removes the matching header line from RenderingHeaders. The
    /// strings are plain literals, not format strings, so the doubled braces are part of the text
    /// being matched.
    /// </summary>
    private static void RemoveHiddenHeaders(EmailLoadOptions a, MhtSaveOptions b)
    {
        if (!a.DisplayFromEmailAddress)
        {
            b.RenderingHeaders.Remove("From: {{From.Value}}");
        }

        if (!a.DisplayToEmailAddress)
        {
            b.RenderingHeaders.Remove("To: {{To.Value}}");
        }

        if (!a.DisplayCcEmailAddress)
        {
            b.RenderingHeaders.Remove("CC: {{CC.Value}}");
        }

        if (!a.DisplayBccEmailAddress)
        {
            b.RenderingHeaders.Remove("Bcc: {{Bcc.Value}}");
        }

        if (!a.DisplaySubject)
        {
            b.RenderingHeaders.Remove("Subject: {{Subject.Value}}");
        }

        // Attachments and Sent follow the same rule as the address and subject headers above.
        if (!a.DisplayAttachments)
        {
            b.RenderingHeaders.Remove("Attachments: {{Attachments.Value}}");
        }

        if (!a.DisplaySent)
        {
            b.RenderingHeaders.Remove("Sent: {{Sent.Value}}");
        }
    }

    private void ApplyFieldTemplates(EmailLoadOptions a, MhtSaveOptions b)
    {
        // The date format comes from the culture of the current thread, so the same email can
        // render dates differently on machines with different regional settings.
        var dti = CultureInfo.CurrentCulture;
        // The long date pattern and the short time pattern are joined with one space to form the
        // DATE template.
        b.FormatTemplates["{{DATE}}"] = dti.DateTimeFormat.LongDatePattern + " " + dti.DateTimeFormat.ShortTimePattern;
        // Each call maps one EmailField value to the placeholder key that the save options use for
        // that field.
        ApplyFieldTemplate(a, EmailField.Start, b, "{{Start.Value}}");
        ApplyFieldTemplate(a, EmailField.Attachments, b, "{{Attachments.Value}}");
        ApplyFieldTemplate(a, EmailField.Cc, b, "{{CC.Value}}");
        ApplyFieldTemplate(a, EmailField.Bcc, b, "{{Bcc.Value}}");
        ApplyFieldTemplate(a, EmailField.End, b, "{{End.Value}}");
        ApplyFieldTemplate(a, EmailField.From, b, "{{From.Value}}");
        ApplyFieldTemplate(a, EmailField.Importance, b, "{{Importance.Value}}");
        ApplyFieldTemplate(a, EmailField.Location, b, "{{Location.Value}}");
        ApplyFieldTemplate(a, EmailField.Organizer, b, "{{Organizer.Value}}");
        ApplyFieldTemplate(a, EmailField.PageHeader, b, "{{PageHeader.Value}}");
        ApplyFieldTemplate(a, EmailField.Recurrence, b, "{{Recurrence.Value}}");
        ApplyFieldTemplate(a, EmailField.RecurrencePattern, b, "{{RecurrencePattern.Value}}");
        ApplyFieldTemplate(a, EmailField.RequiredAttendees, b, "{{RequiredAttendees.Value}}");
        ApplyFieldTemplate(a, EmailField.Sent, b, "{{Sent.Value}}");
        ApplyFieldTemplate(a, EmailField.ShowTimeAs, b, "{{ShowTimeAs.Value}}");
        ApplyFieldTemplate(a, EmailField.Subject, b, "{{Subject.Value}}");
        ApplyFieldTemplate(a, EmailField.TabField, b, "{{TabField.Value}}");
        ApplyFieldTemplate(a, EmailField.To, b, "{{To.Value}}");
    }

    private void ApplyFieldTemplate(EmailLoadOptions a, EmailField b, MhtSaveOptions c, string d)
    {
        // TryGetValue leaves the template alone when the field has no mapped text. For example,
        // mapping EmailField.From to "Sender" sets the template for "{{From.Value}}" to "Sender:
        // {EmailField.Value}".
        if (a.FieldTextMap.TryGetValue(b, out var value))
        {
            // string.Format puts the mapped text in place of the {0} placeholder.
            c.FormatTemplates[d] = string.Format(this.fieldTemplate, value);
        }
    }
}
