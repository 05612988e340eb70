/// <summary>
/// Describes a tag of a structure.
/// </summary>
internal abstract class TagDefinition
{
    /// <summary>
    /// The identifier.
    /// </summary>
    private int id;

    /// <summary>
    /// The value type.
    /// </summary>
    private ElementDataType valueType;

    /// <summary>
    /// Whether the tag is required.
    /// </summary>
    private bool required;

    /// <summary>
    /// Whether the tag is hidden.
    /// </summary>
    private bool hidden;

    /// <summary>
    /// The label.
    /// </summary>
    private string label;

    /// <summary>
    /// The size limit.
    /// </summary>
    private long sizeLimit;

    /// <summary>
    /// Initializes a new instance of the <see cref="TagDefinition"/> class.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <param name="valueType">The value type.</param>
    /// <param name="required">Whether the tag is required.</param>
    /// <param name="hidden">Whether the tag is hidden.</param>
    /// <param name="label">The label.</param>
    /// <param name="sizeLimit">The size limit.</param>
    public TagDefinition(int id, ElementDataType valueType, bool required, bool hidden, string label, long sizeLimit)
    {
        // All fields are set only here through private setters, so a definition never changes
        // after construction; none of the values are checked, so any id, type, label or limit is
        // accepted.
        this.SetId(id);
        this.SetValueType(valueType);
        this.SetRequired(required);
        this.SetHidden(hidden);
        this.SetLabel(label);
        this.SetSizeLimit(sizeLimit);
    }

    /// <summary>
    /// Gets the identifier.
    /// </summary>
    /// <returns>The identifier.</returns>
    public int GetId()
    {
        return this.id;
    }

    /// <summary>
    /// Gets the value type.
    /// </summary>
    /// <returns>The value type.</returns>
    public ElementDataType GetValueType()
    {
        return this.valueType;
    }

    /// <summary>
    /// Gets a value indicating whether the tag is required.
    /// </summary>
    /// <returns>true if required.</returns>
    public bool IsRequired()
    {
        return this.required;
    }

    /// <summary>
    /// Gets a value indicating whether the tag is hidden.
    /// </summary>
    /// <returns>true if hidden.</returns>
    public bool IsHidden()
    {
        return this.hidden;
    }

    /// <summary>
    /// Gets the label.
    /// </summary>
    /// <returns>The label.</returns>
    public string GetLabel()
    {
        return this.label;
    }

    /// <summary>
    /// Gets the size limit.
    /// </summary>
    /// <returns>The size limit.</returns>
    public long GetSizeLimit()
    {
        return this.sizeLimit;
    }

    /// <summary>
    /// Private so that subclasses and callers cannot alter a definition once it has been built.
    /// </summary>
    private void SetId(int value)
    {
        this.id = value;
    }

    private void SetValueType(ElementDataType value)
    {
        this.valueType = value;
    }

    private void SetRequired(bool value)
    {
        this.required = value;
    }

    private void SetHidden(bool value)
    {
        this.hidden = value;
    }

    private void SetLabel(string value)
    {
        this.label = value;
    }

    private void SetSizeLimit(long value)
    {
        this.sizeLimit = value;
    }
}
