/*
 * Loads a RenderSession over IStyleRule and ServiceHost3 for a given ServiceHost3, with three
 * overloads taking the content as a ContentSource2, a string or a Stream.
 */
using System.IO;

#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface IStreamLoader {
    RenderSession<SequenceSession.IStyleRule, ServiceHost3> Load(ServiceHost3 p0, ContentSource2 p1);
    RenderSession<SequenceSession.IStyleRule, ServiceHost3> Load(ServiceHost3 p0, string p1);
    RenderSession<SequenceSession.IStyleRule, ServiceHost3> Load(ServiceHost3 p0, Stream p1);
}
