/*
 * Yields form fields singly or as a list, and reports whether children exist.
 */
using System.Collections.Generic;

internal interface IFormFieldSource
{
    FormField GetFirst();
    List<FormField> GetAll();
    bool HasChildren();
}
