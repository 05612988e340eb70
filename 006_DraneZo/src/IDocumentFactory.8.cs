/*
 * Factory contract that creates document parts such as backgrounds, footers, images, annotations,
 * forms, outlines, actions, streams, watermarks, shapes, signatures and templates. Several
 * creators share the qia return type. It also tests whether it accepts an ilg input, registers a
 * uxu, and resolves an sfd by Type.
 */
using System;

internal interface IDocumentFactory
{
    bool Accepts(ilg other);

    yed CreateBackground();

    hdd CreateFooter();

    ixe CreateImage();

    qia CreateAnnotation();

    qia CreateForm();

    fsb CreateOutline();

    vfy CreateAction();

    bbt CreateStream();

    czx CreatePagination();

    qia CreateRelease();

    qia CreateNote();

    rt CreateWatermark();

    svh CreateShape();

    qia CreateWarning();

    qia CreateField();

    qia CreateGroup();

    ObjectValue CreateSignature();

    IItemStore CreateTemplate();

    void Register(uxu type);

    sfd Resolve(Type type);
}
