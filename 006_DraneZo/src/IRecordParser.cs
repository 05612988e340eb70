/*
 * Two TryParse overloads that return success, the second adding IFlagged2 flags; the action, font
 * and error come back through out parameters.
 */
using System;

internal interface IRecordParser
{
    Boolean TryParse(string text, INodeList2 nodes, CharacterBehavior behavior, bool strict, bool allowEmpty, out IPdfAction action, out FontProgramRef font, out string error);

    Boolean TryParse(string text, INodeList2 nodes, CharacterBehavior behavior, bool strict, bool allowEmpty, IFlagged2 flags, out IPdfAction action, out FontProgramRef font, out string error);
}
