/*
 * Hosts a Chromium browser inside a toolbar panel and connects its callbacks to the UI thread and
 * to worker threads. StartProfileThread wraps an encoded URL in an HtmlDecodedNavigator and runs
 * it on LoaderThread, picking the navigator method from Mode. The request and auth callbacks
 * return a fresh resource handler for each request and answer proxy challenges with ProxyUser
 * and ProxyPassword. Small nested handler classes carry event arguments so one parameterless
 * method can be queued to the UI thread to update labels, the address box and button states. Pairs
 * of dispatcher and applier classes deliver a finished Task's result through BeginInvoke and set
 * Completed only after Result is stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp;
using JsonTool;
using LinkedinLeadExtractor;

public partial class BrowserPanel : UserControl
{
    /// <summary>
    /// Starts a worker only when SendProfileToClient is false: Mode 1 runs NavigateDecoded,
    /// Mode 2 runs OpenDecoded, and any other value starts nothing. A new thread replaces
    /// whatever LoaderThread held before; the earlier thread is neither joined nor stopped. Any
    /// exception from creating or starting the thread is swallowed, so the caller gets no sign that
    /// nothing started.
    /// </summary>
    public void StartProfileThread(string str)
    {
        HtmlDecodedNavigator navigator = new HtmlDecodedNavigator();
        // The navigator keeps a reference back to this panel so the worker thread can call into
        // it; this must be set before the thread starts.
        navigator.Panel = this;
        navigator.EncodedUrl = str;
        try
        {
            // For example, Mode 2 with SendProfileToClient false skips this branch and
            // starts an OpenDecoded thread in the else-if below.
            if (Mode == 1)
            {
                if (!SendProfileToClient)
                {
                    LoaderThread = new Thread((ThreadStart)navigator.NavigateDecoded);
                    LoaderThread.Start();
                }
            }
            else if (Mode == 2 && !SendProfileToClient)
            {
                LoaderThread = new Thread((ThreadStart)navigator.OpenDecoded);
                LoaderThread.Start();
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Empty on purpose of the interface shape: nothing is done once the browser finishes
    /// initializing.
    /// </summary>
    public void OnBrowserInitialized(IWebBrowser chromiumWebBrowser, IBrowser browser)
    {
    }

    /// <summary>
    /// Returns a new MyResourceRequestHandler, built with false, for every request, whether it is a
    /// navigation, a download or a subresource. disableDefaultHandling is left as the browser
    /// passed it.
    /// </summary>
    public IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling)
    {
        return new MyResourceRequestHandler(false);
    }

    /// <summary>
    /// Answers only proxy challenges, passing ProxyUser as the user name and ProxyPassword as the
    /// password and returning true to say the callback was used. Server challenges return false, so
    /// no credentials are supplied for them.
    /// </summary>
    public bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback)
    {
        if (isProxy)
        {
            callback.Continue(ProxyUser, ProxyPassword);
            return true;
        }
        return false;
    }

    public string GetProxyUsername()
    {
        // Reads the same field that GetAuthCredentials passes as the user name, so both routes
        // hand out matching proxy credentials.
        return ProxyUser;
    }

    public string GetProxyPassword()
    {
        // Reads the same field that GetAuthCredentials passes as the password.
        return ProxyPassword;
    }

    protected override void Dispose(bool disposing)
    {
        // Components is disposed only on an explicit Dispose, not from a finalizer, and only if it
        // was created; the base class then releases the control itself.
        if (disposing && Components != null)
        {
            Components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Built once when the type is first used and shared by every panel instance, so the pattern is
    /// compiled a single time.
    /// </summary>
    private static readonly Regex sharedRegex = new Regex(UiText.ᣘᙉ);

    /// <summary>
    /// Holds one parsed item. PrimarySort and SortRank start at -1 rather than 0, so an entry that
    /// was never ranked differs from one ranked zero. Year and Month feed the sort keys built in
    /// DelegateCache.
    /// </summary>
    private class Entry
    {
        public string Headline = "";
        public int Year;
        public string Summary = "";
        public string Location = "";
        public int EndYear;
        public string Company = "";
        public string Industry = "";
        public string DateRange = "";
        public string Duration = "";
        public int Month;
        public int EndMonth;
        public int PrimarySort = -1;
        public int SortRank = -1;
    }

    /// <summary>
    /// String fields start empty rather than null, so they can be concatenated or compared before
    /// they are filled.
    /// </summary>
    private class DetailEntry
    {
        public int Age;
        public int Connections;
        public string FullName = "";
        public string JobTitle = "";
        public string Employer = "";
        public string Education = "";
        public string Region = "";
    }

    private class ContactRecord
    {
        public string Email = "";
        public string Phone = "";
        public string Street = "";
        public string ContactWebsite = "";
    }

    private class LinkRecord
    {
        public string Url = "";
        public string LinkTitle = "";
        public string Description = "";
    }

    private class TagRecord
    {
        public string TagKey = "";
        public string TagValue = "";
        public string TagLabel = "";
    }

    /// <summary>
    /// All four counters start at zero until set.
    /// </summary>
    private class CountRecord
    {
        public int StartIndex;
        public int EndIndex;
        public int ItemCount;
        public int Offset;
    }

    private class NameEntry
    {
        public string FirstName = "";
        public string LastName = "";
        public string MiddleName = "";
    }

    private class ExtraRecord
    {
        public string Source = "";
        public string Target = "";
    }

    /// <summary>
    /// Instance supplies the instance methods below as delegate targets. The static Func fields let
    /// one delegate be stored and reused instead of creating a new one at each use.
    /// </summary>
    [Serializable]
    private sealed class DelegateCache
    {
        public static readonly DelegateCache Instance = new DelegateCache();
        public static Func<string, bool> FilterText;
        public static Func<string, string, string> ConcatText;
        public static Func<char, bool> IsDigitOrDot;
        public static Func<byte, bool> IsNonZeroByte;
        public static Func<string, byte, string> AppendCharByte;
        public static Func<byte, bool> IsNonZeroByteAlt;
        public static Func<string, byte, string> AppendCharByteAlt;
        public static Func<KeyValuePair<string, Entry>, string> KeyText;
        public static Func<KeyValuePair<string, Entry>, int> KeyMatchCount;
        public static Func<KeyValuePair<string, Entry>, string> KeyFormatted;
        public static Func<KeyValuePair<string, Entry>, string> KeyName;
        public static Func<KeyValuePair<string, Entry>, int> KeyPriority;
        public static Func<KeyValuePair<string, Entry>, string> KeyLabel;
        public static Func<JsonObjectMember, string[]> MemberValues;
        public static Func<string[], bool> HasMultipleValues;
        public static Func<JsonObjectMember, string[]> MemberValuesAlt;
        public static Func<string[], bool> HasMultipleValuesAlt;
        public static Func<JsonObjectMember, bool> IsNamedFirstPredicate;
        public static Func<JsonObjectMember, bool> IsNamedSecondPredicate;

        internal bool IsNotContained(string result)
        {
            // True when result does not contain UiText.dm, so it can be used as a Where filter
            // that drops such strings.
            return !result.Contains(UiText.dm);
        }

        internal string JoinTrimmed(string current, string result)
        {
            // Appends a trimmed piece to a running string and puts UiText.dp between pieces but
            // not before the first. For example, "" with " a " gives "a", then "a" with "b " gives
            // "a" followed by UiText.dp and "b".
            return current + ((current == "") ? result.Trim() : (UiText.dp + result.Trim()));
        }

        internal bool IsDigitOrDotTest(char c)
        {
            // Keeps digits and the dot; for example, every character of "3.5" passes, while a
            // comma or a space does not.
            return char.IsDigit(c) || c == '.';
        }

        internal bool IsNonZero(byte b)
        {
            // Used with AppendByte to turn a byte buffer into text, skipping zero bytes.
            return b != 0;
        }

        internal string AppendByte(string current, byte b)
        {
            // Casts each byte straight to a char, so bytes above 127 become the matching Latin-1
            // code points instead of being decoded as UTF-8. For example, bytes 72, 0, 105,
            // filtered by IsNonZero and then folded here, give "Hi".
            return current + ((char)b).ToString();
        }

        internal bool IsNonZeroAlt(byte b)
        {
            // Same test as IsNonZero, kept as a separate delegate target.
            return b != 0;
        }

        internal string AppendByteAlt(string current, byte b)
        {
            return current + ((char)b).ToString();
        }

        internal string GetKey(KeyValuePair<string, Entry> x)
        {
            return x.Key;
        }

        /// <summary>
        /// Orders pairs by SortRank, where -1 marks an entry never ranked and sorts ahead of ranked
        /// ones.
        /// </summary>
        internal int GetRank(KeyValuePair<string, Entry> x)
        {
            return x.Value.SortRank;
        }

        internal string GetSortKey(KeyValuePair<string, Entry> x)
        {
            // Joins the year with a month padded to two digits, so string order follows month
            // order within a year. For example, Year 5 and Month 3 give "503", while Month 11
            // gives "511".
            return x.Value.Year.ToString() + x.Value.Month.ToString().PadLeft(2, '0');
        }

        internal string GetKeyAlt(KeyValuePair<string, Entry> x)
        {
            return x.Key;
        }

        internal int GetRankAlt(KeyValuePair<string, Entry> x)
        {
            return x.Value.SortRank;
        }

        internal string GetSortKeyAlt(KeyValuePair<string, Entry> x)
        {
            return x.Value.Year.ToString() + x.Value.Month.ToString().PadLeft(2, '0');
        }

        internal string[] SplitMemberValues(JsonObjectMember member1)
        {
            // Removes every ")" and then splits on commas. For example, a value of "a,b)" gives
            // ["a", "b"], and "x" gives ["x"]. Value is turned into text with ToString, so it must
            // not be null.
            return ((object)member1.Value).ToString().Replace(")", "").Split(',');
        }

        internal bool HasMultipleElements(string[] arrElements)
        {
            // True only for two or more pieces, meaning the split value really held a list.
            return arrElements.Length > 1;
        }

        internal string[] SplitMemberValuesAlt(JsonObjectMember member1)
        {
            return ((object)member1.Value).ToString().Replace(")", "").Split(',');
        }

        internal bool HasMultipleElementsAlt(string[] arrElements)
        {
            return arrElements.Length > 1;
        }

        internal bool IsTrackedName(JsonObjectMember member1)
        {
            // Matches one of three exact member names; the comparison is ordinal and
            // case-sensitive.
            return member1.Name == UiText.dr || member1.Name == UiText.dt || member1.Name == UiText.dv;
        }

        internal bool IsOtherTrackedName(JsonObjectMember member1)
        {
            // Matches one of two other exact member names.
            return member1.Name == UiText.dz || member1.Name == UiText.ᠾ;
        }
    }

    /// <summary>
    /// Holds the excluded text for a lambda that filters regex results. excludedText must be set
    /// before IsNotExcluded runs.
    /// </summary>
    private sealed class ExclusionFilter
    {
        public Func<object, bool> matchPredicate;
        public string excludedText;

        internal bool IsNotExcluded(object match)
        {
            // This is a substring test, not an equality test. For example, with excludedText
            // "abc", a match whose text is "b" counts as excluded.
            return !excludedText.Contains(match.ToString());
        }
    }

    /// <summary>
    /// Holds a list of values so either predicate can drop regex matches whose full text appears in
    /// it.
    /// </summary>
    private sealed class MatchExclusion
    {
        public Func<Match, bool> firstPredicate;

        public Func<Match, bool> secondPredicate;

        public List<string> excludedValues;

        internal bool IsUnlistedFirst(Match m)
        {
            // List.Contains compares whole strings exactly, so a value that is only part of a
            // listed entry is still kept.
            return !excludedValues.Contains(m.Value);
        }

        internal bool IsUnlistedSecond(Match m)
        {
            return !excludedValues.Contains(m.Value);
        }
    }

    /// <summary>
    /// Captures the panel and a payload so Run can be given to a thread as a parameterless start
    /// method. Run calls HandleCapturedPayload on whichever thread executes it.
    /// </summary>
    private sealed class ProfileRunner
    {
        public BrowserPanel Owner;
        public string Value;

        internal void Run()
        {
            Owner.HandleCapturedPayload(Value);
        }
    }

    /// <summary>
    /// Same capture as ProfileRunner, kept as a separate type for the other route a payload takes.
    /// </summary>
    private sealed class ClientRunner
    {
        public BrowserPanel Owner;

        public string Value;

        internal void Run()
        {
            Owner.HandleCapturedPayload(Value);
        }
    }

    /// <summary>
    /// Keeps the loading-state arguments so these methods can be queued to the UI thread later.
    /// </summary>
    private sealed class LoadingStateHandler
    {
        public LoadingStateChangedEventArgs Args;

        public BrowserPanel Owner;

        internal void SetNavigationState()
        {
            // Passes the panel's current ResponseBuffer, read when this runs rather than when the
            // handler was created.
            Owner.HandleCapturedPayload(Owner.ResponseBuffer);
        }

        internal void SetReloadable()
        {
            // Passes the negation of CanReload, so the argument is true while the page cannot be
            // reloaded.
            Owner.ᙬᙚ(!Args.CanReload);
        }
    }

    private sealed class StatusMessageHandler
    {
        public BrowserPanel Owner;

        public StatusMessageEventArgs Args;

        /// <summary>
        /// Sets StatusLabel from the browser's status text; it must run on the thread that owns the
        /// control.
        /// </summary>
        internal void ApplyStatusMessage()
        {
            Owner.StatusLabel.Text = Args.Value;
        }
    }

    private sealed class TitleChangedHandler
    {
        public BrowserPanel Owner;

        public TitleChangedEventArgs Args;

        internal void ApplyTitle()
        {
            // Copies the page title into the panel's own Text, not into ConsoleLabel.
            Owner.Text = Args.Title;
        }
    }

    private sealed class BackButtonState
    {
        public BrowserPanel Owner;

        public bool CanGoBack;

        internal void ApplyBackState()
        {
            // CanGoBack enables or disables BackButton.
            Owner.BackButton.Enabled = CanGoBack;
        }
    }

    private sealed class ForwardButtonState
    {
        public BrowserPanel Owner;

        public bool CanGoForward;

        internal void ApplyForwardState()
        {
            // CanGoForward enables or disables ForwardButton.
            Owner.ForwardButton.Enabled = CanGoForward;
        }
    }

    private sealed class AddressChangedHandler
    {
        public BrowserPanel Owner;

        public AddressChangedEventArgs Args;

        internal void ApplyAddress()
        {
            // Shows the browser's current address in AddressBox.
            Owner.AddressBox.Text = Args.Address;
        }
    }

    private sealed class ConsoleTextSetter
    {
        public BrowserPanel Owner;

        public string Text;

        internal void ApplyText()
        {
            // Writes the captured text into ConsoleLabel.
            Owner.ConsoleLabel.Text = Text;
        }
    }

    /// <summary>
    /// Used as a task continuation: Dispatch wraps the task in an applier and queues Apply on the
    /// UI thread with BeginInvoke, returning without waiting. Result is valid only once Completed
    /// is true.
    /// </summary>
    private sealed class ElementExistsByIdDispatcher
    {
        public BrowserPanel Owner;

        public bool Result;

        public bool Completed;

        internal void Dispatch(Task<bool> task)
        {
            ElementExistsByIdApplier b = new BrowserPanel.ElementExistsByIdApplier();
            b.Dispatcher = this;
            b.Task = task;
            Owner.BeginInvoke(new System.Action(b.Apply));
        }
    }

    private sealed class ElementExistsByIdApplier
    {
        public Task<bool> Task;
        public BrowserPanel.ElementExistsByIdDispatcher Dispatcher;
        internal void Apply()
        {
            // A faulted or cancelled task yields false, so reading Result here never rethrows the task's
            // exception.
            if (Task.Status == TaskStatus.RanToCompletion)
            {
                Dispatcher.Result = Task.Result;
            }
            else
            {
                Dispatcher.Result = false;
            }
            // Completed is set last, after Result is stored and the task is disposed, so code that
            // sees Completed true also sees the final Result.
            Task.Dispose();
            Dispatcher.Completed = true;
        }
    }

    /// <summary>
    /// Same hand-off as ElementExistsByIdDispatcher, with its own applier and state for a separate awaited
    /// bool.
    /// </summary>
    private sealed class ElementExistsByClassDispatcher
    {
        public BrowserPanel Owner;

        public bool Result;

        public bool Completed;

        internal void Dispatch(Task<bool> task)
        {
            ElementExistsByClassApplier b = new BrowserPanel.ElementExistsByClassApplier();
            b.Dispatcher = this;
            b.Task = task;
            Owner.BeginInvoke(new System.Action(b.Apply));
        }
    }

    private sealed class ElementExistsByClassApplier
    {
        public Task<bool> Task;

        public BrowserPanel.ElementExistsByClassDispatcher Dispatcher;

        internal void Apply()
        {
            if (Task.Status == TaskStatus.RanToCompletion)
            {
                Dispatcher.Result = Task.Result;
            }
            else
            {
                Dispatcher.Result = false;
            }
            Task.Dispose();
            Dispatcher.Completed = true;
        }
    }

    /// <summary>
    /// Same hand-off pattern, with separate state for a third awaited bool.
    /// </summary>
    private sealed class PageLoadedDispatcher
    {
        public BrowserPanel Owner;

        public bool Result;

        public bool Completed;

        internal void Dispatch(Task<bool> task)
        {
            PageLoadedApplier b = new BrowserPanel.PageLoadedApplier();
            b.Dispatcher = this;
            b.Task = task;
            Owner.BeginInvoke(new System.Action(b.Apply));
        }
    }

    private sealed class PageLoadedApplier
    {
        public Task<bool> Task;

        public BrowserPanel.PageLoadedDispatcher Dispatcher;

        internal void Apply()
        {
            if (Task.Status == TaskStatus.RanToCompletion)
            {
                Dispatcher.Result = Task.Result;
            }
            else
            {
                Dispatcher.Result = false;
            }
            Task.Dispose();
            Dispatcher.Completed = true;
        }
    }

    /// <summary>
    /// String form of the same hand-off; Result is valid once Completed is true.
    /// </summary>
    private sealed class TextByXPathDispatcher
    {
        public BrowserPanel Owner;

        public string Result;

        public bool Completed;

        internal void Dispatch(Task<string> task)
        {
            TextByXPathApplier b = new BrowserPanel.TextByXPathApplier();
            b.Dispatcher = this;
            b.Task = task;
            Owner.BeginInvoke(new System.Action(b.Apply));
        }
    }

    private sealed class TextByXPathApplier
    {
        public Task<string> Task;

        public BrowserPanel.TextByXPathDispatcher Dispatcher;

        internal void Apply()
        {
            if (Task.Status == TaskStatus.RanToCompletion)
            {
                Dispatcher.Result = Task.Result;
            }
            else
            {
                // A faulted or cancelled task gives "", so an empty result cannot be told apart from a failure.
                Dispatcher.Result = "";
            }
            Task.Dispose();
            Dispatcher.Completed = true;
        }
    }

    /// <summary>
    /// Same bool hand-off again, with its own Completed flag so concurrent waits do not share
    /// state.
    /// </summary>
    private sealed class InputValueDispatcher
    {
        public BrowserPanel Owner;

        public bool Result;

        public bool Completed;

        internal void Dispatch(Task<bool> task)
        {
            InputValueApplier b = new BrowserPanel.InputValueApplier();
            b.Dispatcher = this;
            b.Task = task;
            Owner.BeginInvoke(new System.Action(b.Apply));
        }
    }

    private sealed class InputValueApplier
    {
        public Task<bool> Task;

        public BrowserPanel.InputValueDispatcher Dispatcher;

        internal void Apply()
        {
            if (Task.Status == TaskStatus.RanToCompletion)
            {
                Dispatcher.Result = Task.Result;
            }
            else
            {
                Dispatcher.Result = false;
            }
            Task.Dispose();
            Dispatcher.Completed = true;
        }
    }

    private sealed class ClickByIdDispatcher
    {
        public BrowserPanel Owner;

        public bool Result;

        public bool Completed;

        internal void Dispatch(Task<bool> task)
        {
            ClickByIdApplier b = new BrowserPanel.ClickByIdApplier();
            b.Dispatcher = this;
            b.Task = task;
            Owner.BeginInvoke(new System.Action(b.Apply));
        }
    }

    private sealed class ClickByIdApplier
    {
        public Task<bool> Task;

        public BrowserPanel.ClickByIdDispatcher Dispatcher;

        internal void Apply()
        {
            if (Task.Status == TaskStatus.RanToCompletion)
            {
                Dispatcher.Result = Task.Result;
            }
            else
            {
                Dispatcher.Result = false;
            }
            Task.Dispose();
            Dispatcher.Completed = true;
        }
    }

    /// <summary>
    /// Same bool hand-off pattern with separate state.
    /// </summary>
    private sealed class FormSubmittedDispatcher
    {
        public BrowserPanel Owner;

        public bool Result;

        public bool Completed;

        internal void Dispatch(Task<bool> task)
        {
            FormSubmittedApplier b = new BrowserPanel.FormSubmittedApplier();
            b.Dispatcher = this;
            b.Task = task;
            Owner.BeginInvoke(new System.Action(b.Apply));
        }
    }

    private sealed class FormSubmittedApplier
    {
        public Task<bool> Task;

        public BrowserPanel.FormSubmittedDispatcher Dispatcher;

        internal void Apply()
        {
            if (Task.Status == TaskStatus.RanToCompletion)
            {
                Dispatcher.Result = Task.Result;
            }
            else
            {
                Dispatcher.Result = false;
            }
            Task.Dispose();
            Dispatcher.Completed = true;
        }
    }

    private sealed class DocumentStateDispatcher
    {
        public BrowserPanel Owner;

        public bool Result;

        public bool Completed;

        internal void Dispatch(Task<bool> task)
        {
            DocumentStateApplier b = new BrowserPanel.DocumentStateApplier();
            b.Dispatcher = this;
            b.Task = task;
            Owner.BeginInvoke(new System.Action(b.Apply));
        }
    }

    private sealed class DocumentStateApplier
    {
        public Task<bool> Task;

        public BrowserPanel.DocumentStateDispatcher Dispatcher;

        internal void Apply()
        {
            if (Task.Status == TaskStatus.RanToCompletion)
            {
                Dispatcher.Result = Task.Result;
            }
            else
            {
                Dispatcher.Result = false;
            }
            Task.Dispose();
            Dispatcher.Completed = true;
        }
    }

    private sealed class ClassActiveDispatcher
    {
        public BrowserPanel Owner;

        public bool Result;

        public bool Completed;

        internal void Dispatch(Task<bool> task)
        {
            ClassActiveApplier b = new BrowserPanel.ClassActiveApplier();
            b.Dispatcher = this;
            b.Task = task;
            Owner.BeginInvoke(new System.Action(b.Apply));
        }
    }

    private sealed class ClassActiveApplier
    {
        public Task<bool> Task;

        public BrowserPanel.ClassActiveDispatcher Dispatcher;

        internal void Apply()
        {
            if (Task.Status == TaskStatus.RanToCompletion)
            {
                Dispatcher.Result = Task.Result;
            }
            else
            {
                Dispatcher.Result = false;
            }
            Task.Dispose();
            Dispatcher.Completed = true;
        }
    }

    /// <summary>
    /// String hand-off; a fault leaves Result as "".
    /// </summary>
    private sealed class ElementTextByIdDispatcher
    {
        public BrowserPanel Owner;

        public string Result;

        public bool Completed;

        internal void Dispatch(Task<string> task)
        {
            ElementTextByIdApplier b = new BrowserPanel.ElementTextByIdApplier();
            b.Dispatcher = this;
            b.Task = task;
            Owner.BeginInvoke(new System.Action(b.Apply));
        }
    }

    private sealed class ElementTextByIdApplier
    {
        public Task<string> Task;

        public BrowserPanel.ElementTextByIdDispatcher Dispatcher;

        internal void Apply()
        {
            if (Task.Status == TaskStatus.RanToCompletion)
            {
                Dispatcher.Result = Task.Result;
            }
            else
            {
                Dispatcher.Result = "";
            }
            Task.Dispose();
            Dispatcher.Completed = true;
        }
    }

    /// <summary>
    /// String hand-off with separate state; a fault leaves Result as "".
    /// </summary>
    private sealed class ElementValueByIdDispatcher
    {
        public BrowserPanel Owner;

        public string Result;

        public bool Completed;

        internal void Dispatch(Task<string> task)
        {
            ElementValueByIdApplier b = new BrowserPanel.ElementValueByIdApplier();
            b.Dispatcher = this;
            b.Task = task;
            Owner.BeginInvoke(new System.Action(b.Apply));
        }
    }

    private sealed class ElementValueByIdApplier
    {
        public Task<string> Task;

        public BrowserPanel.ElementValueByIdDispatcher Dispatcher;

        internal void Apply()
        {
            if (Task.Status == TaskStatus.RanToCompletion)
            {
                Dispatcher.Result = Task.Result;
            }
            else
            {
                Dispatcher.Result = "";
            }
            Task.Dispose();
            Dispatcher.Completed = true;
        }
    }

    /// <summary>
    /// String hand-off with separate state; a fault leaves Result as "".
    /// </summary>
    private sealed class FirstTagTextDispatcher
    {
        public BrowserPanel Owner;

        public string Result;

        public bool Completed;

        internal void Dispatch(Task<string> task)
        {
            FirstTagTextApplier b = new BrowserPanel.FirstTagTextApplier();
            b.Dispatcher = this;
            b.Task = task;
            Owner.BeginInvoke(new System.Action(b.Apply));
        }
    }

    private sealed class FirstTagTextApplier
    {
        public Task<string> Task;

        public BrowserPanel.FirstTagTextDispatcher Dispatcher;

        internal void Apply()
        {
            if (Task.Status == TaskStatus.RanToCompletion)
            {
                Dispatcher.Result = Task.Result;
            }
            else
            {
                Dispatcher.Result = "";
            }
            Task.Dispose();
            Dispatcher.Completed = true;
        }
    }

    /// <summary>
    /// String hand-off with separate state; a fault leaves Result as "".
    /// </summary>
    private sealed class ActiveElementIdDispatcher
    {
        public BrowserPanel Owner;

        public string Result;

        public bool Completed;

        internal void Dispatch(Task<string> task)
        {
            ActiveElementIdApplier b = new BrowserPanel.ActiveElementIdApplier();
            b.Dispatcher = this;
            b.Task = task;
            Owner.BeginInvoke(new System.Action(b.Apply));
        }
    }

    private sealed class ActiveElementIdApplier
    {
        public Task<string> Task;

        public BrowserPanel.ActiveElementIdDispatcher Dispatcher;

        internal void Apply()
        {
            if (Task.Status == TaskStatus.RanToCompletion)
            {
                Dispatcher.Result = Task.Result;
            }
            else
            {
                Dispatcher.Result = "";
            }
            Task.Dispose();
            Dispatcher.Completed = true;
        }
    }

    /// <summary>
    /// Bool hand-off with separate state; a fault leaves Result false.
    /// </summary>
    private sealed class ClickNestedTagDispatcher
    {
        public BrowserPanel Owner;

        public bool Result;

        public bool Completed;

        internal void Dispatch(Task<bool> task)
        {
            ClickNestedTagApplier b = new BrowserPanel.ClickNestedTagApplier();
            b.Dispatcher = this;
            b.Task = task;
            Owner.BeginInvoke(new System.Action(b.Apply));
        }
    }

    private sealed class ClickNestedTagApplier
    {
        public Task<bool> Task;

        public BrowserPanel.ClickNestedTagDispatcher Dispatcher;
        internal void Apply()
        {
            if (Task.Status == TaskStatus.RanToCompletion)
            {
                Dispatcher.Result = Task.Result;
            }
            else
            {
                Dispatcher.Result = false;
            }
            Task.Dispose();
            Dispatcher.Completed = true;
        }
    }

    /// <summary>
    /// Queues the task through a BoolTaskCapture whose Target is this dispatcher and whose Complete
    /// method runs on the UI thread.
    /// </summary>
    private sealed class ScrollByDispatcher
    {
        public BrowserPanel Owner;

        public bool Result;

        public bool Completed;

        internal void Dispatch(Task<bool> task)
        {
            BoolTaskCapture b = new BrowserPanel.BoolTaskCapture();
            b.Target = this;
            b.Task = task;
            Owner.BeginInvoke(new System.Action(b.Complete));
        }
    }

    /// <summary>
    /// Builds a toolbar holding BackButton, ForwardButton, AddressBox and GoButton above a
    /// content area with two bottom-docked labels; ConsoleLabel sits below StatusLabel. Layout is
    /// suspended during setup and resumed at the end so the controls are positioned once. Both
    /// navigation buttons start disabled until the back and forward state handlers enable them.
    /// Scaling is DPI-based at 96.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(BrowserPanel));
        this.ToolbarContainer = new ToolStripContainer();
        this.StatusLabel = new Label();
        this.ConsoleLabel = new Label();
        this.Toolbar = new ToolStrip();
        this.BackButton = new ToolStripButton();
        this.ForwardButton = new ToolStripButton();
        this.AddressBox = new ToolStripTextBox();
        this.GoButton = new ToolStripButton();

        this.ToolbarContainer.ContentPanel.SuspendLayout();
        this.ToolbarContainer.TopToolStripPanel.SuspendLayout();
        this.ToolbarContainer.SuspendLayout();
        this.Toolbar.SuspendLayout();

        this.SuspendLayout();

        this.ToolbarContainer.BottomToolStripPanel.BackColor = SystemColors.Control;
        this.ToolbarContainer.BottomToolStripPanel.Enabled = false;
        this.ToolbarContainer.ContentPanel.Controls.Add(this.StatusLabel);
        this.ToolbarContainer.ContentPanel.Controls.Add(this.ConsoleLabel);
        this.ToolbarContainer.ContentPanel.Size = new Size(329, 178);
        this.ToolbarContainer.Dock = DockStyle.Fill;
        this.ToolbarContainer.ImeMode = ImeMode.NoControl;
        this.ToolbarContainer.LeftToolStripPanelVisible = false;
        this.ToolbarContainer.Location = new Point(0, 0);
        this.ToolbarContainer.Name = UiText.ᢙᙉ;
        this.ToolbarContainer.RightToolStripPanelVisible = false;
        this.ToolbarContainer.Size = new Size(329, 203);
        this.ToolbarContainer.TabIndex = 3;
        this.ToolbarContainer.Text = UiText.ᢞᙉ;
        this.ToolbarContainer.TopToolStripPanel.Controls.Add(this.Toolbar);

        this.StatusLabel.AutoSize = true;
        this.StatusLabel.Dock = DockStyle.Bottom;
        this.StatusLabel.Location = new Point(0, 152);
        this.StatusLabel.Name = UiText.ᢠᙉ;
        this.StatusLabel.Size = new Size(0, 13);
        this.StatusLabel.TabIndex = 1;

        this.ConsoleLabel.AutoSize = true;
        this.ConsoleLabel.Dock = DockStyle.Bottom;
        this.ConsoleLabel.Location = new Point(0, 165);
        this.ConsoleLabel.Name = UiText.ᢢᙉ;
        this.ConsoleLabel.Size = new Size(0, 13);
        this.ConsoleLabel.TabIndex = 0;

        this.Toolbar.Dock = DockStyle.None;
        this.Toolbar.GripStyle = ToolStripGripStyle.Hidden;
        this.Toolbar.Items.AddRange(new ToolStripItem[] {
            this.BackButton,
            this.ForwardButton,
            this.AddressBox,
            this.GoButton});
        this.Toolbar.Location = new Point(0, 0);
        this.Toolbar.Name = UiText.ᢤᙉ;
        this.Toolbar.Padding = new Padding(0);
        this.Toolbar.Size = new Size(329, 25);
        this.Toolbar.Stretch = true;
        this.Toolbar.TabIndex = 0;

        this.BackButton.Enabled = false;
        this.BackButton.Image = (Image)resources.GetObject(UiText.ᢦᙉ);
        this.BackButton.ImageTransparentColor = Color.Magenta;
        this.BackButton.Name = UiText.ᢨᙉ;
        this.BackButton.Size = new Size(52, 22);
        this.BackButton.Text = UiText.ᢪᙉ;
        this.BackButton.Click += new EventHandler(this.ᙰᙚ);

        this.ForwardButton.Enabled = false;
        this.ForwardButton.Image = (Image)resources.GetObject(UiText.azu);
        this.ForwardButton.ImageTransparentColor = Color.Magenta;
        this.ForwardButton.Name = UiText.azw;
        this.ForwardButton.Size = new Size(70, 22);
        this.ForwardButton.Text = UiText.ᢰᙉ;
        this.ForwardButton.Click += new EventHandler(this.ᙱᙚ);

        this.AddressBox.AutoSize = false;
        this.AddressBox.BorderStyle = BorderStyle.FixedSingle;
        this.AddressBox.Font = new Font(UiText.ᢲᙉ, 9f);
        this.AddressBox.Name = UiText.ᣂᙉ;
        this.AddressBox.Size = new Size(100, 23);
        this.AddressBox.KeyUp += new KeyEventHandler(this.AddressBox_KeyDown);

        this.GoButton.Image = (Image)resources.GetObject(UiText.ᣄᙉ);
        this.GoButton.ImageTransparentColor = Color.Magenta;
        this.GoButton.Name = UiText.ᣆᙉ;
        this.GoButton.Size = new Size(42, 22);
        this.GoButton.Text = UiText.ᣈᙉ;
        this.GoButton.Click += new EventHandler(this.ᙟᙚ);

        this.AutoScaleDimensions = new SizeF(96f, 96f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.Controls.Add(this.ToolbarContainer);
        this.Name = UiText.ᣊᙉ;
        this.Size = new Size(329, 203);

        ToolbarContainer.ContentPanel.ResumeLayout(false);
        ToolbarContainer.ContentPanel.PerformLayout();
        ToolbarContainer.TopToolStripPanel.ResumeLayout(false);
        ToolbarContainer.TopToolStripPanel.PerformLayout();
        ToolbarContainer.ResumeLayout(false);
        ToolbarContainer.PerformLayout();
        Toolbar.ResumeLayout(false);
        Toolbar.PerformLayout();
        this.ResumeLayout(false);
    }
}
