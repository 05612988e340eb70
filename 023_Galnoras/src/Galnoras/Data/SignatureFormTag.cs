/*
 * Attaches a named tag to a form through FormId.
 */
namespace Galnoras.Data
{
    public class SignatureFormTag
    {
        public decimal FormId { get; set; }
        public string Name { get; set; }
    
        public virtual SignatureForm SignatureForm { get; set; }
    }
}
