/// <summary>
/// Writes annotation properties onto an object target, which every method takes first, and extends
/// qhe. All methods except EndAnnotation end with an IVersionInfo. All except WriteAnnotationBare
/// and EndAnnotation take a name string. The variants differ only in their extra arguments:
/// ColonSeparatedName options, one or two value strings, a boolean for flag, visible or hidden
/// state, an exz rectangle, or an lkl style. EndAnnotation takes only the target, so it is the one
/// call free of version and name.
/// </summary>
internal interface IPdfAnnotationWriter : qhe {
    void WriteAnnotationWithOptions(object target, string name, ColonSeparatedName options, IVersionInfo version);
    void WriteAnnotationFull(object target, string name, string value, string extra, bool flag, IVersionInfo version);
    void WriteAnnotationText(object target, string name, ColonSeparatedName options, string text, IVersionInfo version);
    void WriteAnnotationFlag(object target, string name, string value, bool flag, IVersionInfo version);
    void WriteAnnotationContents(object target, string name, string value, IVersionInfo version);
    void WriteAnnotationVisible(object target, string name, string value, bool visible, IVersionInfo version);
    void WriteAnnotationLink(object target, string name, string value, IVersionInfo version);
    void WriteAnnotationColor(object target, string name, string value, IVersionInfo version);
    void WriteAnnotationBare(object target, IVersionInfo version);
    void WriteAnnotationTitle(object target, string name, string value, IVersionInfo version);
    void WriteAnnotationSubject(object target, string name, string value, IVersionInfo version);
    void WriteAnnotationBorder(object target, string name, ColonSeparatedName options, bool flag, IVersionInfo version);
    void WriteAnnotationStyle(object target, string name, string value, string extra, lkl style, IVersionInfo version);
    void WriteAnnotationDate(object target, string name, string value, IVersionInfo version);
    void WriteAnnotationName(object target, string name, IVersionInfo version);
    void WriteAnnotationRect(object target, string name, exz rect, IVersionInfo version);
    void WriteAnnotationReply(object target, string name, string value, string extra, IVersionInfo version);
    void WriteAnnotationAuthor(object target, string name, string value, IVersionInfo version);
    void WriteAnnotationNote(object target, string name, string value, IVersionInfo version);
    void WriteAnnotationIcon(object target, string name, string value, IVersionInfo version);
    void WriteAnnotationState(object target, string name, string value, IVersionInfo version);
    void WriteAnnotationHidden(object target, string name, string value, bool hidden, IVersionInfo version);
    void WriteAnnotationOpen(object target, string name, IVersionInfo version);
    void WriteAnnotationLocked(object target, string name, IVersionInfo version);
    void EndAnnotation(object target);
    void WriteAnnotationOptions(object target, string name, ColonSeparatedName options, IVersionInfo version);
    void WriteAnnotationRef(object target, string name, IVersionInfo version);
}
