/*
 * Service commands; the only member, Synchronize, has value 129.
 */
namespace Galnoras.Common
{
    public enum ServiceCommand
    {
        Synchronize = 129
    }
}
