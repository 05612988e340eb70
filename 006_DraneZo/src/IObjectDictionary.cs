/*
 * String-keyed PDF dictionary of IStreamObject values. It has getters for page, font, image,
 * shading, form, pattern, annotation, outline and color objects, plus an entry getter and SetName.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IObjectDictionary : INamedValueMap, IStreamObject, DocumentContext, IEnumerable<KeyValuePair<string, IStreamObject>>, IEnumerable
{
    ITreeNode2 GetOrCreateEntry();
    ITreeNode2 GetPatternObject();
    ITreeNode2 GetPageObject();
    ITreeNode2 GetFontObject();
    ITreeNode2 GetImageObject();
    ITreeNode2 GetShadingObject();
    ITreeNode2 GetFormObject();
    ITreeNode2 GetAnnotationObject();
    ITreeNode2 GetOutlineObject();
    ITreeNode2 GetColorObject();
    void SetName(string name);
}
