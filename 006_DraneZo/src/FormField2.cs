using System;
using System.Collections.Generic;


/// <summary>
/// Holds one form field and its children. Fields starts out null rather than empty, and Flags stays
/// null until a value is assigned.
/// </summary>
sealed class FormField2
{

    #region Public Properties

    /// <summary>
    /// Gets or sets the field name.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets index for field page position.
    /// </summary>
    public int PageIndex { get; set; }

    /// <summary>
    /// Gets or sets AnnotationFlags for field.
    /// </summary>
    public DraneZo.Annotations.AnnotationFlags? Flags { get; set; }

    /// <summary>
    /// Gets or sets the string value of the field.
    /// </summary>
    public string Value { get; set; }

    /// <summary>
    /// Nested (child) fields
    /// </summary>
    public List<FormField2> Fields { get; set; }

    #endregion
}
