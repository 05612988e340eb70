using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using DraneZo.AI.Internal;
using DraneZo.AI.Internal.Extensions;

namespace DraneZo.AI
{
    /// <summary>
    /// Base class that provides functionality for AI clients.
    /// </summary>
    public abstract class AIClientBase : IDisposable
    {
        /// <summary>
        /// True only when the client was created here. Dispose releases only a client this instance
        /// owns.
        /// </summary>
        private readonly bool _ownsClient;
        
        private int _httpRequestMaxRetriesField;

        private int _pollingIntervalSecondsField;

        private int _pollingTimeoutSecondsField;

        private int _backoffDelaySecondsField;

        /// <summary>
        /// The HttpClient delegated to send requests
        /// </summary>
        protected HttpClient HttpClient;

        /// <summary>
        /// Indicates object disposal state
        /// </summary>
        protected bool Disposed;

        /// <summary>
        /// Constructs a new instance of <see cref="AIClientBase"/>
        /// </summary>
        /// <param name="httpClient"><see cref="HttpClient"/> to use for sending requests. If <b>null</b>, a new <see cref="HttpClient"/> is created.</param>
        protected AIClientBase(HttpClient httpClient = null)
        {
            if (httpClient is null)
            {
                _ownsClient = true;
                HttpClient = new HttpClient();
            }
            else
            {
                // A caller-supplied client stays owned by the caller and is never disposed here.
                HttpClient = httpClient;
            }
            // Defaults: 3 attempts, 5 s polling interval, 120 s polling timeout, 3 s backoff base.
            _httpRequestMaxRetriesField = 3;
            _pollingIntervalSecondsField = 5;
            _pollingTimeoutSecondsField = 120;
            _backoffDelaySecondsField = 3;
        }
        
        /// <summary>
        /// The number of seconds to wait between polling checks for job status.
        /// </summary>
        /// <remarks>Default is 5 if not set</remarks>
        public int PollingIntervalSeconds
        {
            get => _pollingIntervalSecondsField;
            set
            {
                // Values below 1 are clamped to 1, so polling never spins without a delay.
                if (value < 1)
                    _pollingIntervalSecondsField = 1;
                else
                    _pollingIntervalSecondsField = value;
            }
        }

        /// <summary>
        /// The maximum number of seconds to wait for job completion.
        /// </summary>
        /// <remarks>Default is 120 if not set</remarks>
        public int PollingTimeoutSeconds
        {
            get => _pollingTimeoutSecondsField;
            set
            {
                // Values below 1 are clamped to 1 second.
                if (value < 1)
                    _pollingTimeoutSecondsField = 1;
                else
                    _pollingTimeoutSecondsField = value;
            }
        }

        /// <summary>
        /// The number of retries in case of HTTP request failure.
        /// </summary>
        /// <remarks>Default is 3 if not set</remarks>
        public int HttpRequestMaxRetries
        {
            get => _httpRequestMaxRetriesField;
            set
            {
                // This is the total number of attempts, not extra retries. Values below 1 are
                // clamped to 1, so the request is always sent at least once.
                if (value < 1)
                    _httpRequestMaxRetriesField = 1;
                else
                    _httpRequestMaxRetriesField = value;
            }
        }

        /// <summary>
        /// Base number for calculations of exponential backoff delay in case of a HTTP request failure.
        /// </summary>
        /// <remarks>Default is 3 if not set</remarks>
        public int BackoffDelaySeconds
        {
            get => _backoffDelaySecondsField;
            set
            {
                // Values below 1 are clamped to 1, so the gap between attempts is never zero.
                if (value < 1)
                    _backoffDelaySecondsField = 1;
                else
                    _backoffDelaySecondsField = value;
            }
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Free managed resources used by the client.
        /// </summary>
        /// <param name="disposing">pass <c>true</c> to dispose managed code</param>
        protected virtual void Dispose(bool disposing)
        {
            if (Disposed)
                return;
            // Disposing twice is a no-op. Clearing HttpClient means an owned client is released
            // only once.
            if (disposing && _ownsClient && HttpClient != null)
            {
                HttpClient.Dispose();
                HttpClient = null;
            }
            // The flag is also set when disposing is false, so AssertDisposed still fires
            // afterwards.
            Disposed = true;
        }

        /// <summary>
        /// Handles HTTP request using <see cref="requestDelegate"/> and tries to retry it if needed
        /// </summary>
        /// <typeparam name="TResponse">Type of the expected response</typeparam>
        /// <param name="requestDelegate">Delegate that sends request and retrieves response</param>
        /// <param name="exceptionMessageDelegate">Delegate that constructs exception message for thrown <see cref="AIClientException"/>, if needed</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns><typeparamref name="TResponse"/></returns>
        /// <exception cref="AIClientException">HTTP request processing error</exception>
        protected async Task<TResponse> HandleRequestAsync<TResponse>
            (Func<Task<TResponse>> requestDelegate,
            Func<string, string> exceptionMessageDelegate,
            CancellationToken? cancellationToken) where TResponse : BaseResponse
        {
            // The delay grows linearly with the attempt number. With the defaults the waits are 3
            // s and then 6 s, and there is no wait after the last attempt.
            for (int attempt = 1; attempt <= HttpRequestMaxRetries; attempt++)
            {
                try
                {
                    return await requestDelegate().ConfigureAwait(false);
                }
                catch (TaskCanceledException)
                {
                    // Cancellation is rethrown unwrapped and never retried. HttpClient timeouts
                    // also surface as TaskCanceledException, so they are not retried either.
                    throw;
                }
                catch (Exception exception)
                {
                    // Only the final failure is wrapped, with the original exception as inner. The
                    // message delegate receives null.
                    if (attempt >= HttpRequestMaxRetries)
                        throw new AIClientException(exceptionMessageDelegate(null), exception);
                }
                // Cancelling during the wait throws from Task.Delay and ends the retries.
                await Task.Delay(TimeSpan.FromSeconds(BackoffDelaySeconds * attempt),
                    cancellationToken.NoneIfNull()).ConfigureAwait(false);
            }
            return null;
        }

        /// <summary>
        /// Sends request using <see cref="requestDelegate"/> delegate and expects nested status response.
        /// Status will be checked using <see cref="isComplete"/> delegate. If status will not be completed,
        /// method awaits <see cref="PollingIntervalSeconds"/> and retries request again until <see cref="PollingTimeoutSeconds"/>
        /// will be reached.
        /// </summary>
        /// <typeparam name="TResult">Type of the nested status response</typeparam>
        /// <param name="requestDelegate">Delegate that provides request to retrieve status</param>
        /// <param name="isComplete">Delegate that checks status</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Final status of result</returns>
        /// <exception cref="AIClientException">Polling timeout is reached or the request was not processed successfully. See exception message.</exception>
        protected async Task<TResult> PollForCompletionAsync<TResult>
            (Func<Task<TResult>> requestDelegate,
            Func<TResult, bool> isComplete,
            CancellationToken? cancellationToken)
        {
            // The clock starts before the first request, so request time counts toward the
            // timeout.
            var startTime = DateTime.UtcNow;
            var timeout = TimeSpan.FromSeconds(PollingTimeoutSeconds);
            while (true)
            {
                var statusResponse = await requestDelegate().ConfigureAwait(false);

                // Completion is checked before the deadline, so a result that arrives late is
                // still returned. Request exceptions propagate unwrapped and are not retried.
                if (isComplete(statusResponse))
                {
                    return statusResponse;
                }

                // The deadline is checked only between polls. With 120 s and 5 s, the last poll
                // can start just before 120 s and the throw lands after it.
                if (DateTime.UtcNow - startTime > timeout)
                {
                    throw new AIClientException(MessageFormatter.FormatDuration(TimeSpan.FromSeconds(PollingTimeoutSeconds)));
                }
                await Task.Delay(TimeSpan.FromSeconds(PollingIntervalSeconds), cancellationToken.NoneIfNull()).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Sends request using <see cref="requestDelegate"/> delegate and expects nested status response.
        /// Status will be checked using <see cref="IStatus.Status"/> property and will be repeated until
        /// expected status (<see cref="JobStatus"/>) will be reached.
        /// </summary>
        /// <param name="requestDelegate">Delegate that provides request to retrieve status</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Final status of result</returns>
        /// <exception cref="AIClientException">Polling timeout is reached or the request was not processed successfully. See exception message.</exception>
        protected async Task<IStatus> PollForCompletionAsync
            (Func<Task<IStatus>> requestDelegate,
            CancellationToken? cancellationToken)
        {
            var startTime = DateTime.UtcNow;
            var timeout = TimeSpan.FromSeconds(PollingTimeoutSeconds);
            while (true)
            {
                IStatus statusResponse;
                try
                {
                    // Unlike the generic overload, cancellation or an HttpClient timeout during a
                    // request is wrapped in AIClientException.
                    statusResponse = await requestDelegate().ConfigureAwait(false);
                }
                catch (TaskCanceledException exception)
                {
                    throw new AIClientException(MessageFormatter.FormatDate(DateTime.UtcNow), exception);
                }

                // Captured so the timeout message can report the last status seen.
                var status = statusResponse.Status;
                // The comparison is ordinal. Any status other than Processing ends polling,
                // including failure or null statuses, so callers must inspect the result.
                if (!string.Equals(statusResponse.Status, JobStatus.Processing))
                {
                    return statusResponse;
                }

                // Same late-deadline behaviour as the generic overload: only still-processing
                // responses reach this check.
                if (DateTime.UtcNow - startTime > timeout)
                {
                    throw new AIClientException(MessageFormatter.FormatDurationLabeled(TimeSpan.FromSeconds(PollingTimeoutSeconds), status));
                }
                await Task.Delay(TimeSpan.FromSeconds(PollingIntervalSeconds), cancellationToken.NoneIfNull()).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Ensures object is not in disposed state
        /// </summary>
        /// <exception cref="ObjectDisposedException">Object was previously disposed</exception>
        protected void AssertDisposed()
        {
            // Call at the start of public operations. After Dispose, an owned HttpClient is null.
            if (Disposed)
                throw new ObjectDisposedException(MessageFormatter.GetPlaceholderText());
        }
    }
}
