/*
 * COM-visible pair of getters for a title and a summary.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentVersion(AttributeTarget.Level1)]
interface IDisplayLabels {
    string GetTitle();

    string GetSummary();
}
