/// <summary>
/// Returns its parts as an array of FontFile2.
/// </summary>
internal interface IPartsProvider

{

	public abstract FontFile2[] GetParts();
}
