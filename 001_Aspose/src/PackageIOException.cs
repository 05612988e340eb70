using static adg;
using System;
using System.IO;
using System.Web;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using Aspose.Cells.Drawing;
using Aspose.Cells.Charts;
using System.Security;
/// <summary>
/// IO异常.
/// </summary>
[Serializable]
internal sealed class PackageIOException : IOException
{
	/// <summary>
	/// 创建IO异常.
	/// </summary>
	public PackageIOException()
	{
	}
	/// <summary>
	/// 创建IO异常.
	/// </summary>
	/// <param name="message">错误信息.</param>
	public PackageIOException(string message) : base(message)
	{
	}
	/// <summary>
	/// 创建IO异常.
	/// </summary>
	/// <param name="message">信息.</param>
	/// <param name="innerException">内部异常.</param>
	public PackageIOException(string message, Exception innerException) : base(message, innerException)
	{
	}
	/// <summary>
	/// 反序列化IO异常.
	/// </summary>
	/// <param name="info">信息.</param>
	/// <param name="context">内容.</param>
	protected PackageIOException(SerializationInfo info, StreamingContext context) : base(info, context)
	{
	}
}
