/*
 * A mode operation that always reports itself as checked and in the Combined context. On
 * ApplyModes it adds normal or reversed mode flags according to the series orientation.
 */
using System;

internal sealed class CombinedModeOperation : ModeOperationBase, IModeOperation, IBindable, IDocumentObject, IDisposable
{
    public CombinedModeOperation(string text, ChartSeries mode, ChartItemList.LayoutMode layout) : base(mode)
    {
        SetText(text);
        SetLayout(layout);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override bool IsChecked()
    {
        return true;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override ElementKind10 GetContext()
    {
        return ElementKind10.Combined;
    }

    /// <summary>
    /// A horizontal orientation swaps the mapping: first adds Reversed and second adds Normal,
    /// while otherwise first adds Normal and second adds Reversed. If either flag is set, the mode
    /// is replaced with GetMode().Copy() before any flag is added.
    /// </summary>
    public override void ApplyModes(bool first, bool second)
    {
        if (first || second)
        {
            SetMode(GetMode().Copy());
        }
        bool flag = GetMode().GetOrientation() == SeriesOrientation.Horizontal;
        if (first)
        {
            AddMode(flag ? ModeFlag.Reversed : ModeFlag.Normal);
        }
        if (second)
        {
            AddMode(flag ? ModeFlag.Normal : ModeFlag.Reversed);
        }
    }
}
