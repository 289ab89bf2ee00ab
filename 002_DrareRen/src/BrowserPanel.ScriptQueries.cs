/*
 * Drives an embedded CefSharp browser from the UI thread by running scripts on the focused frame
 * and blocking until each result arrives, and reacts to page source by starting background
 * threads. Every Query, Click and Apply helper follows one pattern. It creates a per-call
 * dispatcher holding a result and a Completed flag, seeds the result with a default, and attaches
 * the dispatcher's Dispatch as the script task's continuation. It then spins in WaitUntil, which
 * pumps Windows messages until Completed reads true. SetOptions stores the mode and scrolling
 * values that the request-handler callbacks, ScrollThroughPage and ProcessSource read. Callers see
 * the seeded false, empty string or zero whenever a script call throws inside a try.
 */
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

public partial class BrowserPanel : UserControl
{
	/// <summary>
	/// Only the Return key acts, loading the typed text through LoadUrl; other keys do nothing, and
	/// any exception from LoadUrl is swallowed.
	/// </summary>
	private void AddressBox_KeyDown(object sender, KeyEventArgs e)
	{
		try
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			LoadUrl(AddressBox.Text);
		}
		catch
		{
		}
	}

	/// <summary>
	/// The frame lookup sits inside the try here, unlike most sibling helpers, so a failure in
	/// GetFocusedFrame also ends in false rather than reaching the caller.
	/// </summary>
	private bool QueryElementExistsById(string id)
	{
		ElementExistsByIdDispatcher dispatcher = new ElementExistsByIdDispatcher();
		dispatcher.Owner = this;
		try
		{
			IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
			dispatcher.Result = false;
			dispatcher.Completed = false;
			// Dispatch runs as the script task's continuation. WaitUntil receives Completed by
			// reference, so each check reads the dispatcher's field itself and the loop ends once
			// that field is set true.
			FrameScriptExtensions.ElementExistsById(focusedFrame, id).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
			return dispatcher.Result;
		}
		catch
		{
		}
		return false;
	}

	/// <summary>
	/// The frame is fetched before the try, so an exception from GetFocusedFrame reaches the
	/// caller, while one from the script call leaves the seeded false.
	/// </summary>
	private bool QueryElementExistsByClassName(string className)
	{
		ElementExistsByClassDispatcher dispatcher = new ElementExistsByClassDispatcher();
		dispatcher.Owner = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Result = false;
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.ElementExistsByClassName(focusedFrame, className).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Result;
	}

	/// <summary>
	/// Returns false both when the IsPageLoaded script says no and when the call throws, so callers
	/// cannot tell the two cases apart.
	/// </summary>
	private bool QueryPageLoaded()
	{
		PageLoadedDispatcher dispatcher = new PageLoadedDispatcher();
		dispatcher.Owner = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Result = false;
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.IsPageLoaded(focusedFrame).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Result;
	}

	/// <summary>
	/// Returns the text the GetTextByXPath script finds, or the seeded empty string if the call
	/// throws.
	/// </summary>
	private string QueryTextByXPath(string xpath)
	{
		TextByXPathDispatcher dispatcher = new TextByXPathDispatcher();
		dispatcher.Owner = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Result = "";
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.GetTextByXPath(focusedFrame, xpath).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Result;
	}

	/// <summary>
	/// Writes value into the element matched by selector through the SetInputValue script and
	/// returns that script's bool; it returns false when the call throws.
	/// </summary>
	private bool ApplyInputValue(string selector, string value)
	{
		InputValueDispatcher dispatcher = new InputValueDispatcher();
		dispatcher.Owner = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Result = false;
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.SetInputValue(focusedFrame, selector, value).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Result;
	}

	/// <summary>
	/// Returns the script's own bool, so false covers both a click that did not happen and an
	/// exception.
	/// </summary>
	private bool ClickById(string id)
	{
		ClickByIdDispatcher dispatcher = new ClickByIdDispatcher();
		dispatcher.Owner = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Result = false;
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.TryClickById(focusedFrame, id).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Result;
	}

	private bool QueryFormSubmitted()
	{
		FormSubmittedDispatcher dispatcher = new FormSubmittedDispatcher();
		dispatcher.Owner = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Result = false;
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.IsFormSubmitted(focusedFrame).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Result;
	}

	private bool QueryDocumentState()
	{
		DocumentStateDispatcher dispatcher = new DocumentStateDispatcher();
		dispatcher.Owner = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Result = false;
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.CheckDocumentState(focusedFrame).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Result;
	}

	private bool QueryClassActive(string className)
	{
		ClassActiveDispatcher dispatcher = new ClassActiveDispatcher();
		dispatcher.Owner = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Result = false;
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.IsClassActive(focusedFrame, className).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Result;
	}

	/// <summary>
	/// Resets IsDocumentReady, then polls it every 500 ms while pumping messages, for at most 30
	/// rounds (num takes 0 to 29). The wait therefore ends after roughly 15 seconds even if the
	/// flag never turns true. Resetting first keeps a ready flag left from an earlier page from
	/// ending the wait at once. Timing out gives the caller no signal.
	/// </summary>
	private void WaitForDocumentReady()
	{
		try
		{
			IsDocumentReady = false;
			int num = 0;
			while (!IsDocumentReady && num++ < 30)
			{
				Thread.Sleep(500);
				Application.DoEvents();
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Sleeps 100 ms and calls Application.DoEvents until done reads true, for at most 300 rounds
	/// (about 30 seconds), so a script that never answers cannot hang the window. DoEvents keeps
	/// the form responsive, but other UI events, including further helper calls, can run
	/// re-entrantly inside this loop.
	/// </summary>
	private void WaitUntil(ref bool done)
	{
		try
		{
			int num = 0;
			while (!done && num++ < 300)
			{
				Thread.Sleep(100);
				Application.DoEvents();
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Returns the text of the element with the given id, or an empty string when the script call
	/// throws.
	/// </summary>
	private string QueryElementTextById(string id)
	{
		ElementTextByIdDispatcher dispatcher = new ElementTextByIdDispatcher();
		dispatcher.Owner = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Result = "";
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.GetElementTextById(focusedFrame, id).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Result;
	}

	/// <summary>
	/// Returns the value of the element with the given id rather than its text; it is empty when
	/// the call throws.
	/// </summary>
	private string QueryElementValueById(string id)
	{
		ElementValueByIdDispatcher dispatcher = new ElementValueByIdDispatcher();
		dispatcher.Owner = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Result = "";
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.GetElementValueById(focusedFrame, id).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Result;
	}

	/// <summary>
	/// Returns the text of the first element with the given tag name as reported by
	/// GetFirstTagText.
	/// </summary>
	private string QueryFirstTagText(string tag)
	{
		FirstTagTextDispatcher dispatcher = new FirstTagTextDispatcher();
		dispatcher.Owner = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Result = "";
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.GetFirstTagText(focusedFrame, tag).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Result;
	}

	private string QueryActiveElementId()
	{
		ActiveElementIdDispatcher dispatcher = new ActiveElementIdDispatcher();
		dispatcher.Owner = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Result = "";
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.GetActiveElementId(focusedFrame).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Result;
	}

	/// <summary>
	/// Has no try block, unlike its neighbours, so exceptions from the frame lookup or
	/// TryClickNestedTag propagate to the caller instead of becoming false.
	/// </summary>
	private bool ClickNestedTag(string content, string selector, string tag)
	{
		ClickNestedTagDispatcher dispatcher = new ClickNestedTagDispatcher();
		dispatcher.Owner = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Result = false;
		dispatcher.Completed = false;
		FrameScriptExtensions.TryClickNestedTag(focusedFrame, content, selector, tag).ContinueWith(dispatcher.Dispatch);
		WaitUntil(ref dispatcher.Completed);
		return dispatcher.Result;
	}

	/// <summary>
	/// Scrolls the focused frame by the given pixel count through ScrollByPixels and returns the
	/// script's bool, or false if the call throws.
	/// </summary>
	private bool ScrollBy(int pixels)
	{
		ScrollByDispatcher dispatcher = new ScrollByDispatcher();
		dispatcher.Owner = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Result = false;
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.ScrollByPixels(focusedFrame, pixels).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Result;
	}

	/// <summary>
	/// Starts SourceLoadStateMachine with this panel and returns its builder's task. State -1 marks
	/// the machine as not yet started. Builder.Start runs its first step synchronously on the
	/// calling thread, and the returned task completes when the machine sets a result or exception
	/// on the builder.
	/// </summary>
	public Task<string> LoadSourceAsync()
	{
		SourceLoadStateMachine stateMachine = default(SourceLoadStateMachine);
		stateMachine.Builder = AsyncTaskMethodBuilder<string>.Create();
		stateMachine.Panel = this;
		stateMachine.State = -1;
		stateMachine.Builder.Start(ref stateMachine);
		return stateMachine.Builder.Task;
	}

	/// <summary>
	/// Blocks, pumping messages, until the continuation attached to LoadSourceAsync's task is
	/// dispatched. The GetFocusedFrame result is discarded, so that call matters only for an
	/// exception it may throw, which the catch absorbs.
	/// </summary>
	private string LoadSource()
	{
		TextResultDispatcher dispatcher = new TextResultDispatcher();
		dispatcher.Panel = this;
		try
		{
			WebBrowserExtensions.GetFocusedFrame(Browser);
			dispatcher.Completed = false;
			LoadSourceAsync().ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return "";
	}

	/// <summary>
	/// Uses the same start-up sequence as LoadSourceAsync, but for TextLoadStateMachine.
	/// </summary>
	public Task<string> LoadTextAsync()
	{
		TextLoadStateMachine stateMachine = default(TextLoadStateMachine);
		stateMachine.Builder = AsyncTaskMethodBuilder<string>.Create();
		stateMachine.Panel = this;
		stateMachine.State = -1;
		stateMachine.Builder.Start(ref stateMachine);
		return stateMachine.Builder.Task;
	}

	/// <summary>
	/// Blocking wrapper over LoadTextAsync that returns the dispatcher's Value, empty if the call
	/// throws. The frame lookup sits outside the try, so its exceptions reach the caller.
	/// </summary>
	private string LoadText()
	{
		StringResultDispatcher dispatcher = new StringResultDispatcher();
		dispatcher.Panel = this;
		WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Completed = false;
		dispatcher.Value = "";
		try
		{
			LoadTextAsync().ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Value;
	}

	private string QueryTextByClass(string className)
	{
		StringFallbackDispatcher dispatcher = new StringFallbackDispatcher();
		dispatcher.Panel = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Value = "";
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.GetTextByClass(focusedFrame, className).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Value;
	}

	/// <summary>
	/// Returns whether HasElementWithClass reports an element with the class; false also when the
	/// call throws.
	/// </summary>
	private bool QueryHasElementWithClass(string className)
	{
		BoolResultDispatcher dispatcher = new BoolResultDispatcher();
		dispatcher.Panel = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Value = false;
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.HasElementWithClass(focusedFrame, className).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Value;
	}

	/// <summary>
	/// Clicks the node matched by xpath and returns the script's bool, with false on exception.
	/// </summary>
	private bool ClickXPath(string xpath)
	{
		BoolFlagDispatcher dispatcher = new BoolFlagDispatcher();
		dispatcher.Panel = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Value = false;
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.TryClickXPath(focusedFrame, xpath).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Value;
	}

	/// <summary>
	/// Stores options in fields whose names differ from the parameters: email goes to
	/// IsMergeEnabled, img to IsCaptured, scroll to IsWaitingForPage and website to Mode, the mode
	/// (1, 2 or 3) that the resource callbacks and ProcessSource branch on. ScrollStep and
	/// ScrollDelay set ScrollThroughPage's step and pause.
	/// </summary>
	public void SetOptions(bool email, bool img, bool scroll, int scrollStep, int scrollDelay, int website)
	{
		try
		{
			IsMergeEnabled = email;
			IsCaptured = img;
			IsWaitingForPage = scroll;
			ScrollStep = scrollStep;
			ScrollDelay = scrollDelay;
			Mode = website;
		}
		catch
		{
		}
	}

	/// <summary>
	/// Returns the CountElements script result, or 0 when the call throws; ScrollThroughPage treats
	/// any count of 0 or less as absent.
	/// </summary>
	private int QueryElementCount()
	{
		IntResultDispatcher dispatcher = new IntResultDispatcher();
		dispatcher.Panel = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Value = 0;
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.CountElements(focusedFrame).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Value;
	}

	/// <summary>
	/// Scrolls in steps of ScrollStep up to a limit taken from QueryElementCount, or up to 1000
	/// when that count is not positive. Each step runs a script built from
	/// UiText.ScrollScriptPrefix, the new position and UiText.ScrollScriptSuffix, then waits about
	/// ScrollDelay milliseconds. ScrollStep must be positive for the position to grow toward the
	/// limit.
	/// </summary>
	private void ScrollThroughPage()
	{
		Host.UpdateStatusBar(UiText.ScrollingStatus);
		int num = QueryElementCount();
		int num2 = 0;
		int value = 1000;
		if (num > 0)
		{
			value = num;
		}
		// num2 is always 0 here, so the start position is ScrollStep, and no script is ever sent
		// for that start value itself. For example, with count 0 and ScrollStep 250, the limit is
		// 1000 and the start is 250. Scripts then run for 500, 750 and 1000, after which 1000 <
		// 1000 fails and the loop stops.
		int num3 = ((num2 > 0) ? (num2 + ScrollStep) : ScrollStep);
		while (num3 < value)
		{
			int num4 = num3;
			num3 = num4 + ScrollStep;
			WebBrowserExtensions.ExecuteScriptAsync(Browser, UiText.ScrollScriptPrefix + num3.ToString() + UiText.ScrollScriptSuffix);
			// Pauses in 10 ms slices while pumping messages. With ScrollDelay 300 that is 30
			// slices; a value of 0 or less skips the pause entirely.
			for (num4 = 0; num4 < ScrollDelay; num4 += 10)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}
		// After the last step, IsPageLoaded is cleared and the status line is emptied.
		IsPageLoaded = false;
		Host.UpdateStatusBar("");
	}

	private string QueryLocationHash()
	{
		TextValueDispatcher dispatcher = new TextValueDispatcher();
		dispatcher.Panel = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Value = "";
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.GetLocationHash(focusedFrame).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Value;
	}

	/// <summary>
	/// Returns whatever string the GetCookieString script yields, or empty on exception.
	/// </summary>
	private string QueryCookieString()
	{
		TextCacheDispatcher dispatcher = new TextCacheDispatcher();
		dispatcher.Panel = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Value = "";
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.GetCookieString(focusedFrame).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Value;
	}

	private string QueryBodyText()
	{
		TextSourceDispatcher dispatcher = new TextSourceDispatcher();
		dispatcher.Panel = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Value = "";
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.GetBodyText(focusedFrame).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Value;
	}

	/// <summary>
	/// The dispatcher type's name does not decide the content; the value comes from the GetPageUrl
	/// script.
	/// </summary>
	private string QueryPageUrl()
	{
		TextTitleDispatcher dispatcher = new TextTitleDispatcher();
		dispatcher.Panel = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Value = "";
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.GetPageUrl(focusedFrame).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Value;
	}

	/// <summary>
	/// The value comes from GetPageLanguage, whatever the dispatcher's name suggests.
	/// </summary>
	private string QueryPageLanguage()
	{
		UrlDispatcher dispatcher = new UrlDispatcher();
		dispatcher.Panel = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Value = "";
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.GetPageLanguage(focusedFrame).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Value;
	}

	private string QueryDocumentTitle()
	{
		HtmlDispatcher dispatcher = new HtmlDispatcher();
		dispatcher.Panel = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Value = "";
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.GetDocumentTitle(focusedFrame).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Value;
	}

	private string QueryUserAgent()
	{
		TextBodyDispatcher dispatcher = new TextBodyDispatcher();
		dispatcher.Panel = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Value = "";
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.GetUserAgent(focusedFrame).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Value;
	}

	private string QueryStorageKey()
	{
		TextLinkDispatcher dispatcher = new TextLinkDispatcher();
		dispatcher.Panel = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Value = "";
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.GetStorageKey(focusedFrame).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Value;
	}

	private string QueryViewportSize()
	{
		TextHeaderDispatcher dispatcher = new TextHeaderDispatcher();
		dispatcher.Panel = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Value = "";
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.GetViewportSize(focusedFrame).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Value;
	}

	private string QueryScrollPosition()
	{
		TextFooterDispatcher dispatcher = new TextFooterDispatcher();
		dispatcher.Panel = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Value = "";
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.GetScrollPosition(focusedFrame).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Value;
	}

	private string QuerySelectionRange()
	{
		TextAddressDispatcher dispatcher = new TextAddressDispatcher();
		dispatcher.Panel = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Value = "";
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.GetSelectionRange(focusedFrame).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Value;
	}

	/// <summary>
	/// Has no try block, so exceptions from the frame lookup or GetElementByAttribute reach the
	/// caller rather than producing an empty string.
	/// </summary>
	private string QueryElementByAttribute(string attribute, string value)
	{
		TextNameDispatcher dispatcher = new TextNameDispatcher();
		dispatcher.Panel = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Value = "";
		dispatcher.Completed = false;
		FrameScriptExtensions.GetElementByAttribute(focusedFrame, attribute, value).ContinueWith(dispatcher.Dispatch);
		WaitUntil(ref dispatcher.Completed);
		return dispatcher.Value;
	}

	private string QueryAttributeByClass(string className)
	{
		TextLabelDispatcher dispatcher = new TextLabelDispatcher();
		dispatcher.Panel = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Value = "";
		dispatcher.Completed = false;
		try
		{
			FrameScriptExtensions.GetAttributeByClass(focusedFrame, className).ContinueWith(dispatcher.Dispatch);
			WaitUntil(ref dispatcher.Completed);
		}
		catch
		{
		}
		return dispatcher.Value;
	}

	/// <summary>
	/// Like QueryElementByAttribute, lets exceptions from the frame lookup or script call
	/// propagate.
	/// </summary>
	private string QueryTextByClassAndTag(string className, string tag)
	{
		TextCaptionDispatcher dispatcher = new TextCaptionDispatcher();
		dispatcher.Panel = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(Browser);
		dispatcher.Value = "";
		dispatcher.Completed = false;
		FrameScriptExtensions.GetTextByClassAndTag(focusedFrame, className, tag).ContinueWith(dispatcher.Dispatch);
		WaitUntil(ref dispatcher.Completed);
		return dispatcher.Value;
	}

	/// <summary>
	/// Returning false lets every navigation go ahead unchanged.
	/// </summary>
	public bool OnBeforeBrowse(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
	{
		return false;
	}

	/// <summary>
	/// Returning false leaves tab-open requests to CefSharp's default handling.
	/// </summary>
	public bool OnOpenUrlFromTab(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl, WindowOpenDisposition targetDisposition, bool userGesture)
	{
		return false;
	}

	/// <summary>
	/// Disposes the callback without continuing it and returns false. In CefSharp's request-handler
	/// contract, that cancels a request that hits a certificate error.
	/// </summary>
	public bool OnCertificateError(IWebBrowser browserControl, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback)
	{
		try
		{
			callback.Dispose();
		}
		catch
		{
		}
		return false;
	}

	public void OnPluginCrashed(IWebBrowser browserControl, IBrowser browser, string pluginPath)
	{
	}

	/// <summary>
	/// In modes 1 and 2, every resource request triggers a fetch of the main frame's source through
	/// a new SourceVisitor built with this panel, so one page's source may be read many times.
	/// Returning CefReturnValue.Continue lets the request proceed immediately; the callback is only
	/// disposed.
	/// </summary>
	public CefReturnValue OnBeforeResourceLoad(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback)
	{
		try
		{
			if (Mode == 1 || Mode == 2)
			{
				SourceVisitor visitor = new SourceVisitor(this);
				WebBrowserExtensions.GetMainFrame(browserControl).GetSource(visitor);
			}
			callback.Dispose();
		}
		catch
		{
		}
		return CefReturnValue.Continue;
	}

	/// <summary>
	/// Returning false leaves client-certificate selection to the default behaviour; the callback
	/// is disposed unused.
	/// </summary>
	public bool OnSelectClientCertificate(IWebBrowser browserControl, IBrowser browser, bool isProxy, string host, int port, X509Certificate2Collection certificates, ISelectClientCertificateCallback callback)
	{
		try
		{
			callback.Dispose();
		}
		catch
		{
		}
		return false;
	}

	public void OnRenderProcessTerminated(IWebBrowser browserControl, IBrowser browser, CefTerminationStatus status)
	{
	}

	/// <summary>
	/// Returning false denies the storage quota request; the callback is disposed without being
	/// invoked.
	/// </summary>
	public bool OnQuotaRequest(IWebBrowser browserControl, IBrowser browser, string originUrl, long newSize, IRequestCallback callback)
	{
		try
		{
			callback.Dispose();
		}
		catch
		{
		}
		return false;
	}

	public void OnResourceRedirect(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response, ref string newUrl)
	{
	}

	/// <summary>
	/// Returning false means no external protocol handler is launched for the URL.
	/// </summary>
	public bool OnProtocolExecution(IWebBrowser browserControl, IBrowser browser, string url)
	{
		return false;
	}

	public void OnRenderViewReady(IWebBrowser browserControl, IBrowser browser)
	{
	}

	/// <summary>
	/// Repeats OnBeforeResourceLoad's source fetch on each response in modes 1 and 2. Returning
	/// false lets the response through unchanged.
	/// </summary>
	public bool OnResourceResponse(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response)
	{
		try
		{
			if (Mode == 1 || Mode == 2)
			{
				SourceVisitor visitor = new SourceVisitor(this);
				WebBrowserExtensions.GetMainFrame(browserControl).GetSource(visitor);
			}
		}
		catch
		{
		}
		return false;
	}

	/// <summary>
	/// Acts only in modes 1, 2 and 3, and does nothing while SendProfileToClient is
	/// true. Despite its name, request.Url carries the whole decoded source text, which is matched
	/// by prefix and substring against UiText markers. Each match starts a background thread on a
	/// method of the shared NavigationRequester. Every exception is swallowed, so a failed match or
	/// thread start ends processing quietly.
	/// </summary>
	public void ProcessSource(string Data)
	{
		NavigationRequester request = new NavigationRequester();
		request.Panel = this;
		try
		{
			if (Mode != 1 && Mode != 2 && Mode != 3)
			{
				return;
			}
			if (SendProfileToClient)
			{
				return;
			}
			// HtmlDecode turns character entities back into characters, so the StartsWith and
			// Contains checks below see plain text.
			request.Url = System.Net.WebUtility.HtmlDecode(Data);
			// When _degbug is 2, any source longer than 1000 characters is written out. When it is
			// 3, only sources that match one of the branches below are written.
			if (_degbug == 2 && request.Url.Length > 1000)
			{
				DebugLog.WriteText(request.Url);
			}
			// This check runs in every active mode before the mode branches, so one source can
			// both be appended and start a thread.
			if (IsMergeEnabled && request.Url.StartsWith(UiText.ClientEmailAtt))
			{
				AppendLinks(request.Url);
			}
			// In mode 3, a matching source is kept in RequestBuffer and overwrites any earlier
			// one.
			if (Mode == 3 && request.Url.StartsWith(UiText.ClientEmailByExtAtt))
			{
				RequestBuffer = request.Url;
			}
			// In mode 1, the first branch starts work only when IsValidJson accepts the text. The
			// else branch starts OpenText without that check. Only the first branch that matches
			// runs.
			if (Mode == 1)
			{
				if (request.Url.StartsWith(UiText.ClientUrlAtt) || request.Url.Contains(UiText.ClientProcessClick) || (request.Url.StartsWith(UiText.ClientInfo) && request.Url.Contains(UiText.ClientProNameTagged)))
				{
					if (_degbug == 3)
					{
						DebugLog.WriteText(request.Url);
					}
					if (IsValidJson(request.Url))
					{
						LoaderThread = new Thread(request.NavigateToUrl);
						LoaderThread.Start();
						// LoaderThread is overwritten here, so afterwards it refers only to the
						// OpenFile thread, while the NavigateToUrl thread keeps running
						// unreferenced on the same request.
						LoaderThread = new Thread(request.OpenFile);
						LoaderThread.Start();
					}
				}
				else if (request.Url.Contains(UiText.ClientImgAtt) || request.Url.Contains(UiText.ClientImgDataUrlAtt) || request.Url.Contains(UiText.ClientProfileUrlAtt))
				{
					if (_degbug == 3)
					{
						DebugLog.WriteText(request.Url);
					}
					LoaderThread = new Thread(request.OpenText);
					LoaderThread.Start();
				}
			}
			else if (Mode == 3)
			{
				// Mode 3 branches are tried in order and only the first match starts work:
				// ReloadPage, then ReloadPageAgain, then the delayed request.
				if (request.Url.StartsWith(UiText.ClientUrlAttTagged) && request.Url.Contains(UiText.FromSmt))
				{
					LoaderThread = new Thread(request.ReloadPage);
					LoaderThread.Start();
				}
				else if (request.Url.StartsWith(UiText.ClientInfoStart) && (request.Url.Contains(UiText.ClientProName) || request.Url.Contains(UiText.ClientProNamePhp)))
				{
					LoaderThread = new Thread(request.ReloadPageAgain);
					LoaderThread.Start();
				}
				else if (((request.Url.StartsWith(UiText.ClientImgAttStart) || request.Url.StartsWith(UiText.ClientImgDataUrlAttStart)) && request.Url.Contains(UiText.ClientCName)) || (request.Url.StartsWith(UiText.ClientUrlAttStart) && request.Url.Contains(UiText.ClientEmailAttPart)) || (request.Url.StartsWith(UiText.ClientImgStart) && (request.Url.Contains(UiText.ClientImgAttPart) || request.Url.Contains(UiText.ClientImgDataUrlAttPart)) && (request.Url.Contains(UiText.ClientInfoPart) || request.Url.Contains(UiText.ClientCNamePart)) && request.Url.Contains(UiText.ClientTitlePart) && request.Url.Contains(UiText.ClientExtraPart)))
				{
					// Wraps the same request with a Delay that Execute reads. Delay stays 0 unless
					// the source matches the report markers just below, which set it to 2.
					NavigationDelayRequest delayRequest = new NavigationDelayRequest();
					delayRequest.Request = request;
					delayRequest.Delay = 0;
					if (_degbug == 3)
					{
						DebugLog.WriteText(delayRequest.Request.Url);
					}
					if (delayRequest.Request.Url.StartsWith(UiText.ClientImgReportStart) && delayRequest.Request.Url.Contains(UiText.ClientReport))
					{
						delayRequest.Delay = 2;
					}
					// As in mode 1, the delayed request starts only when IsValidJson accepts the
					// decoded text.
					if (IsValidJson(delayRequest.Request.Url))
					{
						LoaderThread = new Thread(delayRequest.Execute);
						LoaderThread.Start();
					}
				}
			}
			else if (Mode == 2 && request.Url.Contains(UiText.ClientOpenUrl))
			{
				if (_degbug == 3)
				{
					DebugLog.WriteText(request.Url);
				}
				// In mode 2, only sources containing UiText.ClientOpenUrl reach this point, and
				// they start OpenPage with no JSON check.
				LoaderThread = new Thread(request.OpenPage);
				LoaderThread.Start();
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Returning true here and in CanSetCookie lets every request read and store cookies.
	/// </summary>
	public bool CanGetCookies(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request)
	{
		return true;
	}

	public bool CanSetCookie(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, Cookie cookie)
	{
		return true;
	}
}
