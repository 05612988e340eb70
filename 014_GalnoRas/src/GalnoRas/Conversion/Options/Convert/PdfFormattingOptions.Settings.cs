/*
 * Partial serializable value object holding nullable PDF window and display settings: six boolean
 * toggles plus four string-valued settings. Every property has a public setter. Equality compares
 * all ten properties in declaration order, so two instances with the same values are equal.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Convert;

using System;

[Serializable]
public sealed partial class PdfFormattingOptions : ValueObject
{
    public bool? CenterWindow { get; set; }

    /// <summary>
    /// Direction, NonFullScreenPageMode, PageLayout and PageMode are plain strings, so this class
    /// accepts any text for them without checking it.
    /// </summary>
    public string? Direction { get; set; }

    public bool? DisplayDocTitle { get; set; }

    public bool? FitWindow { get; set; }

    public bool? HideMenuBar { get; set; }

    public bool? HideToolBar { get; set; }

    public bool? HideWindowUI { get; set; }

    public string? NonFullScreenPageMode { get; set; }

    public string? PageLayout { get; set; }

    public string? PageMode { get; set; }

    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return this.CenterWindow;

        yield return this.Direction;

        yield return this.DisplayDocTitle;

        yield return this.FitWindow;

        yield return this.HideMenuBar;

        yield return this.HideToolBar;

        yield return this.HideWindowUI;

        yield return this.NonFullScreenPageMode;

        yield return this.PageLayout;

        yield return this.PageMode;
    }
}
