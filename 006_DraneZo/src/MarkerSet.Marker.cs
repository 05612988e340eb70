internal sealed partial class MarkerSet : kqm, kpn, oru, INamed, gsi, jhe
{
	public sealed partial class Marker : mam
	{
		/// <summary>
		/// Shared Open and Close markers, each built once from its own table string.
		/// </summary>
		public static Marker Open = new Marker(StringTable3.fnyf(-1480454439));

		public static Marker Close = new Marker(StringTable3.fnyf(-1480454457));
	}
}
