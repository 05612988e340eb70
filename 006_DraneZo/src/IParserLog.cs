/// <summary>
/// Declares parser diagnostic reports. Every method takes the sender first, and every one except
/// ReportReset ends with an IVersionInfo, with context strings, names, values or hql tokens in
/// between. Only five reports carry an isError flag: invalid attribute, duplicate attribute,
/// unclosed element, invalid token and invalid child.
/// </summary>
internal interface IParserLog : LogBase
{
    /// <summary>
    /// Takes an hql token; ReportMissingToken, ReportInvalidToken and ReportUnexpectedCharacter use
    /// the same token type.
    /// </summary>
    void ReportUnexpectedToken(object sender, string context, hql token, IVersionInfo version);

    void ReportInvalidAttribute(object sender, string element, string attribute, string value, bool isError, IVersionInfo version);

    void ReportMissingToken(object sender, string context, hql token, string expected, IVersionInfo version);

    void ReportDuplicateAttribute(object sender, string element, string attribute, bool isError, IVersionInfo version);

    void ReportUnknownElement(object sender, string context, string name, IVersionInfo version);

    void ReportUnclosedElement(object sender, string context, string name, bool isError, IVersionInfo version);

    void ReportInvalidValue(object sender, string context, string value, IVersionInfo version);

    void ReportDeprecated(object sender, string context, string name, IVersionInfo version);

    /// <summary>
    /// Takes no context or detail, only the sender and version.
    /// </summary>
    void ReportUnexpectedEnd(object sender, IVersionInfo version);

    void ReportInvalidReference(object sender, string context, string reference, IVersionInfo version);

    void ReportMissingAttribute(object sender, string element, string attribute, IVersionInfo version);

    void ReportInvalidToken(object sender, string context, hql token, bool isError, IVersionInfo version);

    /// <summary>
    /// The only report that carries both a source string and a ParseException alongside its
    /// message.
    /// </summary>
    void ReportParseError(object sender, string context, string source, string message, ParseException exception, IVersionInfo version);

    void ReportInvalidName(object sender, string context, string name, IVersionInfo version);

    /// <summary>
    /// ReportWarning, ReportInfo, ReportError and ReportFatal share one shape: sender, free-text
    /// message and version.
    /// </summary>
    void ReportWarning(object sender, string message, IVersionInfo version);

    /// <summary>
    /// Receives the offending character as an fjt value rather than as a char or string.
    /// </summary>
    void ReportInvalidCharacter(object sender, string context, fjt character, IVersionInfo version);

    void ReportMismatch(object sender, string context, string expected, string actual, IVersionInfo version);

    void ReportUnsupported(object sender, string context, string feature, IVersionInfo version);

    void ReportInvalidNamespace(object sender, string context, string ns, IVersionInfo version);

    void ReportInvalidEntity(object sender, string context, string entity, IVersionInfo version);

    void ReportInvalidNesting(object sender, string parent, string child, IVersionInfo version);

    void ReportInvalidChild(object sender, string parent, string child, bool isError, IVersionInfo version);

    void ReportInfo(object sender, string message, IVersionInfo version);

    void ReportError(object sender, string message, IVersionInfo version);

    /// <summary>
    /// The only member without an IVersionInfo; it takes just the sender.
    /// </summary>
    void ReportReset(object sender);

    void ReportUnexpectedCharacter(object sender, string context, hql token, IVersionInfo version);

    void ReportFatal(object sender, string message, IVersionInfo version);
}
