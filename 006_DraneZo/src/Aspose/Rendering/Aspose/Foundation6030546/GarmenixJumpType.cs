/*
 * Lists jump targets, NoJump at 0 through PageNum at 7, NoJump being the default.
 */
namespace Aspose.Rendering.Aspose.Foundation6030546
{
    internal enum GarmenixJumpType
    {
		NoJump,
		NextPage,
		PreviousPage,
		FirstPage,
		LastPage,
		LastSlideViewed,
		EndShow,
		PageNum,
    }
}
