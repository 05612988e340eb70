/*
 * Init registers SignatureDocumentRepository with StructureMap's ObjectFactory for
 * ISignatureDocumentRepository, so later container requests for that interface receive this
 * JSON-backed repository.
 */
using Galnoras.Data.Json.Signature.Entities;
using StructureMap;

namespace Galnoras.Data.Json.Signature
{
    public class JsonProvider: Data.Signature.IDatabaseProvider
    {
        public void Init() {
            ObjectFactory.Configure(
                cfg =>
                    {
                        cfg.For<global::Galnoras.Data.Signature.ISignatureDocumentRepository>().Use<SignatureDocumentRepository>(); });
        }
    }
}
