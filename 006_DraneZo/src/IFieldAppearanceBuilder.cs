/*
 * Collects widgets into a list, finds an annotation, and creates buffers and readers. It also
 * builds streams, forms and appearances from a Buffer2.
 */
using System.Collections.Generic;

internal interface IFieldAppearanceBuilder
{
    void CollectWidgets(FaceRun p0, List<INodeTree> p1);

    INodeTree GetAnnotation(FaceRun p0);

    Buffer2 CreateBuffer(icj p0, mng p1);
    kjl CreateReader(icj p0, nme p1);
    qkp BuildStream(Buffer2 p0, qxg p1);
    ikv BuildForm(Buffer2 p0, xrw p1);
    rut BuildAppearance(Buffer2 p0, vpq p1, hom p2);


    /// <summary>
    /// BuildAppearance is overloaded on its third parameter, hom or ovv.
    /// </summary>
    rut BuildAppearance(Buffer2 p0, vpq p1, ovv p2);
}
