internal interface IImageDescriber
{
	/// <summary>
	/// The cancellation token is nullable, and null means no token was supplied.
	/// </summary>
	System.Threading.Tasks.Task<System.Collections.Generic.List<DraneZo.AI.ImageDescriptionResult>> DescribeImagesAsync(DraneZo.AI.DocumentCollection documents, System.Nullable<System.Threading.CancellationToken> cancellationToken);
}
