using GalnoRas.Metadata.Common;
using System;
using System.Collections.Generic;


namespace GalnoRas.Metadata.Formats.Document;

/// <summary>
/// Represents Microsoft PowerPoint document metadata package.
/// </summary>
public class PresentationPackage : DocumentPackage
{
    /// <summary>
    /// Gets or sets the name of the template to use when
    /// creating the presentation.
    /// </summary>
    public string ApplicationTemplate
    {
        // Getter and setter use the same tag name, as does every property below, so a tag change
        // must be made in both.
        get => GetValue(StringTable.GetTagName(-510285050)).ToClass<string>();
        set => SetValue(StringTable.GetTagName(-510285050), value);
    }
 
    /// <summary>
    /// Gets or sets the author of the presentation document.
    /// </summary>
    public string Author
    {
        get => GetValue(StringTable.GetTagName(-510286143)).ToClass<string>();
        set => SetValue(StringTable.GetTagName(-510286143), value);
    }
 
    /// <summary>
    /// Gets or sets the category of the presentation document.
    /// </summary>
    public string Category
    {
        get => GetValue(StringTable.GetTagName(-510285028)).ToClass<string>();
        set => SetValue(StringTable.GetTagName(-510285028), value);
    }
 
    /// <summary>
    /// Gets or sets the comments of the presentation document.
    /// </summary>
    public string Comments
    {
        get => GetValue(StringTable.GetTagName(-510285075)).ToClass<string>();
        set => SetValue(StringTable.GetTagName(-510285075), value);
    }
 
    /// <summary>
    /// Gets or sets the company of the presentation document.
    /// </summary>
    public string Company
    {
        get => GetValue(StringTable.GetTagName(-510285058)).ToClass<string>();
        set => SetValue(StringTable.GetTagName(-510285058), value);
    }
 
    /// <summary>
    /// Gets or sets the content status of the presentation document.
    /// </summary>
    public string ContentStatus
    {
        get => GetValue(StringTable.GetTagName(-510285112)).ToClass<string>();
        set => SetValue(StringTable.GetTagName(-510285112), value);
    }
 
    /// <summary>
    /// Gets or sets the content type of the presentation document.
    /// </summary>
    public string ContentType
    {
        get => GetValue(StringTable.GetTagName(-510285092)).ToClass<string>();
        set => SetValue(StringTable.GetTagName(-510285092), value);
    }
 
    /// <summary>
    /// Gets or sets the created time of the presentation document.
    /// </summary>
    public DateTime CreatedTime
    {
        // Reads DateTime.MinValue when no value is stored, so an unset date and an explicit
        // MinValue look the same to callers.
        get => GetValue(StringTable.GetTagName(-510285134)).ToStruct<DateTime>(DateTime.MinValue);
        set => SetValue(StringTable.GetTagName(-510285134), value);
    }
 
    /// <summary>
    /// Gets or sets the keywords of the presentation document.
    /// </summary>
    public string Keywords
    {
        get => GetValue(StringTable.GetTagName(-510286114)).ToClass<string>();
        set => SetValue(StringTable.GetTagName(-510286114), value);
    }
 
    /// <summary>
    /// Gets or sets the last print date of the presentation document.
    /// </summary>
    public DateTime LastPrintedDate
    {
        get => GetValue(StringTable.GetTagName(-510285184)).ToStruct<DateTime>(DateTime.MinValue);
        // Same MinValue fallback as CreatedTime.
        set => SetValue(StringTable.GetTagName(-510285184), value);
    }
 
    /// <summary>
    /// Gets the last saved time of the presentation document.
    /// </summary>
    public DateTime LastSavedTime => GetValue(StringTable.GetTagName(-510285162)).ToStruct<DateTime>(DateTime.MinValue);
 
    /// <summary>
    /// Gets or sets the last modified presentation document by property.
    /// </summary>
    public string LastSavedBy
    {
        get => GetValue(StringTable.GetTagName(-510285206)).ToClass<string>();
        set => SetValue(StringTable.GetTagName(-510285206), value);
    }
 
    /// <summary>
    /// Gets or sets the manager of the presentation document.
    /// </summary>
    public string Manager
    {
        get => GetValue(StringTable.GetTagName(-510285192)).ToClass<string>();
        set => SetValue(StringTable.GetTagName(-510285192), value);
    }
 
    /// <summary>
    /// Gets the name of application.
    /// </summary>
    public string NameOfApplication => GetValue(StringTable.GetTagName(-510285238)).ToClass<string>();
 
    /// <summary>
    /// Gets or sets the revision number of the presentation document.
    /// </summary>
    public int RevisionNumber
    {
        // Reads 0 when no revision is stored.
        get => GetValue(StringTable.GetTagName(-510285278)).ToStruct<int>(0);
        set => SetValue(StringTable.GetTagName(-510285278), value);
    }
 
    /// <summary>
    /// Gets or sets the subject of the presentation document.
    /// </summary>
    public string Subject
    {
        get => GetValue(StringTable.GetTagName(-510286152)).ToClass<string>();
        set => SetValue(StringTable.GetTagName(-510286152), value);
    }
 
    /// <summary>
    /// Gets or sets the title of the presentation document.
    /// </summary>
    public string Title
    {
        get => GetValue(StringTable.GetTagName(-510276570)).ToClass<string>();
        set => SetValue(StringTable.GetTagName(-510276570), value);
    }
 
    /// <summary>
    /// Gets the version of the presentation document.
    /// </summary>
    public string Version => GetValue(StringTable.GetTagName(-510285259)).ToClass<string>();
 
    /// <summary>
    /// Gets or sets the hyperlink base.
    /// </summary>
    public string HyperlinkBase
    {
        get => GetValue(StringTable.GetTagName(-510285308)).ToClass<string>();
        set => SetValue(StringTable.GetTagName(-510285308), value);
    }
 
    /// <summary>
    /// Gets the presentation format of the document.
    /// </summary>
    public string PresentationFormat => GetValue(StringTable.GetTagName(-510285288)).ToClass<string>();
 
    /// <summary>
    /// Gets or sets the fat flag which tells whether the document
    /// is saved as a shared Presentation.
    /// </summary>
    public bool SharedDoc
    {
        // Reads false when the flag is not stored, the same as an explicit false.
        get => GetValue(StringTable.GetTagName(-510285321)).ToStruct<bool>(false);
        set => SetValue(StringTable.GetTagName(-510285321), value);
    }
 
    /// <summary>
    /// Gets or sets the total editing time.
    /// </summary>
    public TimeSpan TotalEditingTime
    {
        // Reads TimeSpan.Zero when no editing time is stored.
        get => GetValue(StringTable.GetTagName(-510285369)).ToStruct<TimeSpan>(TimeSpan.Zero);
        set => SetValue(StringTable.GetTagName(-510285369), value);
    }
 
    /// <summary>
    /// Each descriptor pairs a public key and its type with a source name and a callback that
    /// stores the typed value in this package.
    /// </summary>
    internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
    {
        // Content
        yield return new PropertyDescriptor("applicationTemplate", typeof(string), r => r.Set("Template", (string v) => ApplicationTemplate = v));
        yield return new PropertyDescriptor("category", typeof(string), r => r.Set("cp:category", (string v) => Category = v));
        yield return new PropertyDescriptor("content_status", typeof(string), r => r.Set("ContentStatus", (string v) => ContentStatus = v));
        yield return new PropertyDescriptor("content_type", typeof(string), r => r.Set("ContentType", (string v) => ContentType = v));
        yield return new PropertyDescriptor("hyperlink_base", typeof(string), r => r.Set("HyperlinkBase", (string v) => HyperlinkBase = v));
        // PresentationFormat has no public setter, so the value is stored through Set under the
        // same tag name the getter reads. NameOfApplication and Version below are filled the same
        // way.
        yield return new PropertyDescriptor("presentation_format", typeof(string), r => r.Set("PresentationFormat", (string v) => Set(StringTable.GetTagName(-510285288), v)));
 
        // Dates
        yield return new PropertyDescriptor("created_time", typeof(DateTime), r => r.Set("dcterms:created", (DateTime v) => CreatedTime = v));
        yield return new PropertyDescriptor("last_printed_date", typeof(DateTime), r => r.Set("LastPrinted", (DateTime v) => LastPrintedDate = v));
 
        // Identification
        yield return new PropertyDescriptor("author", typeof(string), r => r.Set("dc:creator", (string v) => Author = v));
        // This Comments is the document's description string. It is kept apart from the comment
        // list of PresentationInspectionPackage.
        yield return new PropertyDescriptor("comments", typeof(string), r => r.Set("dc:description", (string v) => Comments = v));
        yield return new PropertyDescriptor("company", typeof(string), r => r.Set("Company", (string v) => Company = v));
        yield return new PropertyDescriptor("keywords", typeof(string), r => r.Set("cp:keywords", (string v) => Keywords = v));
        // cp:lastModifiedBy feeds LastSavedBy, not LastSavedTime. The saved time has no setter and
        // no source name.
        yield return new PropertyDescriptor("last_saved_by", typeof(string), r => r.Set("cp:lastModifiedBy", (string v) => LastSavedBy = v));
        yield return new PropertyDescriptor("manager", typeof(string), r => r.Set("Manager", (string v) => Manager = v));
        // Read-only like PresentationFormat, so the value goes through Set.
        yield return new PropertyDescriptor("name_of_application", typeof(string), r => r.Set("Application", (string v) => Set(StringTable.GetTagName(-510285238), v)));
        yield return new PropertyDescriptor("revision_number", typeof(int), r => r.Set("cp:revision", (int v) => RevisionNumber = v));
        yield return new PropertyDescriptor("subject", typeof(string), r => r.Set("dc:subject", (string v) => Subject = v));
        yield return new PropertyDescriptor("title", typeof(string), r => r.Set("dc:title", (string v) => Title = v));
        // AppVersion is kept as a string and not parsed into a number.
        yield return new PropertyDescriptor("version", typeof(string), r => r.Set("AppVersion", (string v) => Set(StringTable.GetTagName(-510285259), v)));
 
        // Type
        yield return new PropertyDescriptor("shared_doc", typeof(bool), r => r.Set("SharedDoc", (bool v) => SharedDoc = v));
 
        // Time
        yield return new PropertyDescriptor("total_editing_time", typeof(TimeSpan), r => r.Set("TotalTime", (TimeSpan v) => TotalEditingTime = v));

        // Document statistics
        yield return new PropertyDescriptor("last_saved_time", typeof(DateTime), r => {}
        );
    }
 
    /// <summary>
    /// Sets string property value.
    /// </summary>
    /// <param name="propertyName">Property name.</param>
    /// <param name="value">Property value.</param>
    public void Set(string propertyName, string value)
    {
        // Writes by name rather than through a typed property. This lets properties that only have
        // a getter here, such as PresentationFormat, still be filled.
        TrySetValue(propertyName, value);
    }
 
    /// <summary>
    /// Sets boolean property value.
    /// </summary>
    /// <param name="propertyName">Property name.</param>
    /// <param name="value">Property value.</param>
    public void Set(string propertyName, bool value)
    {
        TrySetValue(propertyName, value);
    }
 
    /// <summary>
    /// Sets DateTime property value.
    /// </summary>
    /// <param name="propertyName">Property name.</param>
    /// <param name="value">Property value.</param>
    public void Set(string propertyName, DateTime value)
    {
        TrySetValue(propertyName, value);
    }
 
    /// <summary>
    /// Sets int property value.
    /// </summary>
    /// <param name="propertyName">Property name.</param>
    /// <param name="value">Property value.</param>
    public void Set(string propertyName, int value)
    {
        TrySetValue(propertyName, value);
    }
 
    /// <summary>
    /// Sets double property value.
    /// </summary>
    /// <param name="propertyName">Property name.</param>
    /// <param name="value">Property value.</param>
    public void Set(string propertyName, double value)
    {
        TrySetValue(propertyName, value);
    }

    /// <summary>
    /// TimeSpan has no public Set overload, so editing time written by name goes through this
    /// internal method.
    /// </summary>
    internal void SetEditingTime(string propertyName, TimeSpan value)
    {
        TrySetValue(propertyName, value);
    }
}
