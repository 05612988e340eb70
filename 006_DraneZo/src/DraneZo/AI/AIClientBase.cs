using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace DraneZo.AI;

/// <summary>
/// Base class for AI client implementations.
/// </summary>
public abstract class AIClientBase : IDisposable
{
    private readonly bool ownsHttpClient;
    private int httpRequestMaxRetries;
    private int pollingIntervalSeconds;
    private int pollingTimeoutSeconds;
    private int backoffDelaySeconds;

    /// <summary>
    /// Gets the underlying HTTP client.
    /// </summary>
    protected HttpClient HttpClient;

    /// <summary>
    /// Gets a value indicating whether this instance has been disposed.
    /// </summary>
    protected bool Disposed;

    /// <summary>
    /// Initializes a new instance of the <see cref="AIClientBase"/> class.
    /// </summary>
    /// <param name="httpClient">
    /// An optional <see cref="HttpClient"/> instance.
    /// When <c>null</c> a default client is created.
    /// </param>
    protected AIClientBase(HttpClient httpClient = null)
    {
        // Create a default HTTP client when none is supplied.
        if (httpClient == null)
        {
            // Recorded only for a client created here, so Dispose releases only what this instance
            // made.
            ownsHttpClient = true;
            HttpClient = new HttpClient();
        }
        else
        {
            HttpClient = httpClient;
        }

        // Set sensible defaults for client options.
        httpRequestMaxRetries = 3;
        pollingIntervalSeconds = 5;
        pollingTimeoutSeconds = 120;
        backoffDelaySeconds = 3;
    }

    /// <summary>
    /// Gets or sets the polling interval in seconds.
    /// </summary>
    public int PollingIntervalSeconds
    {
        get => pollingIntervalSeconds;
        // Values below 1 are raised to 1, so a zero or negative setting can never cause a busy
        // loop or a zero-second pause. The same clamp applies to the other options.
        set => pollingIntervalSeconds = value < 1 ? 1 : value;
    }

    /// <summary>
    /// Gets or sets the polling timeout in seconds.
    /// </summary>
    public int PollingTimeoutSeconds
    {
        get => pollingTimeoutSeconds;
        set => pollingTimeoutSeconds = value < 1 ? 1 : value;
    }

    /// <summary>
    /// Gets or sets the maximum number of retries for HTTP requests.
    /// </summary>
    public int HttpRequestMaxRetries
    {
        get => httpRequestMaxRetries;
        set => httpRequestMaxRetries = value < 1 ? 1 : value;
    }

    /// <summary>
    /// Gets or sets the backoff delay in seconds for HTTP requests.
    /// </summary>
    public int BackoffDelaySeconds
    {
        get => backoffDelaySeconds;
        set => backoffDelaySeconds = value < 1 ? 1 : value;
    }

    /// <summary>
    /// Releases managed resources used by this instance when it owns the underlying HTTP client.
    /// </summary>
    public void Dispose()
    {
        // External HttpClient instances must remain owned by the caller.
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Releases the managed and unmanaged resources used by this instance.
    /// </summary>
    /// <param name="disposing">
    /// <c>true</c> to release both managed and unmanaged resources;
    /// <c>false</c> to release only unmanaged resources.
    /// </param>
    protected virtual void Dispose(bool disposing)
    {
        // Repeated calls do nothing, so disposing twice is harmless.
        if (Disposed)
            return;

        // When disposing is false, or the client came from the caller, the HTTP client is left
        // untouched and only the flag is set.
        if (disposing && ownsHttpClient)
        {
            // Do not dispose HttpClient instances supplied by the caller.
            if (HttpClient != null)
            {
                HttpClient.Dispose();
                // Cleared so that later use through this field fails instead of reaching a
                // disposed client.
                HttpClient = null;
            }
        }

        Disposed = true;
    }

    /// <summary>
    /// Handles HTTP requests with retry logic, exception handling.
    /// </summary>
    /// <typeparam name="TResponse">The expected response type.</typeparam>
    /// <param name="requestDelegate">The function that performs the actual HTTP request.</param>
    /// <param name="exceptionMessageDelegate">The function that builds an exception message.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The deserialized response.</returns>
    protected async Task<TResponse> HandleRequestAsync<TResponse>(Func<Task<TResponse>> requestDelegate, Func<string, string> exceptionMessageDelegate, CancellationToken? cancellationToken) where TResponse : BaseResponse
    {
        // Attempts are numbered from 1 and the count is never below 1, so at least one call is
        // always made; with the default of 3 there are three calls and two pauses between them.
        for (int retry = 1; retry <= httpRequestMaxRetries; ++retry)
        {
            try
            {
                return await requestDelegate().ConfigureAwait(false);
            }
            catch (TaskCanceledException)
            {
                // Cancellation and HttpClient timeouts both surface as TaskCanceledException;
                // rethrowing it unchanged keeps them from being retried or wrapped, even on the
                // first attempt.
                throw;
            }
            catch (Exception exception)
            {
                // Do not throw if there are other retries to try
                if (retry >= httpRequestMaxRetries)
                    throw new AIClientException(exceptionMessageDelegate(null), exception);
            }

            // The pause grows linearly with the attempt number: with the default of 3 seconds the
            // waits are 3 s after the first failure and 6 s after the second. A canceled token
            // ends the wait with an exception instead of retrying.
            await Task.Delay(TimeSpan.FromSeconds(backoffDelaySeconds * retry), cancellationToken.NoneIfNull()).ConfigureAwait(false);
        }

        // should be unreachable, as last retry exception is thrown even if BaseResponse isn't returned
        return null;
    }

    /// <summary>
    /// Repeatedly invokes a request delegate until a completion condition is met or a timeout occurs.
    /// </summary>
    /// <typeparam name="TResult">The type of result returned by the request delegate.</typeparam>
    /// <param name="requestDelegate">A delegate that performs the request and returns the operation result.</param>
    /// <param name="isComplete">A function that evaluates whether the returned value represents a completed state and polling can stop.</param>
    /// <param name="cancellationToken">A cancellation token to observe while waiting for completion.</param>
    /// <returns>The result of the request once the completion condition is satisfied.</returns>
    /// <exception cref="AIClientException">
    /// Thrown when the polling operation exceeds <see cref="PollingTimeoutSeconds"/>.
    /// </exception>
    /// <remarks>
    /// The method waits <see cref="PollingIntervalSeconds"/> between polling attempts.
    /// </remarks>
    protected async Task<TResult> PollForCompletionAsync<TResult>(Func<Task<TResult>> requestDelegate, Func<TResult, bool> isComplete, CancellationToken? cancellationToken)
    {
        // UtcNow is used so the elapsed time is not affected by local clock changes such as
        // daylight saving shifts.
        DateTime start = DateTime.UtcNow;
        TimeSpan timeout = TimeSpan.FromSeconds(PollingTimeoutSeconds);

        while (true)
        {
            // Exceptions from the request are not caught here; they end polling at once and reach
            // the caller.
            TResult result = await requestDelegate().ConfigureAwait(false);

            if (isComplete(result))
                return result;

            // The timeout is checked only after a request that did not complete, so a finished
            // result is returned even when it arrives late; the real wait can exceed the timeout
            // by up to one interval plus one request.
            if (DateTime.UtcNow - start > timeout)
                throw new AIClientException(TextFormatter5.FormatDuration(TimeSpan.FromSeconds(PollingTimeoutSeconds)));

            await Task.Delay(TimeSpan.FromSeconds(PollingIntervalSeconds), cancellationToken.NoneIfNull()).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Repeatedly executes a request delegate until the operation reports completion or the polling timeout elapses.
    /// </summary>
    /// <param name="requestDelegate">A delegate that performs the request and returns the current operation status.</param>
    /// <param name="cancellationToken">A cancellation token to observe while waiting for completion.</param>
    /// <returns>The completed <see cref="IStatus"/> result.</returns>
    /// <exception cref="AIClientException">
    /// Thrown when the polling operation exceeds <see cref="PollingTimeoutSeconds"/> or when the request is canceled.
    /// </exception>
    protected async Task<IStatus> PollForCompletionAsync(Func<Task<IStatus>> requestDelegate, CancellationToken? cancellationToken)
    {
        DateTime start = DateTime.UtcNow;
        TimeSpan timeout = TimeSpan.FromSeconds(PollingTimeoutSeconds);

        while (true)
        {
            IStatus result;
            try
            {
                result = await requestDelegate().ConfigureAwait(false);
            }
            catch (TaskCanceledException exception)
            {
                // Unlike the generic overload, a canceled request here is wrapped in
                // AIClientException, so callers see a single exception type for failed polls.
                throw new AIClientException(TextFormatter5.FormatDateStamp(DateTime.UtcNow), exception);
            }

            // Captured before the timeout check so the last seen status can be put into the
            // timeout message.
            string status = result.Status;
            // Only one status value counts as still running; any other value, including null, is
            // returned at once, so failed or unknown states stop polling just as success does.
            if (!string.Equals(result.Status, StringDecoder2.GetString(1581191429)))
                return result;

            if (DateTime.UtcNow - start > timeout)
                throw new AIClientException(TextFormatter5.FormatDuration(TimeSpan.FromSeconds(PollingTimeoutSeconds), status));

            await Task.Delay(TimeSpan.FromSeconds(PollingIntervalSeconds), cancellationToken.NoneIfNull()).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Throws an <see cref="ObjectDisposedException"/> if this instance
    /// has already been disposed.
    /// </summary>
    /// <exception cref="ObjectDisposedException">
    /// Thrown when the instance has been disposed.
    /// </exception>
    protected void AssertDisposed()
    {
        // Derived classes call this at the start of public operations, so work cannot begin after
        // Dispose.
        if (Disposed)
            throw new ObjectDisposedException(TextFormatter5.GetSeparatorText());
    }
}
