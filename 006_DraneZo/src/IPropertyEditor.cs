/*
 * Editing contract in which Begin starts a session, Apply records changes and Validate checks
 * named paths; the remaining members report active, undo, redo, dirty and locked status.
 */
using System.Collections.Generic;

internal interface IPropertyEditor {
oux Create(bool first, bool second, bool third, bool fourth);
void Begin();
bool IsActive();
bool CanUndo();
bool CanRedo();
void Apply(lnf change);
bool Validate(Dictionary<string, ObjectPath> paths);
bool IsDirty();
bool IsLocked();
}
