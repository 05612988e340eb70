/*
 * Contract that builds from a chunk list with a plugin, registers element filters, and starts or
 * stops.
 */
using System.Collections.Generic;

internal interface IBuildPipeline
{
	void Build(List<IChunk> chunks, IPlugin2 plugin);

	void Register(IElementFilter filter);

	void Start();

	void Stop();
}
