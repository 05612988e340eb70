/*
 * Disposable layer that is both a container and an input source, with a replaceable list of qwf
 * items, uno settings and an itt state that can be read and later restored.
 */
using System;
using System.Collections.Generic;

internal interface IDocumentLayer
    :IContainerNode2,
    IInputSource,
    IDisposable
{
    List<qwf> GetItems();
    void SetItems(List<qwf> items);
    uno GetSettings();
    itt GetState();
    void RestoreState(itt state);
}
