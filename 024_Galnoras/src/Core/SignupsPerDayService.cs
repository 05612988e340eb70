namespace Galnoras.Core
{
    using Galnoras.Data;

    /// <summary>
    /// The signups per day service.
    /// </summary>
    public class SignupsPerDayService : ServiceBase<ISignupsPerDayRepository>, ISignupsPerDayService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SignupsPerDayService"/> class.
        /// </summary>
        /// <param name="repository">
        /// The repository.
        /// </param>
        public SignupsPerDayService(ISignupsPerDayRepository repository)
            : base(repository)
        {
        }

        /// <summary>
        /// The get num of signups per day.
        /// </summary>
        /// <returns>
        /// The returns the array of <see cref="SignupsPerDay"/>.
        /// </returns>
        public SignupsPerDay[] GetSignupsPerDay()
        {
            // Plain pass-through with no checks. Store failures arrive as GalnorasCoreException
            // from the repository.
            return _repository.GetSignupsPerDay();
        }
    }
}
