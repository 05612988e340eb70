using DraneZo.Signatures;

namespace DraneZo.Security
{
	/// <summary>
	/// Defines operation options.
	/// </summary>
	public sealed class ValidationOptions
	{
		private ValidationMode validationMode;

		private ValidationMethod validationMethod;

		private int requestTimeout;

		private bool checkCertificateChain;

		/// <summary>
		/// Determines whether to or not to validate the signature.
		/// </summary>
		/// <remarks>
		/// Default value: <see cref="F:DraneZo.Security.ValidationMode.None" />
		/// </remarks>
		public ValidationMode ValidationMode
		{
			get
			{
				ValidationOptions obj = this;
				return obj.validationMode;
			}
			
			set
			{
				validationMode = value;
			}
		}

		/// <summary>
		/// Determines how to validate digital signature.
		/// </summary>
		/// <remarks>
		/// Default value: <see cref="F:DraneZo.Security.ValidationMethod.Auto" />
		/// </remarks>
		public ValidationMethod ValidationMethod
		{
			get
			{
				ValidationOptions obj = this;
				return obj.validationMethod;
			}
			
			set
			{
				validationMethod = value;
			}
		}

		/// <summary>
		/// Determines OCSP/CRL request timeout in milliseconds.
		/// </summary>
		/// <remarks>
		/// Default value: 10000.
		/// </remarks>
		public int RequestTimeout
		{
			get
			{
				ValidationOptions obj = this;
				return obj.requestTimeout;
			}
			
			set
			{
				requestTimeout = value;
			}
		}

		/// <summary>
		/// Determines whether the certificate chain will be checked.
		/// </summary>
		/// <remarks>
		/// Certificate chain verification might be time consuming, because each certificate from the chain is checked separately.
		/// Default value: false.
		/// </remarks>
		public bool CheckCertificateChain
		{
			get
			{
				ValidationOptions obj = this;
				return obj.checkCertificateChain;
			}
			
			set
			{
				checkCertificateChain = value;
			}
		}

		/// <summary>
		/// Default <see cref="T:DraneZo.Security.ValidationOptions" /> constructor.
		/// </summary>
		public ValidationOptions()
		{
			// These defaults match the documented remarks: no validation, automatic method, a
			// 10000 ms (10 second) timeout and no chain check. RequestTimeout is stored as given,
			// with no range check.
			ValidationMode = ValidationMode.None;
			ValidationMethod = ValidationMethod.Auto;
			RequestTimeout = 10000;
			CheckCertificateChain = false;
		}
	}
}
