/*
 * Disposable render session that combines the indent-settings and scene-element roles with an
 * active flag.
 */
using System;

internal interface IRenderSession : IIndentSettings, ISceneElement, IDisposable {
    bool IsActive();
    void SetActive(bool active);
}
