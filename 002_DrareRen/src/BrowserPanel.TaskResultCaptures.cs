public partial class BrowserPanel : System.Windows.Forms.UserControl {
    private sealed class BoolTaskCapture {
        public System.Threading.Tasks.Task<bool> Task;

        public BrowserPanel.ScrollByDispatcher Target;

        public BoolTaskCapture() {
        }

        internal void Complete() {
            if ((this.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)) {
                this.Target.Result = this.Task.Result;
            }
            else {
                this.Target.Result = false;
            }
            this.Task.Dispose();
            this.Target.Completed = true;
        }
    }

    private sealed class TextResultDispatcher {
        public BrowserPanel Panel;

        public bool Completed;

        public TextResultDispatcher() {
        }

        internal void Dispatch(System.Threading.Tasks.Task<string> task) {
            BrowserPanel.TextResultApplier applier = new BrowserPanel.TextResultApplier();
            applier.Parent = this;
            applier.Task = task;
            this.Panel.BeginInvoke(new System.Action(applier.Apply));
        }
    }

    private sealed class TextResultApplier {
        public System.Threading.Tasks.Task<string> Task;

        public BrowserPanel.TextResultDispatcher Parent;

        public TextResultApplier() {
        }

        internal void Apply() {
            if ((this.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)) {
                this.Parent.Panel.ResponseBuffer = this.Task.Result;
            }
            else {
                if (((this.Parent.Panel.ResponseBuffer != null) 
                            && (this.Parent.Panel.ResponseBuffer != ""))) {
                    this.Parent.Panel.ResponseBuffer = "";
                }
            }
            this.Task.Dispose();
            this.Parent.Completed = true;
        }
    }

    private sealed class StringResultDispatcher {
        public BrowserPanel Panel;

        public string Value;

        public bool Completed;

        public StringResultDispatcher() {
        }

        internal void Dispatch(System.Threading.Tasks.Task<string> task) {
            BrowserPanel.StringResultApplier applier = new BrowserPanel.StringResultApplier();
            applier.Parent = this;
            applier.Task = task;
            this.Panel.BeginInvoke(new System.Action(applier.Apply));
        }
    }

    private sealed class StringResultApplier {
        public System.Threading.Tasks.Task<string> Task;

        public BrowserPanel.StringResultDispatcher Parent;

        public StringResultApplier() {
        }

        internal void Apply() {
            if ((this.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)) {
                this.Parent.Value = this.Task.Result;
            }
            else {
                if (((this.Parent.Value != null) 
                            && (this.Parent.Value != ""))) {
                    this.Parent.Value = "";
                }
            }
            this.Task.Dispose();
            this.Parent.Completed = true;
        }
    }

    private sealed class StringFallbackDispatcher {
        public BrowserPanel Panel;

        public string Value;

        public bool Completed;

        public StringFallbackDispatcher() {
        }

        internal void Dispatch(System.Threading.Tasks.Task<string> task) {
            BrowserPanel.StringFallbackApplier applier = new BrowserPanel.StringFallbackApplier();
            applier.Parent = this;
            applier.Task = task;
            this.Panel.BeginInvoke(new System.Action(applier.Apply));
        }
    }

    private sealed class StringFallbackApplier {
        public System.Threading.Tasks.Task<string> Task;

        public BrowserPanel.StringFallbackDispatcher Parent;

        public StringFallbackApplier() {
        }

        internal void Apply() {
            if ((this.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)) {
                this.Parent.Value = this.Task.Result;
            }
            else {
                this.Parent.Value = "";
            }
            this.Task.Dispose();
            this.Parent.Completed = true;
        }
    }

    private sealed class BoolResultDispatcher {
        public BrowserPanel Panel;

        public bool Value;

        public bool Completed;

        public BoolResultDispatcher() {
        }

        internal void Dispatch(System.Threading.Tasks.Task<bool> task) {
            BrowserPanel.BoolResultApplier applier = new BrowserPanel.BoolResultApplier();
            applier.Parent = this;
            applier.Task = task;
            this.Panel.BeginInvoke(new System.Action(applier.Apply));
        }
    }

    private sealed class BoolResultApplier {
        public System.Threading.Tasks.Task<bool> Task;

        public BrowserPanel.BoolResultDispatcher Parent;

        public BoolResultApplier() {
        }

        internal void Apply() {
            if ((this.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)) {
                this.Parent.Value = this.Task.Result;
            }
            else {
                this.Parent.Value = false;
            }
            this.Task.Dispose();
            this.Parent.Completed = true;
        }
    }

    private sealed class BoolFlagDispatcher {
        public BrowserPanel Panel;

        public bool Value;

        public bool Completed;

        public BoolFlagDispatcher() {
        }

        internal void Dispatch(System.Threading.Tasks.Task<bool> task) {
            BrowserPanel.BoolFlagApplier applier = new BrowserPanel.BoolFlagApplier();
            applier.Parent = this;
            applier.Task = task;
            this.Panel.BeginInvoke(new System.Action(applier.Apply));
        }
    }

    private sealed class BoolFlagApplier {
        public System.Threading.Tasks.Task<bool> Task;

        public BrowserPanel.BoolFlagDispatcher Parent;

        public BoolFlagApplier() {
        }

        internal void Apply() {
            if ((this.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)) {
                this.Parent.Value = this.Task.Result;
            }
            else {
                this.Parent.Value = false;
            }
            this.Task.Dispose();
            this.Parent.Completed = true;
        }
    }

    private sealed class IntResultDispatcher {
        public BrowserPanel Panel;

        public int Value;

        public bool Completed;

        public IntResultDispatcher() {
        }

        internal void Dispatch(System.Threading.Tasks.Task<int> task) {
            BrowserPanel.IntResultApplier applier = new BrowserPanel.IntResultApplier();
            applier.Parent = this;
            applier.Task = task;
            this.Panel.BeginInvoke(new System.Action(applier.Apply));
        }
    }

    private sealed class IntResultApplier {
        public System.Threading.Tasks.Task<int> Task;

        public BrowserPanel.IntResultDispatcher Parent;

        public IntResultApplier() {
        }

        internal void Apply() {
            if ((this.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)) {
                this.Parent.Value = this.Task.Result;
            }
            else {
                this.Parent.Value = 0;
            }
            this.Task.Dispose();
            this.Parent.Completed = true;
        }
    }

    private sealed class TextValueDispatcher {
        public BrowserPanel Panel;

        public string Value;

        public bool Completed;

        public TextValueDispatcher() {
        }

        internal void Dispatch(System.Threading.Tasks.Task<string> task) {
            BrowserPanel.TextValueApplier applier = new BrowserPanel.TextValueApplier();
            applier.Parent = this;
            applier.Task = task;
            this.Panel.BeginInvoke(new System.Action(applier.Apply));
        }
    }

    private sealed class TextValueApplier {
        public System.Threading.Tasks.Task<string> Task;

        public BrowserPanel.TextValueDispatcher Parent;

        public TextValueApplier() {
        }

        internal void Apply() {
            if ((this.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)) {
                this.Parent.Value = this.Task.Result;
            }
            this.Task.Dispose();
            this.Parent.Completed = true;
        }
    }

    private sealed class TextCacheDispatcher {
        public BrowserPanel Panel;

        public string Value;

        public bool Completed;

        public TextCacheDispatcher() {
        }

        internal void Dispatch(System.Threading.Tasks.Task<string> task) {
            BrowserPanel.TextCacheApplier applier = new BrowserPanel.TextCacheApplier();
            applier.Parent = this;
            applier.Task = task;
            this.Panel.BeginInvoke(new System.Action(applier.Apply));
        }
    }

    private sealed class TextCacheApplier {
        public System.Threading.Tasks.Task<string> Task;

        public BrowserPanel.TextCacheDispatcher Parent;

        public TextCacheApplier() {
        }

        internal void Apply() {
            if ((this.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)) {
                this.Parent.Value = this.Task.Result;
            }
            this.Task.Dispose();
            this.Parent.Completed = true;
        }
    }

    private sealed class TextSourceDispatcher {
        public BrowserPanel Panel;

        public string Value;

        public bool Completed;

        public TextSourceDispatcher() {
        }

        internal void Dispatch(System.Threading.Tasks.Task<string> task) {
            BrowserPanel.TextSourceApplier applier = new BrowserPanel.TextSourceApplier();
            applier.Parent = this;
            applier.Task = task;
            this.Panel.BeginInvoke(new System.Action(applier.Apply));
        }
    }

    private sealed class TextSourceApplier {
        public System.Threading.Tasks.Task<string> Task;

        public BrowserPanel.TextSourceDispatcher Parent;

        public TextSourceApplier() {
        }

        internal void Apply() {
            if ((this.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)) {
                this.Parent.Value = this.Task.Result;
            }
            this.Task.Dispose();
            this.Parent.Completed = true;
        }
    }

    private sealed class TextTitleDispatcher {
        public BrowserPanel Panel;

        public string Value;

        public bool Completed;

        public TextTitleDispatcher() {
        }

        internal void Dispatch(System.Threading.Tasks.Task<string> task) {
            BrowserPanel.TextTitleApplier applier = new BrowserPanel.TextTitleApplier();
            applier.Parent = this;
            applier.Task = task;
            this.Panel.BeginInvoke(new System.Action(applier.Apply));
        }
    }

    private sealed class TextTitleApplier {
        public System.Threading.Tasks.Task<string> Task;

        public BrowserPanel.TextTitleDispatcher Parent;

        public TextTitleApplier() {
        }

        internal void Apply() {
            if ((this.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)) {
                this.Parent.Value = this.Task.Result;
            }
            this.Task.Dispose();
            this.Parent.Completed = true;
        }
    }

    private sealed class UrlDispatcher {
        public BrowserPanel Panel;

        public string Value;

        public bool Completed;

        public UrlDispatcher() {
        }

        internal void Dispatch(System.Threading.Tasks.Task<string> task) {
            BrowserPanel.UrlApplier applier = new BrowserPanel.UrlApplier();
            applier.Parent = this;
            applier.Task = task;
            this.Panel.BeginInvoke(new System.Action(applier.Apply));
        }
    }

    private sealed class UrlApplier {
        public System.Threading.Tasks.Task<string> Task;

        public BrowserPanel.UrlDispatcher Parent;

        public UrlApplier() {
        }

        internal void Apply() {
            if ((this.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)) {
                this.Parent.Value = this.Task.Result;
            }
            this.Task.Dispose();
            this.Parent.Completed = true;
        }
    }

    private sealed class HtmlDispatcher {
        public BrowserPanel Panel;

        public string Value;

        public bool Completed;

        public HtmlDispatcher() {
        }

        internal void Dispatch(System.Threading.Tasks.Task<string> task) {
            BrowserPanel.HtmlApplier applier = new BrowserPanel.HtmlApplier();
            applier.Parent = this;
            applier.Task = task;
            this.Panel.BeginInvoke(new System.Action(applier.Apply));
        }
    }

    private sealed class HtmlApplier {
        public System.Threading.Tasks.Task<string> Task;

        public BrowserPanel.HtmlDispatcher Parent;

        public HtmlApplier() {
        }

        internal void Apply() {
            if ((this.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)) {
                this.Parent.Value = this.Task.Result;
            }
            this.Task.Dispose();
            this.Parent.Completed = true;
        }
    }

    private sealed class TextBodyDispatcher {
        public BrowserPanel Panel;

        public string Value;

        public bool Completed;

        public TextBodyDispatcher() {
        }

        internal void Dispatch(System.Threading.Tasks.Task<string> task) {
            BrowserPanel.TextBodyApplier applier = new BrowserPanel.TextBodyApplier();
            applier.Parent = this;
            applier.Task = task;
            this.Panel.BeginInvoke(new System.Action(applier.Apply));
        }
    }

    private sealed class TextBodyApplier {
        public System.Threading.Tasks.Task<string> Task;

        public BrowserPanel.TextBodyDispatcher Parent;

        public TextBodyApplier() {
        }

        internal void Apply() {
            if ((this.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)) {
                this.Parent.Value = this.Task.Result;
            }
            this.Task.Dispose();
            this.Parent.Completed = true;
        }
    }

    private sealed class TextLinkDispatcher {
        public BrowserPanel Panel;

        public string Value;

        public bool Completed;

        public TextLinkDispatcher() {
        }

        internal void Dispatch(System.Threading.Tasks.Task<string> task) {
            BrowserPanel.TextLinkApplier applier = new BrowserPanel.TextLinkApplier();
            applier.Parent = this;
            applier.Task = task;
            this.Panel.BeginInvoke(new System.Action(applier.Apply));
        }
    }

    private sealed class TextLinkApplier {
        public System.Threading.Tasks.Task<string> Task;

        public BrowserPanel.TextLinkDispatcher Parent;

        public TextLinkApplier() {
        }

        internal void Apply() {
            if ((this.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)) {
                this.Parent.Value = this.Task.Result;
            }
            this.Task.Dispose();
            this.Parent.Completed = true;
        }
    }

    private sealed class TextHeaderDispatcher {
        public BrowserPanel Panel;

        public string Value;

        public bool Completed;

        public TextHeaderDispatcher() {
        }

        internal void Dispatch(System.Threading.Tasks.Task<string> task) {
            BrowserPanel.TextHeaderApplier applier = new BrowserPanel.TextHeaderApplier();
            applier.Parent = this;
            applier.Task = task;
            this.Panel.BeginInvoke(new System.Action(applier.Apply));
        }
    }

    private sealed class TextHeaderApplier {
        public System.Threading.Tasks.Task<string> Task;

        public BrowserPanel.TextHeaderDispatcher Parent;

        public TextHeaderApplier() {
        }

        internal void Apply() {
            if ((this.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)) {
                this.Parent.Value = this.Task.Result;
            }
            this.Task.Dispose();
            this.Parent.Completed = true;
        }
    }

    private sealed class TextFooterDispatcher {
        public BrowserPanel Panel;

        public string Value;

        public bool Completed;

        public TextFooterDispatcher() {
        }

        internal void Dispatch(System.Threading.Tasks.Task<string> task) {
            BrowserPanel.TextFooterApplier applier = new BrowserPanel.TextFooterApplier();
            applier.Parent = this;
            applier.Task = task;
            this.Panel.BeginInvoke(new System.Action(applier.Apply));
        }
    }

    private sealed class TextFooterApplier {
        public System.Threading.Tasks.Task<string> Task;

        public BrowserPanel.TextFooterDispatcher Parent;

        public TextFooterApplier() {
        }

        internal void Apply() {
            if ((this.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)) {
                this.Parent.Value = this.Task.Result;
            }
            this.Task.Dispose();
            this.Parent.Completed = true;
        }
    }

    private sealed class TextAddressDispatcher {
        public BrowserPanel Panel;

        public string Value;

        public bool Completed;

        public TextAddressDispatcher() {
        }

        internal void Dispatch(System.Threading.Tasks.Task<string> task) {
            BrowserPanel.TextAddressApplier applier = new BrowserPanel.TextAddressApplier();
            applier.Parent = this;
            applier.Task = task;
            this.Panel.BeginInvoke(new System.Action(applier.Apply));
        }
    }

    private sealed class TextAddressApplier {
        public System.Threading.Tasks.Task<string> Task;

        public BrowserPanel.TextAddressDispatcher Parent;

        public TextAddressApplier() {
        }

        internal void Apply() {
            if ((this.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)) {
                this.Parent.Value = this.Task.Result;
            }
            this.Task.Dispose();
            this.Parent.Completed = true;
        }
    }

    private sealed class TextNameDispatcher {
        public BrowserPanel Panel;

        public string Value;

        public bool Completed;

        public TextNameDispatcher() {
        }

        internal void Dispatch(System.Threading.Tasks.Task<string> task) {
            BrowserPanel.TextNameApplier applier = new BrowserPanel.TextNameApplier();
            applier.Parent = this;
            applier.Task = task;
            this.Panel.BeginInvoke(new System.Action(applier.Apply));
        }
    }

    private sealed class TextNameApplier {
        public System.Threading.Tasks.Task<string> Task;

        public BrowserPanel.TextNameDispatcher Parent;

        public TextNameApplier() {
        }

        internal void Apply() {
            if ((this.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)) {
                this.Parent.Value = this.Task.Result;
            }
            else {
                this.Parent.Value = "";
            }
            this.Task.Dispose();
            this.Parent.Completed = true;
        }
    }

    private sealed class TextLabelDispatcher {
        public BrowserPanel Panel;

        public string Value;

        public bool Completed;

        public TextLabelDispatcher() {
        }

        internal void Dispatch(System.Threading.Tasks.Task<string> task) {
            BrowserPanel.TextLabelApplier applier = new BrowserPanel.TextLabelApplier();
            applier.Parent = this;
            applier.Task = task;
            this.Panel.BeginInvoke(new System.Action(applier.Apply));
        }
    }

    private sealed class TextLabelApplier {
        public System.Threading.Tasks.Task<string> Task;

        public BrowserPanel.TextLabelDispatcher Parent;

        public TextLabelApplier() {
        }

        internal void Apply() {
            if ((this.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)) {
                this.Parent.Value = this.Task.Result;
            }
            else {
                this.Parent.Value = "";
            }
            this.Task.Dispose();
            this.Parent.Completed = true;
        }
    }

    private sealed class TextCaptionDispatcher {
        public BrowserPanel Panel;

        public string Value;

        public bool Completed;

        public TextCaptionDispatcher() {
        }

        internal void Dispatch(System.Threading.Tasks.Task<string> task) {
            BrowserPanel.TextCaptionApplier applier = new BrowserPanel.TextCaptionApplier();
            applier.Parent = this;
            applier.Task = task;
            this.Panel.BeginInvoke(new System.Action(applier.Apply));
        }
    }

    private sealed class TextCaptionApplier {
        public System.Threading.Tasks.Task<string> Task;

        public BrowserPanel.TextCaptionDispatcher Parent;

        public TextCaptionApplier() {
        }

        internal void Apply() {
            if ((this.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)) {
                this.Parent.Value = this.Task.Result;
            }
            else {
                this.Parent.Value = "";
            }
            this.Task.Dispose();
            this.Parent.Completed = true;
        }
    }

    private sealed class NavigationRequester {
        public BrowserPanel Panel;

        public string Url;

        public NavigationRequester() {
        }

        internal void NavigateToUrl() {
            this.Panel.ProcessJsonPayloadWithLinks(this.Url);
        }

        internal void OpenFile() {
            this.Panel.ProcessJsonPayload(this.Url);
        }

        internal void OpenText() {
            this.Panel.HandleCapturedPayload(this.Url);
        }

        internal void ReloadPage() {
            this.Panel.SubmitJsonPayload(this.Url, false, 0);
        }

        internal void ReloadPageAgain() {
            this.Panel.SubmitJsonPayload(this.Url, false, 0);
        }

        internal void OpenPage() {
            this.Panel.HandleAlternatePayload(this.Url);
        }
    }

    private sealed class NavigationDelayRequest {
        public int Delay;

        public BrowserPanel.NavigationRequester Request;

        public NavigationDelayRequest() {
        }

        internal void Execute() {
            this.Request.Panel.SubmitJsonPayload(this.Request.Url, false, this.Delay);
        }
    }

    private sealed class HtmlDecodedNavigator {
        public BrowserPanel Panel;

        public string EncodedUrl;

        public HtmlDecodedNavigator() {
        }

        internal void NavigateDecoded() {
            this.Panel.HandleCapturedPayload(System.Net.WebUtility.HtmlDecode(this.EncodedUrl));
        }

        internal void OpenDecoded() {
            this.Panel.HandleAlternatePayload(System.Net.WebUtility.HtmlDecode(this.EncodedUrl));
        }
    }

    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Auto)]
    private struct SourceLoadStateMachine : System.Runtime.CompilerServices.IAsyncStateMachine {
        public int State;

        public System.Runtime.CompilerServices.AsyncTaskMethodBuilder<string> Builder;

        public BrowserPanel Panel;

        private string sourceResult;

        private System.Runtime.CompilerServices.TaskAwaiter<string> sourceAwaiter;

        void System.Runtime.CompilerServices.IAsyncStateMachine.MoveNext() {
            var state = this.State;
            var panel = this.Panel;
            string result;
            try {
                if ((state != 0)) {
                    this.sourceResult = "";
                }
                try {
                    string source;
                    System.Runtime.CompilerServices.TaskAwaiter<string> awaiter;
                    if ((state != 0)) {
                        awaiter = CefSharp.WebBrowserExtensions.GetSourceAsync(panel.Browser).GetAwaiter();
                        if ((awaiter.IsCompleted == false)) {
                            var waiting = 0;
                            this.State = waiting;
                            state = waiting;
                            this.sourceAwaiter = awaiter;
                            this.Builder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    else {
                        awaiter = this.sourceAwaiter;
                        this.sourceAwaiter = default(System.Runtime.CompilerServices.TaskAwaiter<string>);
                        var running = -1;
                        this.State = running;
                        state = running;
                    }
                    source = awaiter.GetResult();
                    this.sourceResult = source;
                }
                catch {
                }

                result = this.sourceResult;
            }
            catch (System.Exception exception) {
                this.State = -2;
                this.sourceResult = null;
                this.Builder.SetException(exception);
                return;
            }

            this.State = -2;
            this.sourceResult = null;
            this.Builder.SetResult(result);
        }

        [System.Diagnostics.DebuggerHiddenAttribute()]
        void System.Runtime.CompilerServices.IAsyncStateMachine.SetStateMachine(System.Runtime.CompilerServices.IAsyncStateMachine stateMachine) {
            this.Builder.SetStateMachine(stateMachine);
        }
    }

    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Auto)]
    private struct LoadingStateMachine : System.Runtime.CompilerServices.IAsyncStateMachine {
        public int State;

        public System.Runtime.CompilerServices.AsyncVoidMethodBuilder Builder;

        public BrowserPanel Panel;

        public CefSharp.LoadingStateChangedEventArgs args;

        private BrowserPanel.LoadingStateHandler loadState;

        private System.Runtime.CompilerServices.TaskAwaiter<string> sourceAwaiter;

        void System.Runtime.CompilerServices.IAsyncStateMachine.MoveNext() {
            var state = this.State;
            var panel = this.Panel;
            try {
                if ((state != 0)) {
                    this.loadState = new BrowserPanel.LoadingStateHandler();
                    this.loadState.Owner = this.Panel;
                    this.loadState.Args = this.args;
                }
                try {
                    bool skipSource = false;
                    System.Runtime.CompilerServices.TaskAwaiter<string> awaiter = default(System.Runtime.CompilerServices.TaskAwaiter<string>);
                    if ((state != 0)) {
                        panel.SetCanGoBack(this.loadState.Args.CanGoBack);
                        panel.SetCanGoForward(this.loadState.Args.CanGoForward);
                        skipSource = (this.loadState.Args.IsLoading
                                    || (panel.Mode == 2));
                        if ((skipSource == false)) {
                            awaiter = CefSharp.WebBrowserExtensions.GetSourceAsync(panel.Browser).GetAwaiter();
                            if ((awaiter.IsCompleted == false)) {
                                var waiting = 0;
                                this.State = waiting;
                                state = waiting;
                                this.sourceAwaiter = awaiter;
                                this.Builder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                                return;
                            }
                        }
                    }
                    else {
                        awaiter = this.sourceAwaiter;
                        this.sourceAwaiter = default(System.Runtime.CompilerServices.TaskAwaiter<string>);
                        var running = -1;
                        this.State = running;
                        state = running;
                    }

                    if ((skipSource == false)) {
                        string source = awaiter.GetResult();
                        if ((source != "")) {
                            panel.ResponseBuffer = source;
                            if (((panel._degbug == 2) 
                                        && (panel.ResponseBuffer.Length > 100))) {
                                DebugLog.WriteText(UiText.ec);
                                DebugLog.WriteText(panel.ResponseBuffer);
                            }

                            if ((panel.IsPartial && (panel.SendProfileToClient == false))) {
                                panel.LoaderThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.loadState.SetNavigationState));
                                panel.LoaderThread.Start();
                            }
                        }

                        panel.IsDocumentReady = true;
                    }

                    panel.SetLoadingState((this.loadState.Args.CanReload == false), false);
                    panel.InvokeOnUiThread(new System.Action(this.loadState.SetReloadable));
                }
                catch {
                }
            }
            catch (System.Exception exception) {
                this.State = -2;
                this.loadState = null;
                this.Builder.SetException(exception);
                return;
            }

            this.State = -2;
            this.loadState = null;
            this.Builder.SetResult();
        }

        [System.Diagnostics.DebuggerHiddenAttribute()]
        void System.Runtime.CompilerServices.IAsyncStateMachine.SetStateMachine(System.Runtime.CompilerServices.IAsyncStateMachine stateMachine) {
            this.Builder.SetStateMachine(stateMachine);
        }
    }

    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Auto)]
    private struct TextLoadStateMachine : System.Runtime.CompilerServices.IAsyncStateMachine {
        public int State;

        public System.Runtime.CompilerServices.AsyncTaskMethodBuilder<string> Builder;

        public BrowserPanel Panel;

        private string sourceResult;

        private System.Runtime.CompilerServices.TaskAwaiter<string> sourceAwaiter;

        void System.Runtime.CompilerServices.IAsyncStateMachine.MoveNext() {
            var state = this.State;
            var panel = this.Panel;
            string result;
            try {
                if ((state != 0)) {
                    this.sourceResult = "";
                }
                try {
                    string text;
                    System.Runtime.CompilerServices.TaskAwaiter<string> awaiter;
                    if ((state != 0)) {
                        awaiter = CefSharp.WebBrowserExtensions.GetTextAsync(panel.Browser).GetAwaiter();
                        if ((awaiter.IsCompleted == false)) {
                            var waiting = 0;
                            this.State = waiting;
                            state = waiting;
                            this.sourceAwaiter = awaiter;
                            this.Builder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    else {
                        awaiter = this.sourceAwaiter;
                        this.sourceAwaiter = default(System.Runtime.CompilerServices.TaskAwaiter<string>);
                        var running = -1;
                        this.State = running;
                        state = running;
                    }
                    text = awaiter.GetResult();
                    this.sourceResult = text;
                }
                catch {
                }

                result = this.sourceResult;
            }
            catch (System.Exception exception) {
                this.State = -2;
                this.sourceResult = null;
                this.Builder.SetException(exception);
                return;
            }

            this.State = -2;
            this.sourceResult = null;
            this.Builder.SetResult(result);
        }

        [System.Diagnostics.DebuggerHiddenAttribute()]
        void System.Runtime.CompilerServices.IAsyncStateMachine.SetStateMachine(System.Runtime.CompilerServices.IAsyncStateMachine stateMachine) {
            this.Builder.SetStateMachine(stateMachine);
        }
    }
}
