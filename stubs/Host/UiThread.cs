// Part of the phone stand-in: the app's main thread. One thread runs posted work in order;
// async void methods (commands, OnAppearing) count as open work until they finish, so the
// host can wait until the app is idle.
using System.Collections.Concurrent;

namespace ItchioInsights.Host;

public sealed class UiThread : SynchronizationContext, IDispatcher, IDispatcherProvider
{
    readonly BlockingCollection<Action> _queue = new();
    readonly Thread _thread;
    int _open;
    long _lastWork;

    public UiThread()
    {
        _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
        _thread.Start();
    }

    void Loop()
    {
        SetSynchronizationContext(this);
        foreach (var work in _queue.GetConsumingEnumerable())
        {
            try { work(); }
            catch (Exception ex) { Console.WriteLine($"[crash] {ex.GetType().Name}: {ex.Message}"); }
            finally
            {
                Interlocked.Decrement(ref _open);
                _lastWork = Environment.TickCount64;
            }
        }
    }

    public override void Post(SendOrPostCallback d, object state) => Enqueue(() => d(state));
    public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));
    public override void OperationStarted() => Interlocked.Increment(ref _open);
    public override void OperationCompleted() => Interlocked.Decrement(ref _open);
    public override SynchronizationContext CreateCopy() => this;

    void Enqueue(Action work)
    {
        Interlocked.Increment(ref _open);
        _queue.Add(work);
    }

    /// <summary>Runs the work on the main thread and waits for it (not for what it starts).</summary>
    public T Invoke<T>(Func<T> work)
    {
        if (Thread.CurrentThread == _thread) return work();
        var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        Enqueue(() =>
        {
            try { done.SetResult(work()); }
            catch (Exception ex) { done.SetException(ex); }
        });
        return done.Task.GetAwaiter().GetResult();
    }

    public void Invoke(Action work) => Invoke(() => { work(); return true; });

    /// <summary>Waits until no work is queued or open and the thread has been quiet a moment.</summary>
    public bool WaitIdle(TimeSpan timeout)
    {
        var end = Environment.TickCount64 + (long)timeout.TotalMilliseconds;
        while (Environment.TickCount64 < end)
        {
            if (Volatile.Read(ref _open) <= 0 && Environment.TickCount64 - _lastWork > 60) return true;
            Thread.Sleep(20);
        }
        return false;
    }

    public bool IsMainThread => Thread.CurrentThread == _thread;

    bool IDispatcher.IsDispatchRequired => !IsMainThread;
    bool IDispatcher.Dispatch(Action action) { Enqueue(action); return true; }
    bool IDispatcher.DispatchDelayed(TimeSpan delay, Action action)
    {
        Interlocked.Increment(ref _open);
        Task.Delay(delay).ContinueWith(_ => { Enqueue(action); Interlocked.Decrement(ref _open); });
        return true;
    }
    IDispatcherTimer IDispatcher.CreateTimer() => new Timer(this);
    IDispatcher IDispatcherProvider.GetForCurrentThread() => this;

    sealed class Timer(UiThread ui) : IDispatcherTimer
    {
        System.Threading.Timer _timer;
        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => _timer != null;
        public event EventHandler Tick;
        public void Start() => _timer ??= new System.Threading.Timer(_ => ((IDispatcher)ui).Dispatch(() =>
        {
            if (!IsRepeating) Stop();
            Tick?.Invoke(this, EventArgs.Empty);
        }), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        public void Stop() { _timer?.Dispose(); _timer = null; }
    }
}
