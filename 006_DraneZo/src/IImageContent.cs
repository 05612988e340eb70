using DraneZo;

using DraneZo.Annotations;

using DraneZo.Operators;





using DraneZo.Text;





using System.Runtime.CompilerServices;


/// <summary>
/// Combines the content-owner and resource-holder roles with direct access to the image.
/// </summary>
internal interface IImageContent : IFieldData, IOperatorInfo, IContentOwner, IResourceHolder, iha {
    DraneZo.XImage GetImage();
}
