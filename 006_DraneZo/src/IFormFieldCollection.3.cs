/*
 * Form field collection that is also a PdfDictionary and enumerates string-keyed pairs of document
 * objects; ten getters each return a FieldEntry for one field kind, from text fields to signatures
 * and picture fields, and RemoveField drops a field by name.
 */
using System.Collections.Generic;

internal interface IFormFieldCollection : PdfDictionary, IDocumentObject, IDomNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentObject>>, System.Collections.IEnumerable
{
    FieldEntry GetTextField();

    FieldEntry GetCheckBox();

    FieldEntry GetRadioButton();

    FieldEntry GetListBox();

    FieldEntry GetComboBox();

    FieldEntry GetPushButton();

    FieldEntry GetSignature();

    FieldEntry GetDateField();

    FieldEntry GetPictureField();

    FieldEntry GetButtonField();

    void RemoveField(string name);
}
