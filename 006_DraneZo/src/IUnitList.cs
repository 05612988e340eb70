/*
 * Contract that returns a list of document parts and adds parts one at a time.
 */
using System.Collections.Generic;

internal interface IUnitList
{
    List<IDocumentPart> GetUnits();
    void AddUnit(IDocumentPart _options);
}
