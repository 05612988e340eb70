/*
 * Plain holder of a Title string and a string-to-string Headers dictionary, both null until
 * assigned.
 */
using System.Collections.Generic;

#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal sealed class ResourceHeader {
    public string Title;
    public Dictionary<string, string> Headers;
}
