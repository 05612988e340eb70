/*
 * Filter stage that wraps an input stream in a TransformingStream built from the stored provider;
 * Apply writes one fixed name and value pair to the table writer.
 */
using System.IO;

internal sealed class StreamFilter : StreamFilter5
{
		private readonly ResourceProvider3 provider;

		public StreamFilter(ResourceProvider3 provider)
		{
				this.provider = provider;
		}

		internal override Stream Filter(Stream stream)
		{
				return new TransformingStream(this.provider, stream);
		}

		internal override void Apply(StreamTableWriter writer)
		{
				writer.WriteNameValue(StringDecoder2.GetString(1580291004), StringDecoder2.GetString(1580290762));
		}
}
