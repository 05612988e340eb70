/*
 * Abstract report element that keeps a public label string; subclasses build it from three flags
 * and reset it.
 */
#pragma warning disable
using System;
internal abstract class LabelBase : ReportElement {
    public System.String label;
    public abstract System.String BuildLabel ( System.Boolean option1, System.Boolean option2, System.Boolean option3 );
    public abstract void Reset ();
    public virtual System.String GetLabel () {
        return label;
    }
}
#pragma warning restore
