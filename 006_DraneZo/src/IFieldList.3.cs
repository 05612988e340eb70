/*
 * Gets or replaces the whole list of form field entries at once.
 */
using System.Collections.Generic;


internal interface IFieldList
{
  List<FormFieldEntry> GetItems();
  void SetItems(List<FormFieldEntry> p0);
}
