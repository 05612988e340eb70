/*
 * Gets and replaces two lists, one of wzq and one of qie.
 */
using System.Collections.Generic;

internal interface IAnnotationCollections
{
    List<wzq> GetActions();

    void SetActions(List<wzq> arg0);

    List<qie> GetLinks();

    void SetLinks(List<qie> arg0);
}
