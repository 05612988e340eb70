/*
 * Partially COM-visible document model exposing header, body, footer and metadata, plus hux
 * sections fetched by maj, enumerated, or taken as the current one. Sections and plj items are
 * added, inserted or appended, and links and validators are enumerated.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Partial)]
internal interface IDocumentModel
{
    SourcePosition GetHeader();

    SourceReader GetBody();

    ParseResult GetFooter();

    khc GetMetadata();

    hux GetSection(
		maj p0);

    IEnumerable<hux> GetSections();

    hux GetCurrentSection();

    void AddSection(hux p0);

    void InsertSection(
		hux p0,
		plj p1);

    void AppendItem(
		plj p0);

    IEnumerable<ParseNode> GetLinks();

    IEnumerable<ValidatorBase> GetValidators();
}
