/*
 * Entity for one named tag on a signature template, linked through TemplateId and a navigation
 * property.
 */
namespace Galnoras.Data
{
    public class SignatureTemplateTag
    {
        public SignatureTemplateTag()
        {
        }
    
        public decimal TemplateId { get; set; }
        public string Name { get; set; }
    
        public virtual SignatureTemplate SignatureTemplate { get; set; }
    }
}
