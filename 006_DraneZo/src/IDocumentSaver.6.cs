/*
 * Saves a DraneZo.Document with aof options and names its file extension.
 */
using Microsoft.Win32.SafeHandles;

#pragma warning disable
internal interface IDocumentSaver
{
    string GetExtension();
    void Save(DraneZo.Document doc, aof options);
}
