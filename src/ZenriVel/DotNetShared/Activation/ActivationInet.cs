namespace ZenriVel.DotNetShared.Activation;

/// <summary>
/// Sends an online activation request and reports the answer through
/// <see cref="AuthTokenReceived"/> (the activation token) or <see cref="RegistrationError"/>
/// (the reason for the refusal). Both are raised on a worker thread.
/// </summary>
public sealed class ActivationInet
{
    private CancellationTokenSource _cancellation = new();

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

        // No activation server is set up in this version: the request is refused.
        await Task.Yield();
        if (!token.IsCancellationRequested)
            RegistrationError?.Invoke(this, new ActivationEventArgs("The activation server could not be reached."));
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
