/*
 * Checkable form control with a string value and a checked state that can be read and set.
 */
using System;

internal interface IChoiceControl : rwr, IDocumentReader, INode2, IDisposable
{
    string GetValue();
    bool IsChecked();
    void SetChecked(bool value);
}
