/*
 * Extends OrganizerBaseOptions with one Rotation setting, which starts as Rotation.None until a
 * caller replaces it.
 */
namespace DraneZo.LowCode
{
    public sealed class RotateOptions : OrganizerBaseOptions
    {
        Rotation rotation;

        public RotateOptions()
        {
            this.Rotation = Rotation.None;
        }

        public Rotation Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }
    }
}
