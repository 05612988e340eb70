/// <summary>
/// Declares the callbacks an injectable listener receives for a document: a Begin/End pair, events
/// for decoders, encoders, streams, objects, pages, selection, tags, progress, errors, attach and
/// detach, and a few argument-less notifications.
/// </summary>
internal interface IDocumentEvents : IInjectable
{
    void Begin(sio p0, bool p1);

    void End(sio p0);

    void OnDecoder(waw p0);

    void OnEncoder(bmk p0);

    void OnStream(object p0);

    void OnOutline(ugt p0);

    void OnContent(object p0);

    void OnObject(object p0, biw<object> p1);

    void OnCaret(biw<object> p0);

    void OnSelection(hmg p0);

    void OnTag(ggx p0);

    void OnProgress(wih p0);

    void OnPage(pdx p0);

    void OnObjectRead(kpt p0, object p1, bool p2);

    void OnError();

    void OnImageDecode(biw<object> p0);

    void OnValue(string p0, object p1);

    void OnAttach(irq p0);

    void OnDetach(irq p0);


    void OnName(svp p0);

    void OnAction(tqg p0);

    void OnClick(tqg p0);

    void OnDependency(kpt p0, object p1);

    void OnLookup();
}
