using System.Collections.Generic;
using ZenbeMex.Fields;
using GalnoRas.Editor.Words.FieldManagement;

/// <summary>
///     Handles indetification of invalid form fields in the document.
/// </summary>
internal static partial class InvalidFormFieldFinder
{
    #region Methods

    /// <summary>
    ///     Finds the form fields in the range of the node that cannot be replaced.
    /// </summary>
    /// <param name="input">The input.</param>
    /// <returns>Contains the form fields that will be invalid.</returns>
    internal static IEnumerable<InvalidFormField> SetFirstOperationResult(FieldStart input)
    {
        // Lazy: nothing runs until the result is enumerated. Names are yielded only for fields
        // that fail the check.
        foreach (FormField formField in input.Range.FormFields)
        {
            if (eiy(formField).jyq())
                continue;
            yield return new InvalidFormField(formField.Name);
        }
    }

    #endregion
}
