/*
 * Getter and setter pairs that each cover a whole annotation list or a whole field list.
 */
using System.Collections.Generic;

internal interface IAnnotationSets
{
    List<ehz> GetAnnotations();

    void SetAnnotations(List<ehz> annotations);

    List<ism> GetFields();

    void SetFields(List<ism> fields);
}
