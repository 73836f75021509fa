using System.Text;
using System.Text.Json;

namespace ZenriVel.DotNetShared.Activation;

/// <summary>
/// Sends an online activation request and reports the answer through
/// <see cref="AuthTokenReceived"/> (the activation token) or <see cref="RegistrationError"/>
/// (the reason for the refusal). Both are raised on a worker thread.
/// </summary>
public sealed class ActivationInet
{
    /// <summary>Address used until the settings name one: the activation server's stand-in on this machine.</summary>
    public const string DefaultServerUrl = "http://127.0.0.1:47810/activate";

    private static readonly HttpClient _http = new() { Timeout = TimeSpan.FromSeconds(15) };
    private CancellationTokenSource _cancellation = new();

    /// <summary>The activation server's address (a setting; the licence controller sets it).</summary>
    public static string ServerUrl { get; set; } = DefaultServerUrl;

    /// <summary>The server accepted the request; <see cref="ActivationEventArgs.Text"/> is the token.</summary>
    public event EventHandler<ActivationEventArgs>? AuthTokenReceived;

    /// <summary>The request failed; <see cref="ActivationEventArgs.Text"/> says why.</summary>
    public event EventHandler<ActivationEventArgs>? RegistrationError;

    /// <summary>
    /// Sends the name, key and computer id to the activation server.
    /// </summary>
    /// <param name="name">The name the licence is registered to.</param>
    /// <param name="key">The normalised licence key.</param>
    /// <param name="computerId">This computer's id.</param>
    /// <param name="deactivate">True to release this computer's activation instead of requesting one.</param>
    public async Task SendAsync(string name, string key, string computerId, bool deactivate)
    {
        ArgumentNullException.ThrowIfNull(name);
        ArgumentNullException.ThrowIfNull(key);
        ArgumentNullException.ThrowIfNull(computerId);

        if (_cancellation.IsCancellationRequested)
            _cancellation = new CancellationTokenSource();
        var token = _cancellation.Token;

        // The answer comes on a worker thread: 200 carries the token, anything else the reason.
        await Task.Yield();
        string? tokenText = null, error;
        try
        {
            using var content = new StringContent(JsonSerializer.Serialize(new { name, key, computerId, deactivate }),
                Encoding.UTF8, "application/json");
            using var response = await _http.PostAsync(ServerUrl, content, token).ConfigureAwait(false);
            var text = (await response.Content.ReadAsStringAsync(token).ConfigureAwait(false)).Trim();
            if (response.IsSuccessStatusCode)
            {
                tokenText = text;
                error = null;
            }
            else
                error = text.Length > 0 ? text : $"The activation server refused the request ({(int)response.StatusCode}).";
        }
        catch (OperationCanceledException) when (token.IsCancellationRequested)
        {
            return;
        }
        catch (Exception e) when (e is HttpRequestException or TaskCanceledException or InvalidOperationException)
        {
            error = $"The activation server could not be reached: {e.Message}";
        }
        if (token.IsCancellationRequested)
            return;
        if (tokenText is not null)
            AuthTokenReceived?.Invoke(this, new ActivationEventArgs(tokenText));
        else
            RegistrationError?.Invoke(this, new ActivationEventArgs(error!));
    }

    /// <summary>Drops any answer still pending.</summary>
    public void Cancel() => _cancellation.Cancel();

    /// <summary>The text of an activation answer: the token, or the error.</summary>
    public sealed class ActivationEventArgs : EventArgs
    {
        public ActivationEventArgs(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}
