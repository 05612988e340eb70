/*
 * Supplies a conformance profile for a document checker. It extends DiagnosticContext2 by
 * overriding dictionary and resource key names with decoded strings, widening the allowed keys and
 * annotation types, and adding one conformance entry to the XMP metadata. The IFontDescriptor
 * members return fixed constants, and some of them serve as checker limits: Ascent and Descent
 * bound IsValidVersion, and Stretch caps the content nesting depth in ProcessContents.
 * ValidateEntry and ProcessContents report problems through WriteReportEntry, and ValidateEntry
 * also removes the offending key when ShouldDeleteInvalid allows it. The collection and validation
 * overrides call their base first and then extend the result.
 */
using System.Collections.Generic;
using System.IO;
using DraneZo;
using DraneZo.Annotations;

/// <summary>
/// Base conformance element.
/// </summary>
internal abstract class AnnotationElementBase : DiagnosticContext2, IFontDescriptor
{
    /// <summary>
    /// Gets the family name.
    /// </summary>
    public string FamilyName
    {
        // FamilyName's decoded string is also the location label that ProcessContents passes when
        // it reports nesting that is too deep.
        get { return StringDecoder2.GetString(1581144357); }
    }

    /// <summary>
    /// Gets the lower bound.
    /// </summary>
    public float Ascent
    {
        // Ascent is float.MinValue and Descent is float.MaxValue, so together they form the widest
        // float range, and IsValidVersion uses them as its bounds.
        get { return float.MinValue; }
    }

    /// <summary>
    /// Gets the upper bound.
    /// </summary>
    public float Descent
    {
        get { return float.MaxValue; }
    }

    /// <summary>
    /// Gets the weight.
    /// </summary>
    public int Weight
    {
        get { return 32767; }
    }

    /// <summary>
    /// Gets the maximum nesting depth.
    /// </summary>
    public int Stretch
    {
        // Stretch doubles as the nesting limit. ProcessContents reports only when the measured
        // depth exceeds 28, so a depth of 28 passes and a depth of 29 is reported.
        get { return 28; }
    }

    /// <summary>
    /// Gets the style.
    /// </summary>
    public int Style
    {
        get { return 127; }
    }

    /// <summary>
    /// Determines whether the specified value lies between the lower and the upper bound.
    /// </summary>
    /// <param name="version">The value.</param>
    /// <returns>
    ///   <c>true</c> if the value lies within the bounds; otherwise, <c>false</c>.
    /// </returns>
    public bool IsValidVersion(double version)
    {
        // Ascent is promoted to double for the comparison. A version of 1.7 passes both tests and
        // returns true. NaN fails the first test, and values beyond about ±3.4e38, including
        // infinities, fall outside the float range and return false.
        if (Ascent <= version)
        {
            return version <= Descent;
        }
        return false;
    }

    /// <summary>
    /// Gets a value indicating whether embedded files are supported.
    /// </summary>
    protected override bool SupportsEmbeddedFiles
    {
        get
        {
            // Embedded files are supported only for the A and U conformance levels; every other
            // value of the inherited conformance field yields false.
            if (conformance != PdfaConformance.A)
            {
                return conformance == PdfaConformance.U;
            }
            return true;
        }
    }

    /// <summary>
    /// Each name property below returns the string decoded from its number, and that string is what
    /// the inherited checks receive, so changing a number changes the name they use.
    /// </summary>
    protected override string PrimaryKeyName
    {
        get { return StringDecoder2.GetString(1581098299); }
    }

    protected override string SecondaryKeyName
    {
        get { return StringDecoder2.GetString(1581098441); }
    }

    /// <summary>
    /// ProfileName and OpenActionName decode the same number, so they return equal strings.
    /// </summary>
    internal override string ProfileName
    {
        get { return StringDecoder2.GetString(1581098463); }
    }

    /// <summary>
    /// ValidateEntry also uses OutputIntentName as the label of the report entry it writes.
    /// </summary>
    protected override string OutputIntentName
    {
        get { return StringDecoder2.GetString(1581144207); }
    }

    protected override string MetadataRootName
    {
        get { return StringDecoder2.GetString(1581144512); }
    }

    protected override string XmpPacketName
    {
        get { return StringDecoder2.GetString(1581144176); }
    }

    protected override string InfoDictionaryName
    {
        get { return StringDecoder2.GetString(1581098476); }
    }

    protected override string FileRelationshipLabel
    {
        get { return StringDecoder2.GetString(1581098464); }
    }

    protected override string AssociatedFilesName
    {
        get { return StringDecoder2.GetString(1581144193); }
    }

    protected override string CatalogKeyName
    {
        get { return StringDecoder2.GetString(1581098490); }
    }

    protected override string TrailerKeyName
    {
        get { return StringDecoder2.GetString(1581098376); }
    }

    protected override string EmbeddedFilesKeyName
    {
        get { return StringDecoder2.GetString(1581098398); }
    }

    protected override string NoLanguageTag
    {
        get { return StringDecoder2.GetString(1581098386); }
    }

    protected override string ColorSpaceName
    {
        get { return StringDecoder2.GetString(1581098406); }
    }

    protected override string ExtGStateName
    {
        get { return StringDecoder2.GetString(1581098426); }
    }

    protected override string GraphicsStateName
    {
        get { return StringDecoder2.GetString(1581098056); }
    }

    protected override string FontDictionaryName
    {
        get { return StringDecoder2.GetString(1581098078); }
    }

    protected override string PageTreeName
    {
        get { return StringDecoder2.GetString(1581098092); }
    }

    protected override string ResourcesName
    {
        get { return StringDecoder2.GetString(1581098080); }
    }

    protected override string AnnotationsName
    {
        get { return StringDecoder2.GetString(1581098097); }
    }

    /// <summary>
    /// ActionName, PagesName and StructTreeName all decode the same number and return equal
    /// strings. Changing one of these numbers separates that name from the others.
    /// </summary>
    protected override string ActionName
    {
        get { return StringDecoder2.GetString(1581097990); }
    }

    protected override string OpenActionName
    {
        get { return StringDecoder2.GetString(1581098463); }
    }

    protected override string PagesName
    {
        get { return StringDecoder2.GetString(1581097990); }
    }

    protected override string StructTreeName
    {
        get { return StringDecoder2.GetString(1581097990); }
    }

    protected override string MarkInfoName
    {
        get { return StringDecoder2.GetString(1581098007); }
    }

    protected override string LanguageName
    {
        get { return StringDecoder2.GetString(1581098020); }
    }

    protected override string ViewerPreferencesName
    {
        get { return StringDecoder2.GetString(1581098037); }
    }

    protected override string RoleMapName
    {
        get { return StringDecoder2.GetString(1581098185); }
    }

    protected override string ClassMapName
    {
        get { return StringDecoder2.GetString(1581098207); }
    }

    protected override string NameTreeName
    {
        get { return StringDecoder2.GetString(1581098221); }
    }

    protected override string NumberTreeName
    {
        get { return StringDecoder2.GetString(1581144295); }
    }

    protected override string OutlineName
    {
        get { return StringDecoder2.GetString(1581098211); }
    }

    protected override string PageLabelsName
    {
        get { return StringDecoder2.GetString(1581098225); }
    }

    protected override string AcroFormName
    {
        get { return StringDecoder2.GetString(1581144275); }
    }

    protected override string SignatureFieldName
    {
        get { return StringDecoder2.GetString(1581144555); }
    }

    internal override string NeedsAppearanceName
    {
        get { return StringDecoder2.GetString(1581144212); }
    }

    protected override string PermissionsName
    {
        get { return StringDecoder2.GetString(1581098119); }
    }

    protected override string EncryptionName
    {
        get { return StringDecoder2.GetString(1581144108); }
    }

    /// <summary>
    /// Gets the allowed keys.
    /// </summary>
    protected override List<string> GetAllowedKeys()
    {
        // The base list is extended in place with five decoded keys and then returned, so the
        // base's keys come first and duplicates are not filtered out.
        List<string> names = base.GetAllowedKeys();
        string[] addedList = new string[] { StringDecoder2.GetString(1581208527), StringDecoder2.GetString(1581098139), StringDecoder2.GetString(1581208364), StringDecoder2.GetString(1580232095), StringDecoder2.GetString(1581098149) };
        names.AddRange(addedList);

        return names;
    }

    /// <summary>
    /// Determines whether the annotation is allowed.
    /// </summary>
    protected override bool IsAnnotationAllowed(Annotation annot)
    {
        // An annotation passes if the base accepts it or if it is one of six further types. The
        // base check runs first, so the type tests run only when the base rejects the annotation.
        if (base.IsAnnotationAllowed(annot)
            || annot is PolygonAnnotation || annot is PolylineAnnotation || annot is CaretAnnotation || annot is WatermarkAnnotation || annot is RedactionAnnotation || annot is FileAttachmentAnnotation)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Adds the conformance entries to the metadata.
    /// </summary>
    /// <param name="metadata">The metadata.</param>
    protected override void AddConformanceMetadata(XmpDictionary metadata)
    {
        // Base metadata is written before the conformance property, whose value is the name
        // PdfConverter2 returns for the current TargetFormat.
        base.AddConformanceMetadata(metadata);
        EnsureXmpProperty(metadata, StringDecoder2.GetString(1581158342), StringDecoder2.GetString(1581158357), PdfConverter2.GetConformanceName(TargetFormat));
    }

    /// <summary>
    /// Adds the handlers.
    /// </summary>
    /// <param name="map">The map.</param>
    protected override void AddHandlers(INamedValueMap map)
    {
        base.AddHandlers(map);
        // After the inherited handlers are added, the static DiagnosticContext2.AddHandlers
        // registers more handlers bound to this instance in the same map.
        DiagnosticContext2.AddHandlers(map, this);
    }

    /// <summary>
    /// Determines whether the key names a conformance flavor.
    /// </summary>
    /// <returns></returns>
    protected override bool IsPdfaFlavorKey(string legalType)
    {
        // Only an exact, case-sensitive match with either of the two decoded strings counts as a
        // flavor key.
        return legalType == StringDecoder2.GetString(1580449318) || legalType == StringDecoder2.GetString(1581098164);
    }

    /// <summary>
    /// Validates the entry.
    /// </summary>
    protected override void ValidateEntry(IStreamObject entry, string objectName, string key, string value, IMutableNodeList list)
    {
        base.ValidateEntry(entry, objectName, key, value, list);
        // The base checks run first; the entry's own dictionary is then inspected for one specific
        // key.
        INamedValueMap dictionary = entry.GetDictionary();
        if (dictionary.ContainsKey(StringDecoder2.GetString(1581216452)))
        {
            // The report is written whether or not deletion follows. Its deletion flag is the same
            // ShouldDeleteInvalid result that decides the removal below.
            WriteReportEntry(StringDecoder2.GetString(1580487510), OutputIntentName, objectName, null, StringDecoder2.GetString(1581098830), ShouldDeleteInvalid(), null);
            if (ShouldDeleteInvalid())
            {
                dictionary.RemoveChild(StringDecoder2.GetString(1581216452));
            }
        }
    }

    /// <summary>
    /// Checks the nesting depth of the contents.
    /// </summary>
    protected override bool ProcessContents(OperatorCollection operators, Resources resources, Stream stream)
    {
        // AnalyzeNesting measures the operator stream. A depth above Stretch writes one report
        // entry, located by FamilyName and marked as not deleted.
        if (AnalyzeNesting(this, operators, resources, stream).GetMaxDepth() > Stretch)
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), FamilyName, null, null, StringDecoder2.GetString(1581144827), false, null);
        }
        // Always returns false, whether or not the depth limit was exceeded.
        return false;
    }
}
