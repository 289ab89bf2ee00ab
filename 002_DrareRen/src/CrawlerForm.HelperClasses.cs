/*
 * Gathers small helpers used by the crawler form, and each group is used on its own. One shared
 * object holds string, query-string, HTML-element, file, network and character predicates. A few
 * capture classes carry a value into a UI update or a LINQ filter. Paired holder and action
 * classes bring background task results back to the form: each holder's OnTaskCompleted posts its
 * action to the form's thread with BeginInvoke. The action copies the result or a fallback,
 * disposes the task and then sets Completed, so code waiting on a holder can poll Completed and
 * read Result once it turns true.
 */
using System;
using System.Data;
using System.IO;
using System.Net.NetworkInformation;
using System.Management;
using System.Windows.Forms;
using CefSharp.WinForms;
using CefSharp;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;
using System.Collections.Generic;
using NetFwTypeLib;
using System.Drawing.Imaging;
using System.Collections.Concurrent;


public partial class CrawlerForm : Form
{
    /// <summary>
    /// Static, so every form instance shares this one value; it starts at 1.
    /// </summary>
    static int ExportMode = 1;

    /// <summary>
    /// Built once and reused, so the pattern is not parsed again on every use; a Regex instance can
    /// be shared by all callers for matching.
    /// </summary>
    static readonly Regex cleanupRegex = new Regex(UiText.ᙀᙗ);

    /// <summary>
    /// The static Func fields are delegate slots typed for LINQ queries over strings, query pairs,
    /// HTML elements, files and network interfaces, and Instance is one shared object whose methods
    /// fit those slots. Several methods repeat the same body under different names, such as the
    /// key, value and child-element readers and the two ten-day file checks.
    /// </summary>
    [Serializable]
    private sealed class DelegateCache
    {
        public static Func<string, string> FirstSplitKey;
        public static Func<string, string> FirstSplitValue;
        public static Func<KeyValuePair<string, string>, bool> KeyHasMarker;
        public static Func<string, string> SecondSplitKey;
        public static Func<string, string> SecondSplitValue;
        public static Func<KeyValuePair<string, string>, bool> ParamKeyFilter;
        public static Func<HtmlElement, bool> ElementAttrFilter;
        public static Func<HtmlElement, bool> ElementNameMatch;
        public static Func<HtmlElement, IEnumerable<HtmlElement>> ChildrenSelector;
        public static Func<IEnumerable<HtmlElement>, IEnumerable<HtmlElement>> IdentityCollection;
        public static Func<IEnumerable<HtmlElement>, HtmlElement, string> ListItemText;
        public static Func<string, bool> SkillNotEmpty;
        public static Func<string, string, string> JoinSkill;
        public static Func<HtmlElement, bool> ElementIsJobLink;
        public static Func<HtmlElement, bool> ElementIsCompany;
        public static Func<HtmlElement, bool> ElementIsListItem;
        public static Func<HtmlElement, bool> ElementIsSection;
        public static Func<HtmlElement, IEnumerable<HtmlElement>> ElementChildren;
        public static Func<HtmlElement, bool> ElementHasEmptyAttr;
        public static Func<HtmlElement, IEnumerable<HtmlElement>> ChildElements;
        public static Func<HtmlElement, bool> ElementIsHeading;
        public static Func<HtmlElement, bool> ElementIsAnchorVisible;
        public static Func<HtmlElement, bool> ElementIsTitle;
        public static Func<HtmlElement, bool> ElementIsDetail;
        public static Func<HtmlElement, bool> ElementIsFooter;
        public static Func<string, string> ParamSplitKey;
        public static Func<string, string> ParamSplitValue;
        public static Func<string, string> ValueTrimmer;
        public static Func<string, string> QueryKeyPart;
        public static Func<KeyValuePair<string, string>, bool> QueryKeyFilter;
        public static Func<string, string> QueryValuePart;
        public static Func<string, string> QueryNamePart;
        public static Func<KeyValuePair<string, string>, bool> QueryNameFilter;
        public static Func<string, bool> NonEmptyText;
        public static Func<string, string, string> JoinText;
        public static Func<string, string> CleanText;
        public static Func<string, bool> HasContent;
        public static Func<FileInfo, bool> FileIsStale;
        public static Func<FileInfo, bool> FileIsOld;
        public static Func<NetworkInterface, bool> NicIsUp;
        public static Func<string, string[]> SplitLine;
        public static Func<string[], bool> RecordNotEmpty;
        public static Func<char, bool> IsNumberChar;

        public static readonly DelegateCache Instance = new DelegateCache();

        /// <summary>
        /// Returns the text before the first '=' of a "name=value" piece, so "page=2" gives "page";
        /// a piece with no '=' comes back whole.
        /// </summary>
        internal string GetKey(string c)
        {
            return c.Split('=')[0];
        }

        /// <summary>
        /// Returns the percent-decoded text between the first and second '=': "q=a%20b" gives "a
        /// b", while "x=1=2" gives only "1". A piece with no '=' has no element at index 1, so the
        /// indexer throws IndexOutOfRangeException.
        /// </summary>
        internal string GetDecodedValue(string c)
        {
            return Uri.UnescapeDataString(c.Split('=')[1]);
        }

        /// <summary>
        /// True when the key contains the UiText marker anywhere, not only when it equals it;
        /// string.Contains compares ordinally and case-sensitively.
        /// </summary>
        internal bool KeyContainsPattern(KeyValuePair<string, string> keys)
        {
            return keys.Key.Contains(UiText.ᠠᙘ);
        }

        internal string ReadKey(string c)
        {
            return c.Split('=')[0];
        }

        /// <summary>
        /// Same split and decode as GetDecodedValue, with the same failure on a piece that has no
        /// '='.
        /// </summary>
        internal string ReadValue(string c)
        {
            return Uri.UnescapeDataString(c.Split('=')[1]);
        }

        internal bool KeyContainsMarker(KeyValuePair<string, string> keys)
        {
            return keys.Key.Contains(UiText.ᠢᙘ);
        }

        /// <summary>
        /// Compares one attribute to a fixed UiText value with ==, so the match is exact and
        /// case-sensitive.
        /// </summary>
        internal bool AttrEqualsFirst(HtmlElement element)
        {
            return element.GetAttribute(UiText.ᠤᙘ) == UiText.ᠦᙘ;
        }

        internal bool AttrEqualsSecond(HtmlElement element)
        {
            return element.GetAttribute(UiText.ᠨᙘ) == UiText.ᠪᙘ;
        }

        /// <summary>
        /// Casts the Children collection so LINQ operators can run over it; the cast is deferred
        /// and covers only direct children, not deeper descendants.
        /// </summary>
        internal IEnumerable<HtmlElement> GetChildren(HtmlElement element)
        {
            return element.Children.Cast<HtmlElement>();
        }

        /// <summary>
        /// Returns its argument unchanged; together with GetListText its shape fits a SelectMany
        /// that flattens element collections into item texts.
        /// </summary>
        internal IEnumerable<HtmlElement> PassThrough(IEnumerable<HtmlElement> html)
        {
            return html;
        }

        /// <summary>
        /// Ignores the outer sequence and returns only the item's InnerText.
        /// </summary>
        internal string GetListText(IEnumerable<HtmlElement> html, HtmlElement li)
        {
            return li.InnerText;
        }

        internal bool IsNotEmpty(string skill)
        {
            return !string.IsNullOrEmpty(skill);
        }

        /// <summary>
        /// Puts the UiText separator only between items: starting from "", adding "a" gives "a",
        /// then adding "b" gives "a" + separator + "b", with no leading separator.
        /// </summary>
        internal string AppendSkill(string current, string skill)
        {
            return current + (current != "" ? UiText.ᠬᙘ + skill : skill);
        }

        internal bool AttrEqualsThird(HtmlElement element)
        {
            return element.GetAttribute(UiText.ᠮᙘ) == UiText.ᠰᙘ;
        }

        /// <summary>
        /// Lowercases TagName before comparing, so the result does not depend on the case in which
        /// the tag name is reported.
        /// </summary>
        internal bool TagIsFirst(HtmlElement compayName)
        {
            return compayName.TagName.ToLower() == UiText.ᠲᙘ;
        }

        internal bool TagIsSecond(HtmlElement compayName)
        {
            return compayName.TagName.ToLower() == UiText.ᡂᙘ;
        }

        internal bool AttrEqualsFourth(HtmlElement element)
        {
            return element.GetAttribute(UiText.ᡄᙘ) == UiText.ᡆᙘ;
        }

        internal IEnumerable<HtmlElement> GetChildrenB(HtmlElement element)
        {
            return element.Children.Cast<HtmlElement>();
        }

        internal bool AttrEqualsFifth(HtmlElement element)
        {
            return element.GetAttribute(UiText.ᡈᙘ) == UiText.ᡊᙘ;
        }

        internal IEnumerable<HtmlElement> GetChildrenC(HtmlElement element)
        {
            return element.Children.Cast<HtmlElement>();
        }

        /// <summary>
        /// Requires non-null InnerText, and then either the tag name or the attribute value must
        /// match; the parentheses bind the null test to both alternatives.
        /// </summary>
        internal bool HasTextOrTag(HtmlElement html)
        {
            return html.InnerText != null && (html.TagName.ToLower() == UiText.ᡘᙘ || html.GetAttribute(UiText.ᡎᙘ) == UiText.bqz);
        }

        /// <summary>
        /// The null test comes first and &amp;&amp; short-circuits, so a null element returns false
        /// instead of throwing.
        /// </summary>
        internal bool IsNotNullAttr(HtmlElement html1)
        {
            return html1 != null && html1.GetAttribute(UiText.ᡒᙘ) == UiText.ᡔᙘ;
        }

        internal bool IsNotNullTag(HtmlElement html)
        {
            return html != null && html.TagName.ToLower() == UiText.ᡖᙘ;
        }

        /// <summary>
        /// True only when both attributes differ from their UiText values; a match on either one
        /// rejects the element.
        /// </summary>
        internal bool AttrsNotEmpty(HtmlElement tag)
        {
            return tag.GetAttribute(UiText.ᡀᙘ) != UiText.ᡚᙘ && tag.GetAttribute(UiText.ᡙᙘ) != UiText.ᡞᙘ;
        }

        /// <summary>
        /// Lowercases before the test, so both "A" and "a" count as anchors.
        /// </summary>
        internal bool IsAnchor(HtmlElement anc)
        {
            return anc.TagName.ToLower() == "a";
        }

        /// <summary>
        /// Same key split as GetKey.
        /// </summary>
        internal string GetKeyC(string c)
        {
            return c.Split('=')[0];
        }

        internal string ReadValueB(string c)
        {
            return Uri.UnescapeDataString(c.Split('=')[1]);
        }

        internal string GetKeyD(string c)
        {
            return c.Split('=')[0];
        }

        internal string ReadValueC(string c)
        {
            return Uri.UnescapeDataString(c.Split('=')[1]);
        }

        /// <summary>
        /// Same substring test as KeyContainsPattern, made against another UiText marker.
        /// </summary>
        internal bool KeyContainsC(KeyValuePair<string, string> keys)
        {
            return keys.Key.Contains(UiText.ᡠᙘ);
        }

        internal string GetKeyE(string c)
        {
            return c.Split('=')[0];
        }

        internal string ReadValueD(string c)
        {
            return Uri.UnescapeDataString(c.Split('=')[1]);
        }

        internal bool KeyContainsD(KeyValuePair<string, string> keys)
        {
            return keys.Key.Contains(UiText.ᡢᙘ);
        }

        /// <summary>
        /// Rejects any result that holds the UiText text anywhere as a substring.
        /// </summary>
        internal bool NotContainsText(string result)
        {
            return !result.Contains(UiText.ᡤᙘ);
        }

        /// <summary>
        /// Trims each piece and adds the UiText separator only between pieces. Starting from "",
        /// adding " x " gives "x", then adding "y " gives "x" + separator + "y".
        /// </summary>
        internal string AppendTrimmed(string current, string result)
        {
            return current + (current == "" ? result.Trim() : UiText.ᡦᙘ + result.Trim());
        }

        internal string Identity(string em)
        {
            return em;
        }

        /// <summary>
        /// Only an empty string returns false; a null string throws NullReferenceException on
        /// Length.
        /// </summary>
        internal bool HasLength(string str)
        {
            return str.Length > 0;
        }

        /// <summary>
        /// Compares UTC times, so the ten-day age does not shift with time zone or daylight saving.
        /// A file last written eleven days ago returns true; because the test is strictly greater,
        /// a file aged no more than ten days returns false.
        /// </summary>
        internal bool FileIsStaleA(FileInfo file)
        {
            return DateTime.UtcNow - file.LastWriteTimeUtc > TimeSpan.FromDays(10);
        }

        /// <summary>
        /// Same ten-day test as FileIsStaleA.
        /// </summary>
        internal bool FileIsStaleB(FileInfo file)
        {
            return DateTime.UtcNow - file.LastWriteTimeUtc > TimeSpan.FromDays(10);
        }

        /// <summary>
        /// Only Up passes; Down, Testing, Dormant and every other status are filtered out.
        /// </summary>
        internal bool NicIsOperational(NetworkInterface nic)
        {
            return nic.OperationalStatus == OperationalStatus.Up;
        }

        /// <summary>
        /// Splits on every comma with no handling of quotes, so a quoted field holding a comma
        /// becomes two fields; "a,,b" gives three fields, with an empty middle one.
        /// </summary>
        internal string[] SplitCsv(string line)
        {
            return line.Split(',');
        }

        internal bool HasFields(string[] rec)
        {
            return rec.Length != 0;
        }

        /// <summary>
        /// Accepts digits and '.', so each character of "12.5" passes while '-', ',' and spaces
        /// fail; char.IsDigit also accepts decimal digits from other Unicode scripts.
        /// </summary>
        internal bool IsNumeric(char c)
        {
            return char.IsDigit(c) || c == '.';
        }
    }

    /// <summary>
    /// Captures a reference rule so a filter over firewall rules can select those whose names
    /// contain its name.
    /// </summary>
    private sealed class FirewallRuleFilter
    {
        public INetFwRule Rule;

        /// <summary>
        /// Uses string.IndexOf with the current culture's comparison as a substring test, so a rule
        /// named "App Outbound" matches a stored rule named "App".
        /// </summary>
        internal bool IsRuleMatch(INetFwRule rule)
        {
            return rule.Name.IndexOf(Rule.Name) != -1;
        }
    }

    /// <summary>
    /// Carries text for the status label; Apply must run on the form's thread, because Windows
    /// Forms controls may only be changed there.
    /// </summary>
    private sealed class ElapsedUpdate
    {
        public CrawlerForm Form;
        public string Text;

        internal void Apply()
        {
            Form.statusLabel.Text = Text;
        }
    }

    /// <summary>
    /// Works the opposite way to ContainsFilter. With Needle "abcdef", Rejects returns false for
    /// "cd", which occurs inside Needle, and true for "xy", which does not.
    /// </summary>
    private sealed class NotContainsFilter
    {
        public string Needle;
        public Func<object, bool> MatchPredicate;

        internal bool Rejects(object match)
        {
            return !Needle.Contains(match.ToString());
        }
    }

    /// <summary>
    /// Shared by the grid helpers: Owner is the form and Values holds the values of one row.
    /// </summary>
    private sealed class RowContext
    {
        public CrawlerForm Owner;
        public string[] Values;

        /// <summary>
        /// Shows the row count minus one after the prefix text, so a grid reporting 11 rows
        /// displays 10.
        /// </summary>
        internal void UpdateCount()
        {
            Owner.countLabel2.Text = UiText.ᡨᙘ + (Owner.resultsGrid.RowCount - 1).ToString();
        }
    }

    /// <summary>
    /// Pairs a prepared row with its context, so adding the row can be posted to the form's thread
    /// as one call.
    /// </summary>
    private sealed class CellRowWriter
    {
        public DataGridViewRow Row;
        public RowContext Context;

        internal void AddRow()
        {
            Context.Owner.resultsGrid.Rows.Add(Row);
        }
    }

    private sealed class CellWriter
    {
        public int ColumnIndex;
        public RowContext Context;

        /// <summary>
        /// Maps a value index to a grid column by header name rather than by position. With
        /// ColumnIndex 3 it reads the header of grid column 2, finds that header's index in
        /// gridColumnNames and writes Values[3] into that column at currentRowIndex. Values sit one
        /// place ahead of the grid columns, so ColumnIndex must be at least 1.
        /// </summary>
        internal void WriteCell()
        {
            CrawlerForm owner = Context.Owner;
            owner.resultsGrid[owner.gridColumnNames.IndexOf(owner.resultsGrid.Columns[ColumnIndex - 1].HeaderText), owner.currentRowIndex].Value = Context.Values[ColumnIndex];
        }
    }

    /// <summary>
    /// First of several holder and action pairs that differ only in result type and in the fallback
    /// used when the task faults.
    /// </summary>
    private sealed class FocusedFrameReader
    {
        public CrawlerForm Owner;
        public string Result;
        public bool Completed;

        /// <summary>
        /// Does no work on the calling thread: it wraps the task in an action and posts it with
        /// BeginInvoke, which queues the call to the form's thread and returns at once. The form's
        /// window handle must already exist.
        /// </summary>
        internal void OnTaskCompleted(Task<string> task)
        {
            StringTaskCompletionAction action = new StringTaskCompletionAction();
            action.Parent = this;
            action.Task = task;
            Owner.BeginInvoke(new Action(action.Complete));
        }
    }

    private sealed class StringTaskCompletionAction
    {
        public Task<string> Task;
        public FocusedFrameReader Parent;

        /// <summary>
        /// Reads Result only when Exception is null, because Result on a faulted task throws; after
        /// a fault, Result keeps its earlier value. Completed is set last, so a reader that sees
        /// true finds Result already written.
        /// </summary>
        internal void Complete()
        {
            if (Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
            {
                Parent.Result = Task.Result;
            }
            Task.Dispose();
            Parent.Completed = true;
        }
    }

    private sealed class StringTaskState
    {
        public CrawlerForm Owner;
        public string Result;
        public bool Completed;

        internal void OnTaskCompleted(Task<string> task)
        {
            StringTaskAction action = new StringTaskAction();
            action.State = this;
            action.Task = task;
            Owner.BeginInvoke(new Action(action.Complete));
        }
    }

    private sealed class StringTaskAction
    {
        public Task<string> Task;
        public StringTaskState State;

        /// <summary>
        /// Same flow as StringTaskCompletionAction: copy on success, dispose, then mark Completed.
        /// </summary>
        internal void Complete()
        {
            if (Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
            {
                State.Result = Task.Result;
            }
            Task.Dispose();
            State.Completed = true;
        }
    }

    private sealed class StringTaskGate
    {
        public CrawlerForm Owner;
        public string Result;
        public bool Completed;

        internal void OnTaskCompleted(Task<string> task)
        {
            StringTaskGateAction action = new StringTaskGateAction();
            action.Gate = this;
            action.Task = task;
            Owner.BeginInvoke(new Action(action.Complete));
        }
    }

    private sealed class StringTaskGateAction
    {
        public Task<string> Task;
        public StringTaskGate Gate;

        /// <summary>
        /// Same flow again; after a fault, Gate.Result keeps its earlier value.
        /// </summary>
        internal void Complete()
        {
            if (Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
            {
                Gate.Result = Task.Result;
            }
            Task.Dispose();
            Gate.Completed = true;
        }
    }

    private sealed class BoolTaskHolder
    {
        public CrawlerForm Owner;
        public bool Result;
        public bool Completed;

        internal void OnTaskCompleted(Task<bool> task)
        {
            BoolTaskAction action = new BoolTaskAction();
            action.Holder = this;
            action.Task = task;
            Owner.BeginInvoke(new Action(action.Complete));
        }
    }

    private sealed class BoolTaskAction
    {
        public Task<bool> Task;
        public BoolTaskHolder Holder;

        /// <summary>
        /// A faulted or cancelled task yields false, so the caller cannot tell a failure from a real false
        /// result.
        /// </summary>
        internal void Complete()
        {
            if (Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
            {
                Holder.Result = Task.Result;
            }
            else
            {
                Holder.Result = false;
            }
            Task.Dispose();
            Holder.Completed = true;
        }
    }

    /// <summary>
    /// Captures Needle for a substring test on pair keys, ordinal and case-sensitive.
    /// </summary>
    private sealed class KeyFilter
    {
        public string Needle;
        public Func<KeyValuePair<string, string>, bool> Predicate;

        internal bool Matches2(KeyValuePair<string, string> keys)
        {
            return keys.Key.Contains(Needle);
        }
    }

    private sealed class FrameCountState
    {
        public CrawlerForm Owner;
        public int Result;
        public bool Completed;

        internal void OnTaskCompleted(Task<int> task)
        {
            IntTaskAction action = new IntTaskAction();
            action.Holder = this;
            action.Task = task;
            Owner.BeginInvoke(new Action(action.Complete));
        }
    }

    private sealed class IntTaskAction
    {
        public Task<int> Task;
        public FrameCountState Holder;

        /// <summary>
        /// A faulted or cancelled task yields 0, which the caller cannot tell apart from a real zero.
        /// </summary>
        internal void Complete()
        {
            if (Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
            {
                Holder.Result = Task.Result;
            }
            else
            {
                Holder.Result = 0;
            }
            Task.Dispose();
            Holder.Completed = true;
        }
    }

    private sealed class BoolTaskHolderB
    {
        public CrawlerForm Owner;
        public bool Result;
        public bool Completed;

        internal void OnTaskCompleted(Task<bool> task)
        {
            BoolTaskActionB action = new BoolTaskActionB();
            action.Holder = this;
            action.Task = task;
            Owner.BeginInvoke(new Action(action.Complete));
        }
    }

    private sealed class BoolTaskActionB
    {
        public Task<bool> Task;
        public BoolTaskHolderB Holder;

        /// <summary>
        /// Same false fallback on fault as BoolTaskAction.
        /// </summary>
        internal void Complete()
        {
            if (Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
            {
                Holder.Result = Task.Result;
            }
            else
            {
                Holder.Result = false;
            }
            Task.Dispose();
            Holder.Completed = true;
        }
    }

    private sealed class BoolTaskHolderC
    {
        public CrawlerForm Owner;
        public bool Result;
        public bool Completed;

        internal void OnTaskCompleted(Task<bool> task)
        {
            BoolTaskActionC action = new BoolTaskActionC();
            action.Holder = this;
            action.Task = task;
            Owner.BeginInvoke(new Action(action.Complete));
        }
    }

    private sealed class BoolTaskActionC
    {
        public Task<bool> Task;
        public BoolTaskHolderC Holder;

        /// <summary>
        /// Same false fallback on fault as BoolTaskAction.
        /// </summary>
        internal void Complete()
        {
            if (Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
            {
                Holder.Result = Task.Result;
            }
            else
            {
                Holder.Result = false;
            }
            Task.Dispose();
            Holder.Completed = true;
        }
    }

    private sealed class IntTaskHolderB
    {
        public CrawlerForm Owner;
        public int Result;
        public bool Completed;

        internal void OnTaskCompleted(Task<int> task)
        {
            IntTaskActionB action = new IntTaskActionB();
            action.Holder = this;
            action.Task = task;
            Owner.BeginInvoke(new Action(action.Complete));
        }
    }

    private sealed class IntTaskActionB
    {
        public Task<int> Task;
        public IntTaskHolderB Holder;

        /// <summary>
        /// Same zero fallback on fault as IntTaskAction.
        /// </summary>
        internal void Complete()
        {
            if (Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
            {
                Holder.Result = Task.Result;
            }
            else
            {
                Holder.Result = 0;
            }
            Task.Dispose();
            Holder.Completed = true;
        }
    }

    private sealed class BoolTaskHolderD
    {
        public CrawlerForm Owner;
        public bool Result;
        public bool Completed;

        internal void OnTaskCompleted(Task<bool> task)
        {
            BoolTaskActionD action = new BoolTaskActionD();
            action.Holder = this;
            action.Task = task;
            Owner.BeginInvoke(new Action(action.Complete));
        }
    }

    private sealed class BoolTaskActionD
    {
        public Task<bool> Task;
        public BoolTaskHolderD Holder;

        /// <summary>
        /// Same false fallback on fault as BoolTaskAction.
        /// </summary>
        internal void Complete()
        {
            if (Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
            {
                Holder.Result = Task.Result;
            }
            else
            {
                Holder.Result = false;
            }
            Task.Dispose();
            Holder.Completed = true;
        }
    }

    private sealed class ContainsFilter
    {
        public string Needle;

        /// <summary>
        /// True when the candidate contains Needle, with an ordinal, case-sensitive comparison.
        /// </summary>
        internal bool Matches3(string stringToCheck)
        {
            return stringToCheck.Contains(Needle);
        }
    }

    /// <summary>
    /// Works like ElapsedUpdate but writes to the second hint label, and it also has to run on the
    /// form's thread.
    /// </summary>
    private sealed class StatusUpdate
    {
        public CrawlerForm Owner;
        public string Text;

        internal void Apply()
        {
            Owner.hintLabelB.Text = Text;
        }
    }

    private sealed class PageSourceRequest
    {
        public CrawlerForm Owner;
        public string Result;
        public bool Completed;

        internal void OnTaskCompleted(Task<string> task)
        {
            StringTaskActionE action = new StringTaskActionE();
            action.Holder = this;
            action.Task = task;
            Owner.BeginInvoke(new Action(action.Complete));
        }
    }

    private sealed class StringTaskActionE
    {
        public Task<string> Task;
        public PageSourceRequest Holder;

        /// <summary>
        /// Unlike the other string actions, a faulted task sets Result to "" instead of leaving it
        /// unchanged, so readers always get a non-null string.
        /// </summary>
        internal void Complete()
        {
            if (Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
            {
                Holder.Result = Task.Result;
            }
            else
            {
                Holder.Result = "";
            }
            Task.Dispose();
            Holder.Completed = true;
        }
    }

    /// <summary>
    /// Keeps the form, a flag and four ThreadStart entry points together, so they can be passed
    /// around as one object.
    /// </summary>
    private sealed partial class FormInvokeContext
    {
        public CrawlerForm Owner;
        public bool Flag;
        public ThreadStart FirstStep;
        public ThreadStart ReloadPagesThread;
        public ThreadStart RestartScanAfterPagingThread;
        public ThreadStart FourthStep;
    }
}
