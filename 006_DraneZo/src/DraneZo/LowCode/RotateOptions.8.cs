/*
 * Options for a rotate operation, holding a rotation that starts as none.
 */
namespace DraneZo.LowCode
{
    public sealed class RotateOptions : OrganizerBaseOptions
    {
        public RotateOptions()
        {
            Rotation = Rotation.None;
        }

        public Rotation Rotation { get; set; }
    }
}
