/*
 * Service over contact integrations. It fetches one integration per user and ContactProvider, adds
 * or updates one and returns the resulting entity, and deletes one.
 */
using Galnoras.Data;
using Galnoras.Data.Signature;
using Galnoras.Utils;
using Galnoras.Utils.Parameter;
using Galnoras.Utils.Config;
using StructureMap;
using Galnoras.Common;

namespace Galnoras.Signature
{
    public interface ISignatureContactIntegrationService
    {
        SignatureContactIntegration GetForUser(long userId, ContactProvider type);
        SignatureContactIntegration AddIntegration(SignatureContactIntegration integration);
        SignatureContactIntegration UpdateIntegration(SignatureContactIntegration integration);
        void DeleteIntegration(SignatureContactIntegration integration);
    }
}
