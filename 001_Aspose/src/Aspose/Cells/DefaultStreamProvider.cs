/*
 * Provides resource streams by opening the options' default path under the default loading type,
 * and closes them through the options object itself.
 */
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells
{
	internal class DefaultStreamProvider : IStreamProvider
	{
		internal DefaultStreamProvider()
		{
		}

		public void InitStream(StreamProviderOptions options)
		{
			options.ResourceLoadingType = ResourceLoadingType.Default;
			options.stream = PalStreamUtil.OpenStream(options.defaultPath);
		}

		public void CloseStream(StreamProviderOptions options)
		{
			options.CloseStream();
		}
	}
}
