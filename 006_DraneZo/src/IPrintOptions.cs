/*
 * Print settings with flags for enabled, duplex, color, landscape and collated output. It also
 * provides a filter factory, margins, an option lookup over a dictionary, and Flush.
 */
using System.Collections.Generic;

interface IPrintOptions
{
    PrintFilter CreateFilter(bool color, bool duplex, bool collate, bool reverse);
    void Flush();
    bool IsEnabled();
    bool IsDuplex();
    bool IsColor();
    void SetMargins(PageMargins margins);
    bool TryGetOption(System.Collections.Generic.Dictionary<string, FilterInput> options);
    bool IsLandscape();
    bool IsCollated();
}
