/*
 * Groups font, image, color and shading resources, a change tracker and XObjects, and registers
 * resource entries.
 */
namespace DraneZo
{
	internal interface IResourceContainer
	{
		FontResources GetFonts();

		ImageResources GetImages();

		ColorResources GetColors();

		ChangeTracker2 GetChangeTracker();

		ShadingResources GetShadings();

		ILogger2 GetXObjects();

		void Register(ResourceEntry p0);
    }
}
