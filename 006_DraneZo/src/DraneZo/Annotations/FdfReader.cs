using System.Collections.Generic;
using System.IO;
using DraneZo.Forms;

namespace DraneZo.Annotations;

/// <summary>
/// Represents a class to import annotations from FDF(Forms Data Format) file.
/// </summary>
public sealed class FdfReader
{
    /// <summary>
    /// Imports annotations to <see cref="Document"/> instance from a FDF file.
    /// </summary>
    /// <param name="stream">Input stream.</param>
    /// <param name="document">Instance of the <see cref="Document"/> class.</param>
    public static void ReadAnnotations(Stream stream, Document document)
    {
        PdfDocument3 fdfData = new PdfDocument3(stream);

        // Values are imported before any annotation is linked, matching names against the
        // document's existing form fields only.
        ImportFields(fdfData.Open().__n269fb76b3df4cc1da017bd42().fjys().anyg(), document.Form);

        // Both lists from the forms-data root go through the same linking pass; fields that lack
        // the checked key are skipped there, so importing values first and then linking does not
        // add plain value entries to pages.
        LinkPageAnnotations(fdfData.Open().__n269fb76b3df4cc1da017bd42().fjys().anyg(), document, document.Form);
        LinkPageAnnotations(fdfData.Open().__n269fb76b3df4cc1da017bd42().fjys().anyh(), document, document.Form);
    }

    private static void ImportFields(IMutableNodeList fields, ICollection<WidgetAnnotation> masterFields)
    {
        foreach (IStreamObject item in fields)
        {
            INamedValueMap field = item.__na9da9eac0c02df734c1add76();
            // The qualified name read here drives both lookup and, for parents, the recursive
            // import of their kids.
            string fieldName = field[StringDecoder2.GetString(1580565898)].GetEpg().__n4fa22eb0bef43d049a2b0245();

            Field fld = FindField(masterFields, fieldName);

            // A node with kids is treated as a container: its kids are imported against the
            // matched field and its own value is never read.
            if (field.ContainsKey(StringDecoder2.GetString(1580231742)))
            {
                // When no field matched, fld is null and the kids are skipped.
                if (fld != null)
                {
                    ImportFields(field[StringDecoder2.GetString(1580231742)].GetSdl(), fld);
                }
                continue;
            }

            if (field.ContainsKey(StringDecoder2.GetString(1580565914)))
            {
                ImportValue(field, fld);
            }
        }
    }

    /// <summary>
    /// Locate a form field in AcroForm based on the fully qualified field name.
    /// The method will not try to find the field's alternate name.
    /// </summary>
    /// <remarks>
    /// <p>The method may look for a field deeper into the fields tree.</p>
    /// </remarks>
    /// <param name="masterFields">Fields to search in.</param>
    /// <param name="fullFieldName">Fully qualified name of the form field.</param>
    /// <returns>Form field object if one exists or null otherwise.</returns>
    private static Field FindField(ICollection<WidgetAnnotation> masterFields, string fullFieldName)
    {
        int firstDotPos;
        string fieldName = fullFieldName;
        string remainingFieldName = string.Empty;

        // Only the first separator splits the name, so "a.b.c" is searched as "a" then "b.c" one
        // level at a time.
        firstDotPos = fullFieldName.IndexOf(StringDecoder2.GetString(1580704052));

        if (firstDotPos != -1)
        {
            fieldName = fullFieldName.Substring(0, firstDotPos);
            // For "a.b.c" with the separator at index 1 this yields "b.c" (length 5 - 1 - 1 = 3).
            remainingFieldName = fullFieldName.Substring(firstDotPos + 1, fullFieldName.Length - firstDotPos - 1);
        }

        Field returnField = null;

        foreach (WidgetAnnotation fieldWidget in masterFields)
        {
            if (fieldWidget is Field fld)
            {
                returnField = CheckField(fullFieldName, fieldName, remainingFieldName, fld);
                if (returnField != null)
                {
                    return returnField;
                }
            }
        }

        // Null when no field at this level matches, either directly or through its kids.
        return returnField;
    }

    /// <summary>
    /// Check the field according to the name and recursively for the kids according to the full name
    /// </summary>
    /// <param name="fullFieldName">Full field name</param>
    /// <param name="fieldName">the field name</param>
    /// <param name="remainingFieldName">the remain part of the name</param>
    /// <param name="fld">the field to look for</param>
    /// <returns>Form field object if one exists or null otherwise.</returns>
    private static Field CheckField(string fullFieldName, string fieldName, string remainingFieldName, Field fld)
    {
        Field result = null;

        string partialName = fld.PartialName;
        //remove the trailing suffix from the partial name
        if (partialName.EndsWith(StringDecoder2.GetString(1580711810)))
        {
            partialName = partialName.Remove(partialName.Length - 1, 1);
        }

        //if full name found
        if (fld.PartialName == fullFieldName)
        {
            result = fld;
        }

        //if partial name found
        else if (partialName == fieldName)
        {
            if (remainingFieldName != string.Empty)
            {
                // The field itself acts as the collection of its kids for the next level of the
                // search.
                result = FindField(fld, remainingFieldName);
            }
            else
            {
                result = fld;
            }
        }

        // look for the full name among the kids
        else if (fld.PartialName.StartsWith(StringDecoder2.GetString(1580711850)))
        {
            // Such fields are not part of the qualified name, so the full name is searched again
            // among their kids rather than consuming a segment.
            result = FindField(fld, fullFieldName);
        }

        return result;
    }

    private static void ImportValue(INamedValueMap field, Field fld)
    {
        if (!field.ContainsKey(StringDecoder2.GetString(1580565914)))
        {
            return;
        }

        IStreamObject value = field[StringDecoder2.GetString(1580565914)];
        string fieldValue = string.Empty;
        // Only the two supported value kinds are read; any other kind leaves the field unchanged.
        if (value.HasYuv())
        {
            fieldValue = value.GetYuv().ToString();
        }
        else if (value.HasEpg())
        {
            fieldValue = value.GetEpg().__n6297f837a6e8f7eac15a8e66();
        }
        else
        {
            return;
        }

        // Checked after reading the value so an unmatched name is silently ignored.
        if (fld == null)
        {
            return;
        }

        //a checkbox without items is checked by comparing the value
        if (fld is CheckboxField c && fld.Count == 0)
        {
            // A checkbox with no kids is set by comparing the value, never by assigning it as
            // text.
            c.Checked = (fieldValue == c.hhoj());
        }
        else
        {
            fld.Value = fieldValue;
        }
    }

    internal static void LinkPageAnnotations(IMutableNodeList fields, Document document, ICollection<WidgetAnnotation> masterFields)
    {
        List<IChannelState> fieldAnnotations = new List<IChannelState>();

        //collect field's indirect references
        //<id_number, annotation_with_this_id_number>
        Dictionary<string, IChannelState> cachedRefs = new Dictionary<string, IChannelState>();

        //Iterate through all field and add annotations in Annotations object.
        foreach (IStreamObject fieldDictionary in fields)
        {
            INamedValueMap field = fieldDictionary.__na9da9eac0c02df734c1add76();

            if (GetSubtype(field) == null || !field.ContainsKey(StringDecoder2.GetString(1580230355)))
            {
                continue;
            }

            // The page index in the data is zero based; without it the annotation goes on the
            // first page.
            int pageNumber = 1;
            if (field[StringDecoder2.GetString(1580483708)] != null)
            {
                pageNumber = field[StringDecoder2.GetString(1580483708)].GetSm().__n7796159589c0445f16baeadc() + 1;
            }

            // Annotations naming a page past the end are dropped rather than failing; a negative
            // index is not checked here.
            if (pageNumber > document.Pages.Count)
            {
                continue;
            }

            ImportAnnotations(document, pageNumber, fieldDictionary, fieldAnnotations, cachedRefs);
        }

        //set indirect references
        SetIndirectObjects(fieldAnnotations, cachedRefs);
    }

    private static void SetIndirectObjects(List<IChannelState> fieldAnnotations, Dictionary<string, IChannelState> cachedRefs)
    {
        foreach (IChannelState resultAnnotation in fieldAnnotations)
        {
            IChannelState widgetToCopy;
            // Annotations whose reference target was not imported keep the value read from the
            // data.
            if (!cachedRefs.TryGetValue(resultAnnotation.__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1581204874)].GetEpg().__ncb307a60288bfc4318d72642(), out widgetToCopy))
            {
                continue;
            }

            resultAnnotation.__na9da9eac0c02df734c1add76().AddChild(StringDecoder2.GetString(1581204874), (IStreamObject)widgetToCopy);
        }
    }

    private static void ImportAnnotations(Document document, int pageNumber, IStreamObject data, List<IChannelState> fieldAnnotations, Dictionary<string, IChannelState> cachedRefs)
    {
        Page page = document.Pages[pageNumber];
        IChannelState annotation = GetPdfAnnotation(document, data);

        INamedValueMap dic = annotation.__na9da9eac0c02df734c1add76();

        // The page entry is only rewritten when present, pointing it at the target page instead of
        // the source file.
        if (dic.ContainsKey(StringDecoder2.GetString(1580727666)))
        {
            dic.AddChild(StringDecoder2.GetString(1580727666), (IStreamObject)page.hjxy);
        }

        if (dic.ContainsKey(StringDecoder2.GetString(1581216314)))
        {
            string refId = dic[StringDecoder2.GetString(1581216314)].GetEpg().__ncb307a60288bfc4318d72642();
            // A duplicate identifier makes Add throw, stopping the rest of the import.
            cachedRefs.Add(refId, annotation);
        }

        if (dic.ContainsKey(StringDecoder2.GetString(1581204874)))
        {
            fieldAnnotations.Add(annotation);
        }

        // A page without an annotations array gets a new empty one before appending.
        if (page.hjxy.__n5fec31c1d8b52bf0bb64d73d().__n62e99e889e13b7fffc036db5() == null)
        {
            page.hjxy.__n5fec31c1d8b52bf0bb64d73d().__ne1251402b3baf63d732ec8cd(new JsonArrayNode((DocumentContext)page.hjxy));
        }

        //append the annotation to the page annotations
        page.hjxy.__n5fec31c1d8b52bf0bb64d73d().__n62e99e889e13b7fffc036db5().Add((IStreamObject)annotation);
    }

    private static string GetSubtype(INamedValueMap field)
    {
        if (field.ContainsKey(StringDecoder2.GetString(1580725613)))
        {
            return field[StringDecoder2.GetString(1580725613)].GetYuv().__ncb307a60288bfc4318d72642();
        }

        if (field.ContainsKey(StringDecoder2.GetString(1580565898)))
        {
            return field[StringDecoder2.GetString(1580565898)].GetEpg().__n4fa22eb0bef43d049a2b0245();
        }

        return null;
    }

    private static IChannelState GetPdfAnnotation(Document document, IStreamObject data)
    {
        // An object that already resolves to a dictionary is reused; otherwise a new dictionary is
        // created in the target document.
        data = document.hfra().bnir(data);
        if (data.HasWav())
        {
            return data.GetWav();
        }

        IDocumentCursor cursor = document.rawDocument.__n269fb76b3df4cc1da017bd42().__nbf4de1c10f1baece75e16c6f();
        return PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)document.rawDocument.__n269fb76b3df4cc1da017bd42(), cursor.GetStart(), 0, data);
    }
}
