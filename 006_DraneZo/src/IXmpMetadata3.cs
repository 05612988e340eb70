/*
 * XML node handler holding XmpField entries, which it adds, lists, checks for and removes by name,
 * plus a field type and a document-builder payload.
 */
using System.Runtime.CompilerServices;

    internal interface IXmpMetadata3 : IXmlNodeHandler
    {
        IXmlDocumentBuilder GetPayload();
        DraneZo.XmpFieldType GetFieldType();
        DraneZo.XmpField GetField();
        bool HasField();
        void AddField(DraneZo.XmpField field);
        DraneZo.XmpField[] GetFields();
        void RemoveField(string name);
    }
