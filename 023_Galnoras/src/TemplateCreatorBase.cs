using Galnoras.Engine;
using Galnoras.Engine.Documents;
using Galnoras.Engine.Documents.TemplateCreators;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Base abstract class that represents a base skeleton for other classes and methods for creating fields in the document template.
/// </summary>
abstract class TemplateCreatorBase : ITemplateCreator, IActionable
{
    private DocumentTemplateField[] m_fieldList;
    private DocumentTemplateFieldBunch m_fieldsBunch;
    private IDocument m_inputDoc;
    private IDocument m_outputDoc;

    /// <summary>
    /// Instantiates a new class for initializing a base skeleton.
    /// </summary>
    /// <param name="_src">Document in which creation or updating field will be performed.</param>
    /// <param name="_fields">List of fields that should be created or updated.</param>
    protected TemplateCreatorBase(IDocument _src, DocumentTemplateField[] _fields)
    {
        // Set Input document
        this.SetInput(_src);

        // Set field list
        this.SetFieldList(_fields);
    }

    /// <summary>
    /// Instantiates a new class for initializing a base skeleton.
    /// </summary>
    /// <param name="_src">Document in which creation or updating fields will be performed.</param>
    /// <param name="_fieldsBunch">List of fields that should be created or updated.</param>
    protected TemplateCreatorBase(IDocument _src, DocumentTemplateFieldBunch _fieldsBunch)
    {
        // Set Input document
        this.SetInput(_src);

        // Set field bunch;
        this.SetFieldBunch(_fieldsBunch);
    }

    /// <summary>
    /// Method for creating and updating template fields in the document.
    /// </summary>
    public virtual void Perform()
    {
        // A non-empty field array takes precedence. When Fields is null or empty, the bunch path
        // runs instead.
        if (this.Fields != null && this.Fields.Length > 0)
        {
            this.ApplyTemplateChanges();
        }
        else
        {
            this.ApplyBunchChanges();
        }
    }

    /// <summary>
    /// Method for creating document template fields
    /// </summary>
    public abstract void ApplyTemplateChanges();

    /// <summary>
    /// Method for creating and updating template fields for one document in templat-file
    /// </summary>
    public abstract void ApplyBunchChanges();

    /// <summary>
    /// Checks that no field name occurs more than once among the inserted and updated fields.
    /// </summary>
    /// <param name="_increasingFields">Fields that are inserted.</param>
    /// <param name="_updatingFields">Fields that are updated.</param>
    /// <returns>Empty array, if any intersection wasn't found. Array of field names if error has found.</returns>
    protected virtual string[] FindDuplicateFieldNames(DocumentTemplateField[] _increasingFields, DocumentTemplateField[] _updatingFields)
    {
        List<DocumentTemplateField> fieldList = new List<DocumentTemplateField>();
        if (_increasingFields != null)
        {
            // Null arrays are skipped, so either argument may be null.
            fieldList.AddRange(_increasingFields);
        }
        if (_updatingFields != null)
        {
            fieldList.AddRange(_updatingFields);
        }

        // Names are compared after ToLower, so "Total" and "total" collide. Each group yields all
        // but its first entry; for example, three "a" names yield two. A field with a null Name
        // throws NullReferenceException.
        var duplicates = from field in fieldList
               select field.Name.ToLower() into f
               group f by f into grp
               from multipleNames in grp.Skip(1)
               select multipleNames;
        string[] duplicateNames = duplicates.ToArray();
        if (duplicateNames.Length > 0)
        {
            // Only the first duplicate is named in the exception, and the method stops at that
            // point.
            throw new Exception(string.Format("Cannot save duplicate fields \"{0}\" to the document", duplicateNames[0]));
        }

        // Reached only when no duplicate exists, so the returned array is always empty.
        return duplicateNames;
    }

    /// <summary>
    /// Array of fields that should be created or updated.
    /// </summary>
    public DocumentTemplateField[] Fields
    {
        get { return this.m_fieldList; }
    }

    /// <summary>
    /// Set the list of template fields that should be created or updated.
    /// </summary>
    /// <param name="_fields">List of template fields.</param>
    private void SetFieldList(DocumentTemplateField[] _fields)
    {
        // The array is kept as given. Perform reads it to decide which path runs.
        this.m_fieldList = _fields;
    }

    public DocumentTemplateFieldBunch GetFieldBunch()
    {
        return this.m_fieldsBunch;
    }

    public void SetFieldBunch(DocumentTemplateFieldBunch _fieldsBunch)
    {
        m_fieldsBunch = _fieldsBunch;
    }

    /// <summary>
    /// Document in which creation or updating fields will be performed.
    /// </summary>
    public IDocument Input
    {
        get { return this.m_inputDoc; }
    }

    /// <summary>
    /// Sets the input document, i.e. document in which creation or updating fields will be performed.
    /// </summary>
    /// <param name="_src">Document.</param>
    private void SetInput(IDocument _src)
    {
        m_inputDoc = _src;
    }

    /// <summary>
    /// Document with created or updated fields.
    /// </summary>
    public IDocument Output
    {
        get { return this.m_outputDoc; }
    }

    /// <summary>
    /// Sets document with created or updated fields.
    /// </summary>
    /// <param name="_src">Document.</param>
    protected void SetOutputDocument(IDocument _src)
    {
        this.m_outputDoc = _src;
    }
}
