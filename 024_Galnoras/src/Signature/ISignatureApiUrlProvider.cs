/*
 * Returns a URL string built from a user id, a private key and an integer template type, such as a
 * SignatureEmailTemplateType value cast to int.
 */
using Galnoras.Data.Signature;
using StructureMap;
using Galnoras.Utils.Parameter;
using Galnoras.Omr.Domain;
using Galnoras.Common;
using System.Web;
using Galnoras.Utils.Config;
using Galnoras.Data.Domain.Document;
using Galnoras.Threading;

namespace Galnoras.Signature
{
    public interface ISignatureApiUrlProvider
    {
        string GetUserEmailApiUrl(string userId, string privateKey, int templateType);
    }
}
