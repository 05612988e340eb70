/*
 * Two nested session kinds share a SecureTransport built from a function wrapper and two keys, and
 * keep the random source as Handler. Both reject any endpoint that is not a TableArea with
 * ArgumentException. The provider side gets an operand pair through an EncryptionSession and wraps
 * its right operand in an Encryptor2. The resolver side only creates a KeyExchangeEncryptor from
 * the random source.
 */
using System;
using System.IO;

namespace Aspose.Cells
{
	internal abstract class ProtectedSessionBase
	{
		protected readonly SecureTransport Transport;

		protected readonly RandomSource3 Handler;

		protected bool IsInitialized;

		internal ProtectedSessionBase(FunctionWrapper function, byte[] firstKey, byte[] secondKey, RandomSource3 random)
		{
			Transport = new SecureTransport(function, firstKey, secondKey);
			Handler = random;
		}

		private static byte[] SerializeOperand(FlagOperand operand)
		{
			try
			{
				return FormulaSerializer.Serialize(operand).ToBytes();
			}
			catch (IOException)
			{
				return null;
			}
		}

		private static FlagOperand DeserializeOperand(byte[] data)
		{
			return StreamFactory.amrg(data);
		}

		public sealed class ProviderSession : ProtectedSessionBase
		{
			private OperandPair operands;

			private IDigestProvider digestProvider;

			public ProviderSession(Endpoint endpoint, FunctionWrapper function, byte[] firstKey, byte[] secondKey, RandomSource3 random)
				: base(function, firstKey, secondKey, random)
			{
				TableArea area = endpoint as TableArea;
				if (area == null)
				{
					throw new ArgumentException(StringTable.xjd(-301628604));
				}
				EncryptionSession session = new EncryptionSession();
				session.SetScope(new ScopedContext(random, area));
				operands = session.Scope();
				// The cast goes through object, so a right operand that is not a KeyBytesParameter
				// throws InvalidCastException here.
				digestProvider = new Encryptor2((KeyBytesParameter)(object)operands.GetRight());
			}
		}

		public sealed class ResolverSession : ProtectedSessionBase
		{
			private IBufferOpener opener;

			public ResolverSession(Endpoint endpoint, FunctionWrapper function, byte[] firstKey, byte[] secondKey, RandomSource3 random)
				: base(function, firstKey, secondKey, random)
			{
				if (!(endpoint is TableArea))
				{
					throw new ArgumentException(StringTable.xjd(-301628604));
				}
				opener = new KeyExchangeEncryptor(random);
			}
		}
	}
}
