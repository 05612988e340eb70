/*
 * Contract for entities identified by a settable long Id.
 */
namespace Galnoras.Data
{
    public interface IEntity
    {
        long Id { get; set; }
    }
}
