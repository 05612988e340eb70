/*
 * Registers font families with an embed choice, exposes entries keyed by int, and carries enabled
 * and locked flags plus Reset.
 */
using System.Collections.Generic;

internal interface IFlagHolder
{
    bool IsEnabled();

    void Register(IFontFamily font, bool embed);

    void Reset();

    Dictionary<int, cgh> Entries();

    bool IsLocked();

    void SetLocked(bool locked);
}
