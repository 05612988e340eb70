/*
 * Abstract SystemException whose subclasses supply an object detail through GetDetail.
 */
using System;

namespace DraneZo.Internal.Html.Dom
{
	internal abstract class ProcessingException : System.SystemException
	{
		public abstract object GetDetail();
	}
}
