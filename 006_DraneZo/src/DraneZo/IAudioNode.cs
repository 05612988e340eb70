/*
 * Contract for a node that exposes gain, connection, start, and input and output accessors.
 */
namespace DraneZo
{
	internal interface IAudioNode
	{
		void SetGain(double p0);

		void Connect(IGeometryValues p0);

		Element4 GetOutput();

		void Start();

		ContentHost GetInput();
	}
}
