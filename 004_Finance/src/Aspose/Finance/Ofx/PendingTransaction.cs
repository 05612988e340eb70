/*
 * Models one pending transaction. It holds a type enum, and a date, expiry, amount, reference,
 * names and memo kept as raw strings. It also holds any number of image data entries and up to two
 * Currency aggregates. The XML constructor sends each child, by its StringTable2.fmp key, into a
 * field, a list or a nested object. WriteXml walks the same keys in a fixed order to write them
 * back. Dates and amounts are never parsed, so their text passes through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx
{
	///<summary>
	///<para>The &lt;PENDINGTRN&gt; Aggregate contains details about a pending transaction</para>
	///</summary>
	public class PendingTransaction
	{
		/// <summary>
		/// This is a value type with no null state, so unlike the string fields it is always
		/// written. When it was never set, its zero value is written.
		/// </summary>
		private TransactionEnum transactionType;
		private String transactionDate;
		private String expireDate;
		private String transactionAmount;
		private String referenceNumber;
		private String name;
		private String extendedName;
		private String memo;
		/// <summary>
		/// Stays null until ImageDatas is first read. WriteXml reads this field directly, so
		/// writing does not create an empty list.
		/// </summary>
		private List<ImageData> imageDatas;
		private Currency currency;
		private Currency originCurrency;

		///<summary>
		///<para>Constructor providing default implementation</para>
		///</summary>
		public PendingTransaction()
		{
		}

		internal PendingTransaction(XmlNode node)
		{
		    foreach (XmlNode child in node.ChildNodes)
		    {
		        if (child.LocalName.Equals(StringTable2.fmp(1901561420)))
		        {
		            // This Enum.Parse overload is case-sensitive and throws ArgumentException on
		            // empty or unknown text, which stops the whole constructor. A numeric string
		            // such as "3" is accepted and cast to the enum type.
		            transactionType = (TransactionEnum)Enum.Parse(typeof(TransactionEnum), child.InnerText);
		        }
		        else if (child.LocalName.Equals(StringTable2.fmp(1901561466)))
		        {
		            transactionDate = child.InnerText;
		        }
		        else if (child.LocalName.Equals(StringTable2.fmp(1901591415)))
		        {
		            expireDate = child.InnerText;
		        }
		        else if (child.LocalName.Equals(StringTable2.fmp(1901579006)))
		        {
		            transactionAmount = child.InnerText;
		        }
		        else if (child.LocalName.Equals(StringTable2.fmp(1901585530)))
		        {
		            referenceNumber = child.InnerText;
		        }
		        else if (child.LocalName.Equals(StringTable2.fmp(1901579458)))
		        {
		            name = child.InnerText;
		        }
		        else if (child.LocalName.Equals(StringTable2.fmp(1901564412)))
		        {
		            extendedName = child.InnerText;
		        }
		        else if (child.LocalName.Equals(StringTable2.fmp(1901589158)))
		        {
		            memo = child.InnerText;
		        }
		        else if (child.LocalName.Equals(StringTable2.fmp(1901578680)))
		        {
		            // Adding goes through the property, so the list is created at the first image
		            // entry. Each matching child adds one entry, in document order.
		            ImageDatas.Add(new ImageData(child));
		        }
		        else if (child.LocalName.Equals(StringTable2.fmp(1901579243)))
		        {
		            // A repeated currency child replaces the earlier object instead of adding a
		            // second one.
		            currency = new Currency(child);
		        }
		        else if (child.LocalName.Equals(StringTable2.fmp(1901578664)))
		        {
		            originCurrency = new Currency(child);
		        }
		    }
		}

		public TransactionEnum TransactionType
		{
			get { return transactionType; }
			set {
				transactionType = value;
			}
		}

		public String TransactionDate
		{
			get { return transactionDate; }
			set {
				transactionDate = value;
			}
		}

		public String ExpireDate
		{
			get { return expireDate; }
			set {
				expireDate = value;
			}
		}

		public String TransactionAmount
		{
			get { return transactionAmount; }
			set {
				transactionAmount = value;
			}
		}

		public String ReferenceNumber
		{
			get { return referenceNumber; }
			set {
				referenceNumber = value;
			}
		}

		public String Name
		{
			get { return name; }
			set {
				name = value;
			}
		}

		public String ExtendedName
		{
			get { return extendedName; }
			set {
				extendedName = value;
			}
		}

		public String Memo
		{
			get { return memo; }
			set {
				memo = value;
			}
		}

		public List<ImageData> ImageDatas
		{
			get {
				if (imageDatas == null) {
					imageDatas = new List<ImageData>();
				}
				return imageDatas; 
			}
			set {
				imageDatas = value;
			}
		}

		public Currency Currency
		{
			get { return currency; }
			set {
				currency = value;
			}
		}

		public Currency OriginCurrency
		{
			get { return originCurrency; }
			set {
				originCurrency = value;
			}
		}

		internal void WriteXml(XmlTextWriter writer, String elementName) {
			writer.WriteStartElement(elementName);
			// Written before every optional field, so the type element always comes first inside
			// the wrapper.
			writer.WriteElementString(StringTable2.fmp(1901561420), Enum.GetName(typeof(TransactionEnum), transactionType));
			if (transactionDate != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901561466), transactionDate);
			}
			if (expireDate != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901591415), expireDate);
			}
			if (transactionAmount != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579006), transactionAmount);
			}
			if (referenceNumber != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901585530), referenceNumber);
			}
			if (name != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579458), name);
			}
			if (extendedName != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901564412), extendedName);
			}
			if (memo != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901589158), memo);
			}
			// Each image entry is written as its own repeated element, in list order, under the
			// key it was read from.
			if (imageDatas != null && imageDatas.Count > 0)
			{
				foreach (ImageData imageData in imageDatas)
				{
					imageData.WriteElement(writer, StringTable2.fmp(1901578680));
				}
			}
			if (currency != null)
			{
				currency.WriteCurrencyXml(writer, StringTable2.fmp(1901579243));
			}
			if (originCurrency != null)
			{
				originCurrency.WriteCurrencyXml(writer, StringTable2.fmp(1901578664));
			}
			writer.WriteEndElement();
		}
		
	}
}
