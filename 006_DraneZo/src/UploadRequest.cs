/// <summary>
/// Holds a file's name, path and bytes for upload, plus the response once one is set. The size in
/// megabytes is computed once from the content length at construction, so null content throws
/// there. IsUploaded requires a response that reports success and carries a non-blank Id.
/// </summary>
internal sealed class UploadRequest
{
	internal UploadRequest(string name, string path, byte[] content)
	{
		this.SetName(name);
		this.SetPath(path);
		this.content = content;
		this.sizeInMegabytes = CommonHelpers.BytesToMegabytes(this.GetContent().Length);
	}

	internal string GetName()
	{
		return this.name;
	}

	private void SetName(string s)
	{
		this.name = s;
	}

	internal string GetPath()
	{
		return this.path;
	}

	private void SetPath(string s)
	{
		this.path = s;
	}

	internal byte[] GetContent()
	{
		return this.content;
	}

	internal DraneZo.AI.FileResponse GetResponse()
	{
		return this.response;
	}

	internal void SetResponse(DraneZo.AI.FileResponse fileResponse)
	{
		this.response = fileResponse;
	}

	internal bool IsUploaded()
	{
		return this.GetResponse() != null && this.GetResponse().IsSuccessful && !string.IsNullOrWhiteSpace(this.GetResponse().Id);
	}

	private string name;

	private string path;

	private readonly byte[] content;

	private DraneZo.AI.FileResponse response;

	internal readonly double sizeInMegabytes;
}
