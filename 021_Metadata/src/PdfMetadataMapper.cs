/*
 * Maps between a PDF document's Info dictionary and a PdfPackage of metadata properties.
 * ReadPdfPackage copies the Info entries into the package under lower-cased keys and gives dates
 * and the trapped flag their own typed properties. WritePdfInfo clears Info and rebuilds it from
 * the package's non-read-only properties. The extended flag set at construction decides whether
 * reading is capped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DraneZo;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Document;
using GalnoRas.Metadata.Tagging;

internal sealed class PdfMetadataMapper
  {
    private readonly DocumentContainer root;
    private readonly bool extended;
    public PdfMetadataMapper(DocumentContainer root, bool extended)
    {
      this.root = root;
      this.extended = extended;
    }
    /// <summary>
    /// Without extended, reading stops once the package holds five entries, so which entries come
    /// through depends on the dictionary's enumeration order. Keys the package already contains are
    /// skipped.
    /// </summary>
    public PdfPackage ReadPdfPackage()
    {
      DocumentInfo info = this.root.GetDocument().Info;
      PdfPackage package = new PdfPackage();
      foreach (KeyValuePair<string, string> keyValuePair in (Dictionary<string, string>) info)
      {
        string key1 = keyValuePair.Key;
        string str1 = keyValuePair.Value;
        if (!this.extended && package.Count >= 5)
          break;
        if (!package.Contains(key1))
        {
          string lower = key1.ToLower(CultureInfo.InvariantCulture);
          if (lower == "creationdate")
          {
            // If the date cannot be read as a DateTime, the raw string is kept under the
            // lower-cased key, so the value is not lost.
            System.Nullable<DateTime> creationDate = this.GetCreationDate(info);
            if (creationDate.HasValue)
            {
              package.CreatedDate = creationDate;
              continue;
            }
            package.SetValue(lower, (object) str1);
            continue;
          }
          if (lower == "moddate")
          {
            System.Nullable<DateTime> modDate = this.GetModDate(info);
            if (modDate.HasValue)
            {
              package.ModifiedDate = modDate;
              continue;
            }
            package.SetValue(lower, (object) str1);
            continue;
          }
          if (lower == "trapped")
          {
            bool result1;
            // A trapped value that bool.TryParse rejects is dropped entirely, not kept as text.
            if (!bool.TryParse(info.Trapped, out result1))
              continue;
            package.TrappedFlag = new bool?(result1);
            continue;
          }
          package.SetValue(key1.ToLower(CultureInfo.InvariantCulture), (object) str1);
        }
      }
      return package;
    }
    /// <summary>
    /// Info is cleared before any property is written. A creator or producer property throws after
    /// Info has already been cleared and partly rebuilt. Properties with a null value or the
    /// read-only tag are skipped. On every path that does not throw, the method returns true.
    /// </summary>
    public bool WritePdfInfo(PdfPackage package)
    {
      DocumentInfo info = this.root.GetDocument().Info;
      info.Clear();
      foreach (MetadataProperty metadataProperty in package)
      {
        if (metadataProperty.Value == null)
          continue;
        if (!metadataProperty.Tags.Contains(Tags.Document.ReadOnly))
        {
          PropertyValue propertyValue = metadataProperty.Value ?? PropertyValue.CreateEmpty();
          switch (metadataProperty.Name.ToLower(CultureInfo.InvariantCulture))
          {
            case "author":
              // For author, keywords, subject and title, any value that is not a string is
              // silently ignored.
              if (propertyValue.Type == MetadataPropertyType.String)
              {
                info.Author = propertyValue.ToClass<string>();
                continue;
              }
              continue;
            case "creationdate":
              if (propertyValue.Type == MetadataPropertyType.DateTime)
              {
                System.Nullable<DateTime> structOrDefault = propertyValue.ToStruct<DateTime>();
                if (!structOrDefault.HasValue)
                  continue;
                info.CreationDate = structOrDefault.Value;
                continue;
              }
              // A creation date that is not typed as DateTime is still written, as its raw value's
              // text under the lower-case key.
              if (!propertyValue.IsNullValue())
              {
                info["creationdate"] = propertyValue.RawValue.ToString();
                continue;
              }
              continue;
            case "creator":
              throw new ArgumentException(StringTable.GetTagName(-510286198));
            case "keywords":
              if (propertyValue.Type == MetadataPropertyType.String)
              {
                info.Keywords = propertyValue.ToClass<string>();
                continue;
              }
              continue;
            case "moddate":
              if (propertyValue.Type == MetadataPropertyType.DateTime)
              {
                System.Nullable<DateTime> structOrDefault = propertyValue.ToStruct<DateTime>();
                if (!structOrDefault.HasValue)
                  continue;
                info.ModDate = structOrDefault.Value;
                continue;
              }
              if (!propertyValue.IsNullValue())
              {
                info["moddate"] = propertyValue.RawValue.ToString();
                continue;
              }
              continue;
            case "producer":
              throw new ArgumentException(StringTable.GetTagName(-510286268));
            case "subject":
              if (propertyValue.Type == MetadataPropertyType.String)
              {
                info.Subject = propertyValue.ToClass<string>();
                continue;
              }
              continue;
            case "title":
              if (propertyValue.Type == MetadataPropertyType.String)
              {
                info.Title = propertyValue.ToClass<string>();
                continue;
              }
              continue;
            case "trapped":
              if (propertyValue.Type == MetadataPropertyType.Boolean)
              {
                // Stored as the text of a bool, such as "True" or "False", which matches what
                // ReadPdfPackage parses back with bool.TryParse.
                info.Trapped = propertyValue.ToStruct<bool>(false).ToString();
                continue;
              }
              continue;
            default:
              // Unknown properties keep the name's original casing as the Info key.
              info[metadataProperty.Name] = propertyValue.ToClass<string>();
              continue;
          }
        }
      }
      return true;
    }
    /// <summary>
    /// Reading the CreationDate property can throw PdfException when the stored text is not a valid
    /// date. That case becomes null so the caller can fall back to the raw string.
    /// </summary>
    private System.Nullable<DateTime> GetCreationDate(DocumentInfo info)
    {
      try
      {
        return new System.Nullable<DateTime>(info.CreationDate);
      }
      catch (PdfException)
      {
        return new System.Nullable<DateTime>();
      }
    }
    /// <summary>
    /// Same fallback as GetCreationDate, applied to the modification date.
    /// </summary>
    private System.Nullable<DateTime> GetModDate(DocumentInfo info)
    {
      try
      {
        return new System.Nullable<DateTime>(info.ModDate);
      }
      catch (PdfException)
      {
        return new System.Nullable<DateTime>();
      }
    }
  }
