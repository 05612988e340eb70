/*
 * Exception carrying three detail strings that start empty and are set after construction; they
 * are not part of Message.
 */
using System;

namespace ErrorDetails
{
	internal class ErrorDetailsException : Exception
	{
		private string firstDetail = "";

		private string secondDetail = "";

		private string thirdDetail = "";

		public string GetFirstDetail()
		{
			return firstDetail;
		}

		public string GetThirdDetail()
		{
			return thirdDetail;
		}

		public void SetFirstDetail(string value)
		{
			firstDetail = value;
		}

		public void SetSecondDetail(string value)
		{
			secondDetail = value;
		}

		public void SetThirdDetail(string value)
		{
			thirdDetail = value;
		}
	}
}
