using System; internal interface IDocumentPart : paa { buv GetContent(); dpl GetRoot(); string GetPath(); void SetPath(string path); }
