/*
 * Declares a string-keyed node dictionary that also carries box geometry. It has get/set pairs for
 * left, top, right, bottom, width, height, minimum and maximum width and height, and scale, and
 * every one of these values is an AnnotationList numeric node. It enumerates
 * string-to-IDocumentNode pairs and inherits the field-collection and dictionary contracts.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IFieldDictionary : IFieldCollection, IPdfDictionary2, IDocumentNode, IDataSource, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentNode>>, System.Collections.IEnumerable
{
    AnnotationList GetLeft();

    void SetLeft(AnnotationList value);

    AnnotationList GetTop();

    void SetTop(AnnotationList value);

    AnnotationList GetRight();

    void SetRight(AnnotationList value);

    AnnotationList GetBottom();

    void SetBottom(AnnotationList value);

    AnnotationList GetWidth();

    void SetWidth(AnnotationList value);

    AnnotationList GetHeight();

    void SetHeight(AnnotationList value);

    AnnotationList GetMinWidth();

    void SetMinWidth(AnnotationList value);

    AnnotationList GetMinHeight();

    void SetMinHeight(AnnotationList value);

    AnnotationList GetMaxWidth();

    void SetMaxWidth(AnnotationList value);

    AnnotationList GetMaxHeight();

    void SetMaxHeight(AnnotationList value);

    AnnotationList GetScale();

    void SetScale(AnnotationList value);
}
