/*
 * Field kinds numbered implicitly from Signature 1 to Stamp 8.
 */
namespace Galnoras.Data.Signature
{
    public enum SignatureFieldType
    {
        Signature = 1,
        SingleLine,
        MultiLine,
        Date,
        Dropdown,
        Checkbox,
        File,
        Stamp
    }
}
