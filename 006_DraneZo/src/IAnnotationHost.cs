/*
 * Gets and replaces a list of annotations and a list of fields.
 */
using System.Collections.Generic;

internal interface IAnnotationHost
{
    List<mdq> GetAnnotations();
    void SetAnnotations(List<mdq> annotations);
    List<vcf> GetFields();
    void SetFields(List<vcf> fields);
}
