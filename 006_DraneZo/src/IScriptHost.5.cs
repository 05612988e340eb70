/*
 * Script host giving access to the document, window, navigator, location, history, screen, event,
 * selection, attributes, style and tree neighbors. It also accepts visitors, sets a listener and
 * creates instances by Type.
 */
using System;

internal interface IScriptHost
{
    bool Accept(ixz visitor);
    jdr GetDocument();
    xhw GetWindow();
    xjh GetNavigator();
    phr GetLocation();
    phr GetHistory();
    wjd GetScreen();
    byj GetEvent();
    aaiq GetRange();
    iek GetSelection();
    phr GetParent();
    phr GetChild();
    gej GetAttributes();
    ytl GetStyle();
    phr GetFirst();
    phr GetLast();
    phr GetNext();
    qso GetQuery();
    vfy GetCollection();
    void SetListener(ljn listener);
    bjl CreateInstance(Type type);
}
