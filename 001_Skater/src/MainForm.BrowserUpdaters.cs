/*
 * Keeps the form's back/forward buttons, loading state, caption, address box and labels in step
 * with the embedded browser, and brings results of background tasks back onto the form's thread.
 * The loading-state handler sets back/forward availability at once. When loading has stopped, it
 * waits for the page source, then passes the rest of the update to the form's thread. Small
 * updater classes each capture the form and one value, so a single control property can be set
 * from a parameterless delegate. Waiter/setter pairs take a finished Task, post a setter to the
 * form with BeginInvoke, and there store the result or a fallback and raise Completed.
 */
using CefSharp;
using CefSharp.WinForms;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;

public partial class MainForm : Form
{
  private partial struct LoadingStateMachine : IAsyncStateMachine
  {
    /// <summary>
    /// Runs the loading-state update as a resumable method. State 0 means it is resuming after
    /// waiting for the page source; any other value means a fresh start. Both paths meet at the
    /// last two updates, and success or failure goes to Builder with State set to -2.
    /// </summary>
    void IAsyncStateMachine.MoveNext() {
      int num = State;
      MainForm owner = Owner;
      try {
        if (num != 0) {
          // The handler captures Owner and args so the closing UI update can later run as a
          // delegate on the form's thread.
          Awaiter = new LoadingStateHandler();
          Awaiter.Owner = Owner;
          Awaiter.Args = args;
          // Back/forward availability is applied straight away, before any wait, on whichever
          // thread is running this method.
          owner.SetCanGoBack(Awaiter.Args.CanGoBack);
          owner.SetCanGoForward(Awaiter.Args.CanGoForward);
          // The source is requested only once the page has stopped loading. The returned text is
          // discarded, so the wait only delays the final updates until the source is ready.
          if (!Awaiter.Args.IsLoading) {
            TaskAwaiter<string> awaiter = owner.browser.GetSourceAsync().GetAwaiter();
            // If the source is already available, GetResult reads it synchronously and the method
            // carries on without yielding.
            if (!awaiter.IsCompleted) {
              State = 0;
              TaskAwaiterField = awaiter;
              // State 0 and the stored awaiter send the next MoveNext call, made when the task
              // finishes, into the resume branch. Returning here leaves the method suspended.
              Builder.AwaitUnsafeOnCompleted<TaskAwaiter<string>, MainForm.LoadingStateMachine>(ref awaiter, ref this);
              return;
            }
            awaiter.GetResult();
          }
        } else {
          TaskAwaiter<string> awaiter = TaskAwaiterField;
          // Clearing the stored awaiter drops this state machine's hold on the finished task, and
          // State -1 marks it as running again.
          TaskAwaiterField = new TaskAwaiter<string>();
          State = -1;
          // GetResult rethrows any failure of GetSourceAsync, which reaches the catch below and
          // faults the whole operation.
          awaiter.GetResult();
        }
        // The first argument is the inverse of CanReload, so a page that can reload passes false.
        owner.SetIsLoading(!Awaiter.Args.CanReload, false);
        // ApplyLoadingState writes to controls, so it is routed to the form's thread whichever
        // thread reaches this point.
        ControlExtensions.InvokeOnControlThread(owner, new Action(Awaiter.ApplyLoadingState));
      } catch (Exception ex) {
        // An exception from either section ends the state machine and is stored in Builder instead
        // of propagating to the caller.
        State = -2;
        Builder.SetException(ex);
        return;
      }
      State = -2;
      Builder.SetResult();
    }

    [System.Diagnostics.DebuggerHidden]
    void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine) {
      // Forwarding lets Builder bind to the boxed copy of this struct that it resumes when the
      // method suspends.
      Builder.SetStateMachine(stateMachine);
    }
  }
  
  
  /// <summary>
  /// Puts a status message into timeLabel. Apply writes a WinForms control, so it has to run on the
  /// thread that owns the form.
  /// </summary>
  private sealed class StatusMessageUpdater
  {
    public MainForm Owner;
    
    public StatusMessageEventArgs Args;

    internal void Apply() {
      Owner.timeLabel.Text = Args.Value;
    }
  }
  
  
  /// <summary>
  /// Copies the browser's page title into the window caption. Like the other updaters, it must run
  /// on the form's thread.
  /// </summary>
  private sealed class TitleUpdater
  {
    public MainForm Owner;
    
    public TitleChangedEventArgs Args;

    internal void Apply() {
      Owner.Text = Args.Title;
    }
  }
  
  
  /// <summary>
  /// Holds an Enabled value captured in advance, so the connect button can be switched from a
  /// delegate that takes no arguments.
  /// </summary>
  private sealed class ConnectButtonUpdater
  {
    public MainForm Owner;
    
    public bool Enabled;

    internal void Apply() {
      Owner.connectToolButton.Enabled = Enabled;
    }
  }
  
  
  /// <summary>
  /// Disconnect-button counterpart of ConnectButtonUpdater.
  /// </summary>
  private sealed class DisconnectButtonUpdater
  {
    public MainForm Owner;
    
    public bool Enabled;

    internal void Apply() {
      Owner.disconnectToolButton.Enabled = Enabled;
    }
  }
  
  
  /// <summary>
  /// Shows the browser's current address in urlTextBox.
  /// </summary>
  private sealed class AddressUpdater
  {
    public MainForm Owner;
    
    public AddressChangedEventArgs Args;

    internal void Apply() {
      Owner.urlTextBox.Text = Args.Address;
    }
  }
  
  
  /// <summary>
  /// Sets dateLabel from a plain string rather than from event args.
  /// </summary>
  private sealed class DateTextUpdater
  {
    public MainForm Owner;
    
    public string Text;

    internal void Apply() {
      Owner.dateLabel.Text = Text;
    }
  }
  
  
  /// <summary>
  /// Collects a Task&lt;bool&gt; result on the form's thread. Result and Completed both stay false
  /// until the matching setter has run there.
  /// </summary>
  private sealed class BoolResultWaiter1
  {
    /// <summary>
    /// The form whose message loop runs the setter; it must have a window handle for BeginInvoke to
    /// work.
    /// </summary>
    public MainForm Owner;
    
    public bool Result;
    
    public bool Completed;

    /// <summary>
    /// Called with the finished task from whatever thread completes it. It reads nothing from the
    /// task itself: it wraps it in a setter and queues that on the form with BeginInvoke, which
    /// returns without waiting.
    /// </summary>
    internal void OnTaskCompleted(Task<bool> task) {
      BoolResultSetter1 setter = new BoolResultSetter1();
      setter.Waiter = this;
      setter.SourceTask = task;
      Owner.BeginInvoke(new Action(setter.Apply));
    }
  }
  
  
  /// <summary>
  /// Runs on the form's thread and writes the outcome of one task back into its waiter.
  /// </summary>
  private sealed class BoolResultSetter1
  {
    public Task<bool> SourceTask;
    
    public MainForm.BoolResultWaiter1 Waiter;

    internal void Apply() {
      // A faulted task gives false instead of throwing, so a failure looks the same as a genuine
      // false result.
      if (SourceTask.Exception == null) {
        Waiter.Result = SourceTask.Result;
      } else {
        Waiter.Result = false;
      }
      // The result has already been copied out, so the task is disposed before the waiter is
      // marked done.
      SourceTask.Dispose();
      // Completed is written last, so any code that sees it true also finds Result already set.
      Waiter.Completed = true;
    }
  }
  
  
  /// <summary>
  /// Same pattern as BoolResultWaiter1: false until set, false on failure, and the setter is posted
  /// to the form's thread.
  /// </summary>
  private sealed class BoolResultWaiter2
  {
    public MainForm Owner;
    
    public bool Result;
    
    public bool Completed;

    internal void OnTaskCompleted(Task<bool> task) {
      BoolResultSetter2 setter = new BoolResultSetter2();
      setter.Waiter = this;
      setter.SourceTask = task;
      Owner.BeginInvoke(new Action(setter.Apply));
    }
  }
  
  
  /// <summary>
  /// Same as BoolResultSetter1: a fault becomes false, the task is disposed, then Completed is
  /// raised.
  /// </summary>
  private sealed class BoolResultSetter2
  {
    public Task<bool> SourceTask;
    
    public MainForm.BoolResultWaiter2 Waiter;

    internal void Apply() {
      if (SourceTask.Exception == null) {
        Waiter.Result = SourceTask.Result;
      } else {
        Waiter.Result = false;
      }
      SourceTask.Dispose();
      Waiter.Completed = true;
    }
  }
  
  
  /// <summary>
  /// Same pattern as BoolResultWaiter1 for a separate Task&lt;bool&gt;. Each waiter instance serves
  /// one task only.
  /// </summary>
  private sealed class BoolResultWaiter3
  {
    public MainForm Owner;
    
    public bool Result;
    
    public bool Completed;

    internal void OnTaskCompleted(Task<bool> task) {
      BoolResultSetter3 setter = new BoolResultSetter3();
      setter.Waiter = this;
      setter.SourceTask = task;
      Owner.BeginInvoke(new Action(setter.Apply));
    }
  }
  
  
  /// <summary>
  /// Same as BoolResultSetter1, and must run on the form's thread like the others.
  /// </summary>
  private sealed class BoolResultSetter3
  {
    public Task<bool> SourceTask;
    
    public MainForm.BoolResultWaiter3 Waiter;

    internal void Apply() {
      if (SourceTask.Exception == null) {
        Waiter.Result = SourceTask.Result;
      } else {
        Waiter.Result = false;
      }
      SourceTask.Dispose();
      Waiter.Completed = true;
    }
  }
  
  
  /// <summary>
  /// Same pattern as BoolResultWaiter1.
  /// </summary>
  private sealed class BoolResultWaiter4
  {
    public MainForm Owner;
    
    public bool Result;
    
    public bool Completed;

    internal void OnTaskCompleted(Task<bool> task) {
      BoolResultSetter4 setter = new BoolResultSetter4();
      setter.Waiter = this;
      setter.SourceTask = task;
      Owner.BeginInvoke(new Action(setter.Apply));
    }
  }
  
  
  /// <summary>
  /// Same as BoolResultSetter1: Result is written before Completed.
  /// </summary>
  private sealed class BoolResultSetter4
  {
    public Task<bool> SourceTask;
    
    public MainForm.BoolResultWaiter4 Waiter;

    internal void Apply() {
      if (SourceTask.Exception == null) {
        Waiter.Result = SourceTask.Result;
      } else {
        Waiter.Result = false;
      }
      SourceTask.Dispose();
      Waiter.Completed = true;
    }
  }
  
  
  /// <summary>
  /// Same pattern as BoolResultWaiter1.
  /// </summary>
  private sealed class BoolResultWaiter5
  {
    public MainForm Owner;
    
    public bool Result;
    
    public bool Completed;

    internal void OnTaskCompleted(Task<bool> task) {
      BoolResultSetter5 setter = new BoolResultSetter5();
      setter.Waiter = this;
      setter.SourceTask = task;
      Owner.BeginInvoke(new Action(setter.Apply));
    }
  }
  
  
  /// <summary>
  /// Same as BoolResultSetter1.
  /// </summary>
  private sealed class BoolResultSetter5
  {
    public Task<bool> SourceTask;
    
    public MainForm.BoolResultWaiter5 Waiter;

    internal void Apply() {
      if (SourceTask.Exception == null) {
        Waiter.Result = SourceTask.Result;
      } else {
        Waiter.Result = false;
      }
      SourceTask.Dispose();
      Waiter.Completed = true;
    }
  }
  
  
  /// <summary>
  /// Same pattern as BoolResultWaiter1.
  /// </summary>
  private sealed class BoolResultWaiter6
  {
    public MainForm Owner;
    
    public bool Result;
    
    public bool Completed;

    internal void OnTaskCompleted(Task<bool> task) {
      BoolResultSetter6 setter = new BoolResultSetter6();
      setter.Waiter = this;
      setter.SourceTask = task;
      Owner.BeginInvoke(new Action(setter.Apply));
    }
  }
  
  
  /// <summary>
  /// Same as BoolResultSetter1.
  /// </summary>
  private sealed class BoolResultSetter6
  {
    public Task<bool> SourceTask;
    
    public MainForm.BoolResultWaiter6 Waiter;

    internal void Apply() {
      if (SourceTask.Exception == null) {
        Waiter.Result = SourceTask.Result;
      } else {
        Waiter.Result = false;
      }
      SourceTask.Dispose();
      Waiter.Completed = true;
    }
  }
  
  
  /// <summary>
  /// Same pattern as BoolResultWaiter1.
  /// </summary>
  private sealed class BoolResultWaiter7
  {
    public MainForm Owner;
    
    public bool Result;
    
    public bool Completed;

    internal void OnTaskCompleted(Task<bool> task) {
      BoolResultSetter7 setter = new BoolResultSetter7();
      setter.Waiter = this;
      setter.SourceTask = task;
      Owner.BeginInvoke(new Action(setter.Apply));
    }
  }
  
  
  /// <summary>
  /// Same as BoolResultSetter1.
  /// </summary>
  private sealed class BoolResultSetter7
  {
    public Task<bool> SourceTask;
    
    public MainForm.BoolResultWaiter7 Waiter;

    internal void Apply() {
      if (SourceTask.Exception == null) {
        Waiter.Result = SourceTask.Result;
      } else {
        Waiter.Result = false;
      }
      SourceTask.Dispose();
      Waiter.Completed = true;
    }
  }
  
  
  /// <summary>
  /// String version of the bool waiters. Result stays null until the setter runs, so null with
  /// Completed false means the result is still pending.
  /// </summary>
  private sealed class StringResultWaiter1
  {
    public MainForm Owner;
    
    public string Result;
    
    public bool Completed;

    /// <summary>
    /// Hands the task to the form's thread in the same way as BoolResultWaiter1.OnTaskCompleted.
    /// </summary>
    internal void OnTaskCompleted(Task<string> task) {
      StringResultSetter1 setter = new StringResultSetter1();
      setter.Waiter = this;
      setter.SourceTask = task;
      Owner.BeginInvoke(new Action(setter.Apply));
    }
  }
  
  
  /// <summary>
  /// Writes a string result back to StringResultWaiter1 on the form's thread.
  /// </summary>
  private sealed class StringResultSetter1
  {
    public Task<string> SourceTask;
    
    public MainForm.StringResultWaiter1 Waiter;

    internal void Apply() {
      if (SourceTask.Exception == null) {
        Waiter.Result = SourceTask.Result;
      } else {
        // A faulted task becomes an empty string, not null or an exception, so a failure cannot be
        // told apart from a successful empty result.
        Waiter.Result = "";
      }
      SourceTask.Dispose();
      // Raised only after Result and the disposal, as in the bool setters.
      Waiter.Completed = true;
    }
  }
  
  
  /// <summary>
  /// Same pattern as StringResultWaiter1.
  /// </summary>
  private sealed class StringResultWaiter2
  {
    public MainForm Owner;
    
    public string Result;
    
    public bool Completed;

    internal void OnTaskCompleted(Task<string> task) {
      MainForm.StringResultSetter2 setter = new MainForm.StringResultSetter2();
      setter.Waiter = this;
      setter.SourceTask = task;
      Owner.BeginInvoke(new Action(setter.Apply));
    }
  }
  
  
  /// <summary>
  /// Same as StringResultSetter1: an empty string on failure.
  /// </summary>
  private sealed class StringResultSetter2
  {
    public Task<string> SourceTask;
    
    public MainForm.StringResultWaiter2 Waiter;

    internal void Apply() {
      if (SourceTask.Exception == null) {
        Waiter.Result = SourceTask.Result;
      } else {
        Waiter.Result = "";
      }
      SourceTask.Dispose();
      Waiter.Completed = true;
    }
  }
  
  
  /// <summary>
  /// Same pattern as StringResultWaiter1.
  /// </summary>
  private sealed class StringResultWaiter3
  {
    public MainForm Owner;
    
    public string Result;
    
    public bool Completed;

    internal void OnTaskCompleted(Task<string> task) {
      MainForm.StringResultSetter3 setter = new MainForm.StringResultSetter3();
      setter.Waiter = this;
      setter.SourceTask = task;
      Owner.BeginInvoke(new Action(setter.Apply));
    }
  }
  
  
  /// <summary>
  /// Same as StringResultSetter1.
  /// </summary>
  private sealed class StringResultSetter3
  {
    public Task<string> SourceTask;
    
    public MainForm.StringResultWaiter3 Waiter;

    internal void Apply() {
      if (SourceTask.Exception == null) {
        Waiter.Result = SourceTask.Result;
      } else {
        Waiter.Result = "";
      }
      SourceTask.Dispose();
      Waiter.Completed = true;
    }
  }
  
  
  /// <summary>
  /// Same pattern as StringResultWaiter1.
  /// </summary>
  private sealed class StringResultWaiter4
  {
    public MainForm Owner;
    
    public string Result;
    
    public bool Completed;

    internal void OnTaskCompleted(Task<string> task) {
      MainForm.StringResultSetter4 setter = new MainForm.StringResultSetter4();
      setter.Waiter = this;
      setter.SourceTask = task;
      Owner.BeginInvoke(new Action(setter.Apply));
    }
  }
  
  
  /// <summary>
  /// Same as StringResultSetter1.
  /// </summary>
  private sealed class StringResultSetter4
  {
    public Task<string> SourceTask;
    
    public MainForm.StringResultWaiter4 Waiter;

    internal void Apply() {
      if (SourceTask.Exception == null) {
        Waiter.Result = SourceTask.Result;
      } else {
        Waiter.Result = "";
      }
      SourceTask.Dispose();
      Waiter.Completed = true;
    }
  }
  
  
  /// <summary>
  /// Same pattern as StringResultWaiter1.
  /// </summary>
  private sealed class StringResultWaiter5
  {
    public MainForm Owner;
    
    public string Result;
    
    public bool Completed;

    internal void OnTaskCompleted(Task<string> task) {
      MainForm.StringResultSetter5 setter = new MainForm.StringResultSetter5();
      setter.Waiter = this;
      setter.SourceTask = task;
      Owner.BeginInvoke(new Action(setter.Apply));
    }
  }
  
  
  /// <summary>
  /// Same as StringResultSetter1.
  /// </summary>
  private sealed class StringResultSetter5
  {
    public Task<string> SourceTask;
    
    public MainForm.StringResultWaiter5 Waiter;

    internal void Apply() {
      if (SourceTask.Exception == null) {
        Waiter.Result = SourceTask.Result;
      } else {
        Waiter.Result = "";
      }
      SourceTask.Dispose();
      Waiter.Completed = true;
    }
  }
  
  
  /// <summary>
  /// Another bool waiter, placed among the string ones; it behaves exactly like BoolResultWaiter1.
  /// </summary>
  private sealed class BoolResultWaiter8
  {
    public MainForm Owner;
    
    public bool Result;
    
    public bool Completed;

    internal void OnTaskCompleted(Task<bool> task) {
      MainForm.BoolResultSetter8 setter = new MainForm.BoolResultSetter8();
      setter.Waiter = this;
      setter.SourceTask = task;
      Owner.BeginInvoke(new Action(setter.Apply));
    }
  }
  
  
  /// <summary>
  /// Same as BoolResultSetter1: false on failure.
  /// </summary>
  private sealed class BoolResultSetter8
  {
    public Task<bool> SourceTask;
    
    public MainForm.BoolResultWaiter8 Waiter;

    internal void Apply() {
      if (SourceTask.Exception == null) {
        Waiter.Result = SourceTask.Result;
      } else {
        Waiter.Result = false;
      }
      SourceTask.Dispose();
      Waiter.Completed = true;
    }
  }
  
  
  /// <summary>
  /// Same pattern as StringResultWaiter1.
  /// </summary>
  private sealed class StringResultWaiter6
  {
    public MainForm Owner;
    
    public string Result;
    
    public bool Completed;

    internal void OnTaskCompleted(Task<string> task) {
      MainForm.StringResultSetter6 setter = new MainForm.StringResultSetter6();
      setter.Waiter = this;
      setter.SourceTask = task;
      Owner.BeginInvoke(new Action(setter.Apply));
    }
  }
  
  
  /// <summary>
  /// Same as StringResultSetter1.
  /// </summary>
  private sealed class StringResultSetter6
  {
    public Task<string> SourceTask;
    
    public MainForm.StringResultWaiter6 Waiter;

    internal void Apply() {
      if (SourceTask.Exception == null) {
        Waiter.Result = SourceTask.Result;
      } else {
        Waiter.Result = "";
      }
      SourceTask.Dispose();
      Waiter.Completed = true;
    }
  }
  
  
  /// <summary>
  /// Same pattern as StringResultWaiter1.
  /// </summary>
  private sealed class StringResultWaiter7
  {
    public MainForm Owner;
    
    public string Result;
    
    public bool Completed;

    internal void OnTaskCompleted(Task<string> task) {
      MainForm.StringResultSetter7 setter = new MainForm.StringResultSetter7();
      setter.Waiter = this;
      setter.SourceTask = task;
      Owner.BeginInvoke(new Action(setter.Apply));
    }
  }
  
  
  /// <summary>
  /// Same as StringResultSetter1.
  /// </summary>
  private sealed class StringResultSetter7
  {
    public Task<string> SourceTask;
    
    public MainForm.StringResultWaiter7 Waiter;

    internal void Apply() {
      if (SourceTask.Exception == null) {
        Waiter.Result = SourceTask.Result;
      } else {
        Waiter.Result = "";
      }
      SourceTask.Dispose();
      Waiter.Completed = true;
    }
  }
  
  
  /// <summary>
  /// Same pattern as BoolResultWaiter1.
  /// </summary>
  private sealed class BoolResultWaiter9
  {
    public MainForm Owner;
    
    public bool Result;
    
    public bool Completed;

    internal void OnTaskCompleted(Task<bool> task) {
      MainForm.BoolResultSetter9 setter = new MainForm.BoolResultSetter9();
      setter.Waiter = this;
      setter.SourceTask = task;
      Owner.BeginInvoke(new Action(setter.Apply));
    }
  }
  
  
  /// <summary>
  /// Same as BoolResultSetter1.
  /// </summary>
  private sealed class BoolResultSetter9
  {
    public Task<bool> SourceTask;
    
    public MainForm.BoolResultWaiter9 Waiter;

    internal void Apply() {
      if (SourceTask.Exception == null) {
        Waiter.Result = SourceTask.Result;
      } else {
        Waiter.Result = false;
      }
      SourceTask.Dispose();
      Waiter.Completed = true;
    }
  }
  
  
  /// <summary>
  /// Shows Message in hintLabel; like the other updaters, it must run on the form's thread.
  /// </summary>
  private sealed class HintUpdater
  {
    public MainForm Owner;
    
    public string Message;

    internal void Apply() {
      Owner.hintLabel.Text = Message;
    }
  }
}
