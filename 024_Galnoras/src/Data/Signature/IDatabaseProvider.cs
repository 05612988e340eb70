/*
 * Contract with one Init method that takes nothing and returns nothing, so its whole effect lies
 * in the implementing class.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;
using Galnoras.Utils.Config;
using Galnoras.Utils.Parameter;
using Galnoras.Web.Presentation;
using StructureMap;

namespace Galnoras.Data.Signature
{
    public interface IDatabaseProvider
    {
        void Init();
    }
}
