/*
 * Entry point that creates named items and exposes a serializer, a store and an output.
 */
namespace DraneZo
{
    internal interface IApiSurface
    {
        hii Create(Descriptor descriptor, ushort kind, string name);
        ITextSerializer GetSerializer();
        IDocumentStore GetStore();
        IReportOutput GetOutput();
    }
}
