/*
 * Stores a required name and a ScalarStyle resource alongside the two LayerGrid values passed to
 * the base pair, plus an enabled flag that stays false until SetEnabled is called.
 */
using System;

internal sealed class NamedResource4 : ReferencePair
{
    private bool _enabled;

    private string _name;

    private ScalarStyle _resource;

    public NamedResource4(string rName, ScalarStyle aResource, LayerGrid first, LayerGrid second)
        : base(first, second)
    {
        // A null name throws before the resource is stored, so an instance never holds a null
        // name.
        if (rName != null)
        {
            this.SetName(rName);
        }
        else
        {
            throw new System.ArgumentNullException("null resource name");
        }
        this.SetResource(aResource);
    }

    internal bool IsEnabled() => this._enabled;

    internal void SetEnabled(bool value)
    {
        this._enabled = value;
    }

    internal string Name() => this._name;

    private void SetName(string value)
    {
        this._name = value;
    }

    internal ScalarStyle Resource() => this._resource;

    private void SetResource(ScalarStyle value)
    {
        this._resource = value;
    }
}
