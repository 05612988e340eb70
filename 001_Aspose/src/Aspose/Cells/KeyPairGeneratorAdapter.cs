/*
 * SetScope stores the scope as a FormulaRecord3 (the cast throws for other types) and must run
 * before Scope. Scope then builds parameters from the record's P, Q and counter, draws a secret
 * with the record's random source, and returns both derived keys in an OperandPair.
 */
namespace Aspose.Cells
{
    internal sealed class KeyPairGeneratorAdapter : IScopeHolder
    {
        private FormulaRecord3 record;

        public KeyPairGeneratorAdapter()
        {
        }

        public void SetScope(RecordBase3 scope)
        {
            record = (FormulaRecord3) (object) scope;
        }

        public OperandPair Scope()
        {
            var domain = record.GetFormula();
            var parameters = new DsaParameters(domain.GetP(), domain.GetQ(), null, 0,
                domain.GetCounter());
            var secret =
                BigIntegerHelper.GenerateRandomPrime(parameters, record.GetRandom());
            return new OperandPair(new BigIntegerKey(BigIntegerHelper.ComputeModularInverse(parameters, secret), domain),
                new ElGamalKeyResult(secret, domain));
        }
    }
}
