/*
 * Style builder with position, offset, opacity and enabled settings. It adds zrc items singly or
 * as a list, removes them, and produces its result through Build.
 */
using System.Collections.Generic;

internal interface IStyleBuilder
{
    iyr GetPosition();

    void SetPosition(iyr position);

    iyr GetOffset();

    void SetOffset(iyr offset);

    float GetOpacity();

    void SetOpacity(float opacity);

    bool GetEnabled();

    void SetEnabled(bool enabled);

    void Add(List<zrc> items);

    void Add(zrc item);

    qhv Build();

    void Remove(zrc item);
}
