// Stand-in for the WPF window layer: the UI thread (WPF's Dispatcher) of the console window layer.
// One thread runs queued actions, async continuations (through a SynchronizationContext) and the typed
// commands; a background thread only reads input lines and hands them over.
using System.Runtime.ExceptionServices;
using ZenriVel.UI.Threading;

namespace ZenriVel.Tray.Stubs;

public sealed partial class ConsoleWindowService : IUIDispatcher
{
    /// <summary>SendAction work goes before every queued priority (as WPF's Send).</summary>
    private const int SendPriority = int.MaxValue;

    private readonly object _lock = new();
    private readonly PriorityQueue<Action, (int, long)> _actions = new();
    private readonly Queue<string> _lines = new();
    private readonly TextReader _input;
    private readonly TextWriter _output;
    private readonly bool _interactive;
    private long _sequence;
    private Thread? _uiThread;
    private Thread? _readerThread;
    private bool _inputEnded;
    private UIContext? _context;

    /// <summary>True when the calling thread is the UI thread.</summary>
    public bool IsUIThread => Thread.CurrentThread == _uiThread;

    /// <summary>
    /// Makes the calling thread the UI thread (the first call decides), installs its
    /// SynchronizationContext and joins <see cref="UIDispatcher"/> to it.
    /// </summary>
    public void EnterUIThread()
    {
        if (_uiThread is null)
        {
            _uiThread = Thread.CurrentThread;
            _context = new UIContext(this);
            UIDispatcher.Dispatcher = this;
        }
        else if (!IsUIThread)
            throw new InvalidOperationException("The console window layer already runs on another thread.");
        SynchronizationContext.SetSynchronizationContext(_context);
    }

    /// <summary>Starts the work on the UI thread and keeps the UI thread running until it ends.</summary>
    public void RunTask(Func<Task> start) => RunTask(async () => { await start(); return true; });

    /// <summary>Starts the work on the UI thread and keeps the UI thread running until it ends.</summary>
    public T RunTask<T>(Func<Task<T>> start)
    {
        EnterUIThread();
        var task = start();
        Pump(task);
        return task.GetAwaiter().GetResult();
    }

    public void SendAction(Action action)
    {
        if (!OffUIThread)
        {
            action();
            return;
        }
        ExceptionDispatchInfo? error = null;
        using var done = new ManualResetEventSlim();
        Enqueue(() =>
        {
            try { action(); }
            catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
            finally { done.Set(); }
        }, SendPriority);
        done.Wait();
        error?.Throw();
    }

    public void QueueAction(Action action, UIDispatcherPriority priority) => Enqueue(action, (int)priority);

    private T OnUIThread<T>(Func<T> func)
    {
        var result = default(T)!;
        SendAction(() => result = func());
        return result;
    }

    private void Enqueue(Action action, int priority)
    {
        lock (_lock)
        {
            // Higher priority first (as WPF), then first come first served.
            _actions.Enqueue(action, (-priority, _sequence++));
            Monitor.PulseAll(_lock);
        }
    }

    /// <summary>Runs one queued action if there is one, else waits up to the timeout for work.</summary>
    private bool RunOne(int timeoutMs)
    {
        Action? action;
        lock (_lock)
        {
            if (!_actions.TryDequeue(out action, out _))
            {
                if (timeoutMs > 0)
                    Monitor.Wait(_lock, timeoutMs);
                return false;
            }
        }
        try { action(); }
        catch (Exception e) { WriteError(e); }
        return true;
    }

    /// <summary>Keeps the UI thread running until the task ends.</summary>
    private void Pump(Task task)
    {
        task.ContinueWith(_ => { lock (_lock) Monitor.PulseAll(_lock); }, TaskContinuationOptions.ExecuteSynchronously);
        while (!task.IsCompleted)
            RunOne(50);
        // What the work queued before it ended (e.g. its last progress reports) runs too.
        while (RunOne(0)) { }
    }

    /// <summary>Keeps the UI thread running for the time given.</summary>
    private void PumpFor(TimeSpan time)
    {
        var end = DateTime.UtcNow + time;
        for (var left = time; left > TimeSpan.Zero; left = end - DateTime.UtcNow)
            RunOne((int)Math.Clamp(left.TotalMilliseconds, 1, 50));
    }

    /// <summary>
    /// The next input line, or null at the end of input. Queued actions run first and while the
    /// line is awaited, so the UI thread never stalls on input.
    /// </summary>
    private string? ReadLine(string? prompt = null)
    {
        StartReader();
        var prompted = false;
        while (true)
        {
            while (RunOne(0)) { }
            lock (_lock)
            {
                if (_actions.Count > 0)
                    continue;
                if (_lines.TryDequeue(out var line))
                    return line;
                if (_inputEnded)
                    return null;
                if (_interactive && prompt is not null && !prompted)
                {
                    _output.Write(prompt);
                    _output.Flush();
                    prompted = true;
                }
                Monitor.Wait(_lock, 200);
            }
        }
    }

    private void StartReader()
    {
        if (_readerThread is not null)
            return;
        _readerThread = new Thread(() =>
        {
            string? line;
            do
            {
                try { line = _input.ReadLine(); }
                catch (Exception) { line = null; }
                lock (_lock)
                {
                    _inputEnded = line is null;
                    if (line is not null)
                        _lines.Enqueue(line);
                    Monitor.PulseAll(_lock);
                }
            } while (line is not null);
        }) { IsBackground = true, Name = "console input" };
        _readerThread.Start();
    }

    /// <summary>Sends async continuations of work started on the UI thread back to it.</summary>
    private sealed class UIContext(ConsoleWindowService owner) : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object? state) =>
            owner.Enqueue(() => d(state), (int)UIDispatcherPriority.Normal);

        public override void Send(SendOrPostCallback d, object? state) => owner.SendAction(() => d(state));

        public override SynchronizationContext CreateCopy() => this;
    }
}
