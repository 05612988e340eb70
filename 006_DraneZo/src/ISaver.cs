/*
 * Saves an annotation host to a byte writer with options, synchronously or as a cancellable task.
 */
using System.Threading;
using System.Threading.Tasks;
using DraneZo;

internal interface ISaver
{
	void Save(IByteWriter writer, IAnnotationHost host, SaveOptions options);

	Task SaveAsync(IByteWriter writer, IAnnotationHost host, SaveOptions options, CancellationToken cancellationToken);
}
