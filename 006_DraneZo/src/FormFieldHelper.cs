/*
 * A field counts as checked only if it is a checkbox with a value entry.
 */
using DraneZo.Forms;

static class FormFieldHelper
{
   internal static bool IsCheckboxChecked(DraneZo.Forms.Field field)
   {
      if (field is DraneZo.Forms.CheckboxField)
      {
         return ((DraneZo.Forms.CheckboxField)field).HasValueEntry();
      }

      return false;
   }
}
