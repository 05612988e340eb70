using System;

/// <summary>
/// An element rule derived from <see cref="BoxModel" />.
/// </summary>
internal sealed class ListElementRule : BoxModel
{
    /// <summary>Initializes this rule from the specified context.</summary>
    /// <param name="context">The context.</param>
    public override void Initialize(ParseContext context)
    {
        // Base initialization must run first so the context state is ready before ecgm is read.
        base.Initialize(context);

        ecgm = context.albs();
        this.ecgm.cebj = 1;
    }

    /// <summary>Processes the specified attribute.</summary>
    /// <param name="element">The element.</param>
    /// <param name="name">Name of the attribute.</param>
    /// <param name="value">The attribute value.</param>
    internal override void ProcessAttribute(IViewportInfo element, string name, string value)
    {
        // Only one attribute name is handled; it is passed to ajwv only when fqam does not handle
        // it.
        if (StringDecoder2.GetString(1580666737).Equals(name) && !this.fqam(name, value))
            this.ajwv(element, name, value);
    }

    /// <summary>Validates this instance.</summary>
    internal override void Validate()
    {
        // Validation reports an error when fpzt was never set.
        if (fpzt == null)
            this.ajww(StringDecoder2.GetString(1579540767));
    }

    /// <summary>Gets the name of the element.</summary>
    /// <returns>The name of the element.</returns>
    public override string __n3fabb84777053298af0acb1f() => StringDecoder2.GetString(1580695505);

    /// <summary>Gets the kind of this rule.</summary>
    /// <returns>The kind of this rule.</returns>
    public override int GetKind() => 15;
}
