/*
 * Broad document accessor: one feature test against a kgs value, many part getters, seven of them
 * returning qrp under ordinal names, one option setter and a service lookup keyed by Type.
 */
using System;

internal interface IDocumentContext
{
    bool IsSupported(kgs feature);
    xdm GetInfo();
    djp GetSettings();
    bmi GetState();
    qrp GetFirst();
    qrp GetSecond();
    wty GetTree();
    pkt GetMetadata();
    rea GetResources();
    ous GetOutline();
    qrp GetThird();
    qrp GetFourth();
    pxk GetPages();
    kjt GetAnnotations();
    qrp GetFifth();
    qrp GetSixth();
    qrp GetSeventh();
    ddz GetHandler();
    ITextRenderer3 GetWriter();
    void SetOptions(ws options);
    pjt GetService(Type serviceType);

}
