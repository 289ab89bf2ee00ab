using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using LinkedinLeadExtractor;
using LinkedinLeadExtractor.Properties;

public partial class CrawlerForm : Form
{
	private void OnClearDataClick(object sender, EventArgs e)
	{
		try
		{
			if (MessageBox.Show(UiText.ClearHistoryConfirmationMessage, UiText.ClearHistoryTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}
			VisitedUrls.Clear();
			VisitedUrls = new ConcurrentDictionary<string, object>();
			if (!File.Exists(GetDataFilePath(UiText.HistoryFileName)))
			{
				return;
			}
			if (this.errorWriter != null)
			{
				this.errorWriter.Close();
				this.errorWriter = null;
			}
			this.errorWriter = new StreamWriter(File.Open(GetDataFilePath(UiText.LeadsDataFileName), FileMode.Create), Encoding.UTF8);
			this.errorWriter.Close();
			this.errorWriter = null;
		}
		catch (Exception ex)
		{
			this.LogException(ex);
		}
	}

	private void LoadCsvIntoGrid(object sender, EventArgs e)
	{
		try
		{
			if (!this.isReady && this.IsFeatureLocked(0))
			{
				return;
			}
			string text = GetDataFilePath(UiText.ImportFileName);
			if (!File.Exists(text))
			{
				return;
			}
			bool flag = false;
			int count = this.resultsGrid.Rows.Count;
			ConcurrentDictionary<string, object> concurrentDictionary = new ConcurrentDictionary<string, object>();
			for (int i = 0; i < count - 1; i++)
			{
				if (this.resultsGrid.Rows[i].Cells[this.gridColumnNames.IndexOf(UiText.ProfileLinkColumn)].Value != null)
				{
					concurrentDictionary.TryAdd(this.resultsGrid.Rows[i].Cells[this.gridColumnNames.IndexOf(UiText.FullNameColumn)].Value.ToString(), "");
				}
			}
			List<string> list = new List<string>();
			foreach (string[] csvColumn in from x in from l in File.ReadLines(text)
			select l.Split(new char[]
			{
				','
			}) where x.Length != 0 select x)
			{
				if (flag)
				{
					DataGridViewRow dataGridViewRow = (DataGridViewRow)this.resultsGrid.Rows[0].Clone();
					if (dataGridViewRow != null)
					{
						for (int j = 0; j < list.Count; j++)
						{
							dataGridViewRow.Cells[this.gridColumnNames.IndexOf(list[j])].Value = ((csvColumn[j].Length > 0) ? csvColumn[j].Replace(Environment.NewLine, "").Replace(";", ",") : "");
						}
						if (concurrentDictionary.TryAdd((dataGridViewRow.Cells[this.gridColumnNames.IndexOf(UiText.FullNameCheckColumn)].Value.ToString().Length > 0) ? dataGridViewRow.Cells[this.gridColumnNames.IndexOf(UiText.FullNameKeyColumn)].Value.ToString().Replace(Environment.NewLine, "") : "", ""))
						{
							this.resultsGrid.Rows.Add(dataGridViewRow);
						}
						if (dataGridViewRow.Cells[this.gridColumnNames.IndexOf(UiText.CompanyIdColumn)].Value.ToString().Length > 0 && dataGridViewRow.Cells[this.gridColumnNames.IndexOf(UiText.CompanyColumn)].Value.ToString().Replace(Environment.NewLine, "").Length > 0)
						{
							VisitedUrls.TryAdd(dataGridViewRow.Cells[this.gridColumnNames.IndexOf(UiText.CompanyIdKeyColumn)].Value.ToString().Replace(Environment.NewLine, ""), "");
						}
						if (dataGridViewRow.Cells[this.gridColumnNames.IndexOf(UiText.TitleIdColumn)].Value.ToString().Length > 0 && dataGridViewRow.Cells[this.gridColumnNames.IndexOf(UiText.TitleColumn)].Value.ToString().Replace(Environment.NewLine, "").Length > 0)
						{
							VisitedUrls.TryAdd(dataGridViewRow.Cells[this.gridColumnNames.IndexOf(UiText.TitleIdKeyColumn)].Value.ToString().Replace(Environment.NewLine, ""), "");
						}
					}
				}
				else
				{
					for (int k = 0; k < this.resultsGrid.ColumnCount; k++)
					{
						list.Add((csvColumn[k].Length > 0) ? csvColumn[k].Replace(Environment.NewLine, "").Replace(";", ",") : "");
					}
					flag = true;
				}
			}
			this.resultsGrid.Refresh();
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message);
			this.LogException(ex);
		}
	}

	private void OnModeSelectionChanged(object sender, EventArgs e)
	{
		this.formatSelectorIndex = this.FormatSelector.SelectedIndex;
		if (!this.logoutButton.Enabled)
		{
			if (this.formatChangeFromCode)
			{
				this.formatChangeFromCode = false;
				this.ApplyModeSettings();
				return;
			}
			switch (ExportMode)
			{
			case 1:
				this.browser.FrameLoadEnd += this.OnFormatPageLoadEnd;
				this.NavigateTo((this.FormatSelector.SelectedIndex == 1) ? UiText.ClicksUrl : UiText.CvsUrl);
				if (this.FormatSelector.SelectedIndex == 1)
				{
					this.StartPageTextBox.Enabled = (this.EndPageTextBox.Enabled = false);
				}
				else
				{
					this.StartPageTextBox.Enabled = (this.EndPageTextBox.Enabled = true);
				}
				break;
			case 2:
				this.browser.FrameLoadEnd += this.OnFormatPageLoadEnd;
				this.NavigateTo((this.FormatSelector.SelectedIndex == 1) ? UiText.CreditsUrl : UiText.CreditLogUrl);
				break;
			case 3:
				this.browser.FrameLoadEnd += this.OnFormatPageLoadEnd;
				this.NavigateTo((this.FormatSelector.SelectedIndex == 1) ? UiText.RscUrl : UiText.RscUsUrl);
				break;
			}
			this.ApplyModeSettings();
		}
	}

	public void LogException(Exception objException)
	{
		try
		{
			if (this.reportWriter == null)
			{
				this.reportWriter = new StreamWriter(File.Open(GetDataFilePath(UiText.ErrorLogFile), FileMode.Append), Encoding.UTF8);
			}
			if (this.reportWriter == null)
			{
				return;
			}
			if (new FileInfo(GetDataFilePath(UiText.ErrorLogSizeFile)).Length > 52428800L)
			{
				this.reportWriter.Close();
				this.reportWriter = new StreamWriter(File.Open(GetDataFilePath(UiText.ErrorLogBackupFile), FileMode.Create), Encoding.UTF8);
			}
			int fileLineNumber = new StackTrace(objException, true).GetFrame(0).GetFileLineNumber();
			string value = string.Concat(new string[]
			{
				"[",
				DateTime.Now.ToString(),
				UiText.LogTimeSeparator,
				objException.TargetSite.Name,
				UiText.LogLineSeparator,
				fileLineNumber.ToString(),
				UiText.LogMessageSeparator,
				objException.Message,
				UiText.LogEntryEnd,
				Environment.NewLine,
				objException.StackTrace.Trim(),
				Environment.NewLine
			});
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(value);
			this.reportWriter.Write(stringBuilder);
			stringBuilder.Clear();
			this.reportWriter.Close();
			this.reportWriter = null;
		}
		catch (Exception)
		{
		}
	}

	private void PaintSplitterHandles(object sender, PaintEventArgs pe)
	{
		SplitContainer splitContainer = sender as SplitContainer;
		if (splitContainer == null)
		{
			return;
		}
		if (this.splitContainer.Panel1.Width < 450)
		{
			this.splitContainer.SplitterDistance = 450;
		}
		if (this.splitContainer.Panel2.Width < 450)
		{
			this.splitContainer.SplitterDistance = this.splitContainer.Width - 450;
		}
		int splitterDistance = splitContainer.SplitterDistance;
		int splitterWidth = splitContainer.SplitterWidth;
		this.shrinkLeftRect.X = splitterDistance;
		this.shrinkLeftRect.Y = this.splitContainer.Height / 2 - 32;
		this.shrinkLeftRect.Width = splitterWidth;
		this.shrinkLeftRect.Height = 20;
		pe.Graphics.DrawImage(Resources.SplitterRight, this.shrinkLeftRect);
		this.restoreRect.X = splitterDistance;
		this.restoreRect.Y = this.shrinkLeftRect.Y + 22;
		this.restoreRect.Width = splitterWidth;
		this.restoreRect.Height = 20;
		pe.Graphics.DrawImage(Resources.restore, this.restoreRect);
		this.shrinkRightRect.X = splitterDistance;
		this.shrinkRightRect.Y = this.shrinkLeftRect.Y + 44;
		this.shrinkRightRect.Width = splitterWidth;
		this.shrinkRightRect.Height = 20;
		pe.Graphics.DrawImage(Resources.Splitter, this.shrinkRightRect);
	}

	private void OnSplitterMouseMove(object sender, MouseEventArgs e)
	{
		if (this.shrinkLeftRect.X <= e.X && this.shrinkLeftRect.X + 6 >= e.X && this.shrinkLeftRect.Y <= e.Y && this.shrinkLeftRect.Y + 20 >= e.Y)
		{
			Cursor.Current = Cursors.Hand;
			return;
		}
		if (this.shrinkRightRect.X <= e.X && this.shrinkRightRect.X + 6 >= e.X && this.shrinkRightRect.Y <= e.Y && this.shrinkRightRect.Y + 20 >= e.Y)
		{
			Cursor.Current = Cursors.Hand;
			return;
		}
		if (this.restoreRect.X <= e.X && this.restoreRect.X + 6 >= e.X && this.restoreRect.Y <= e.Y && this.restoreRect.Y + 20 >= e.Y)
		{
			Cursor.Current = Cursors.Hand;
		}
	}

	private void OnSplitterMouseDown(object sender, MouseEventArgs e)
	{
		if (this.shrinkLeftRect.X <= e.X && this.shrinkLeftRect.X + 6 >= e.X && this.shrinkLeftRect.Y <= e.Y && this.shrinkLeftRect.Y + 20 >= e.Y)
		{
			((SplitContainer)sender).IsSplitterFixed = true;
			this.splitContainer.SplitterDistance = 450;
			return;
		}
		if (this.shrinkRightRect.X <= e.X && this.shrinkRightRect.X + 6 >= e.X && this.shrinkRightRect.Y <= e.Y && this.shrinkRightRect.Y + 20 >= e.Y)
		{
			((SplitContainer)sender).IsSplitterFixed = true;
			this.splitContainer.SplitterDistance = this.splitContainer.Width - 450;
			return;
		}
		if (this.restoreRect.X <= e.X && this.restoreRect.X + 6 >= e.X && this.restoreRect.Y <= e.Y && this.restoreRect.Y + 20 >= e.Y)
		{
			((SplitContainer)sender).IsSplitterFixed = false;
		}
	}

	private void OnHomepageLinkClick(object sender, EventArgs e)
	{
		Process.Start(UiText.HomepageUrl);
	}

	private void OnLoadConfigClick(object sender, EventArgs e)
	{
		string text = this.crawler.ReadConfig(UiText.ConfigSection, UiText.ConfigKey, "", 10000, GetDataFilePath(UiText.ConfigFile));
		if (text.Trim().Length > 20)
		{
			this.NavigateTo(text);
			return;
		}
		MessageBox.Show(UiText.NoConfigFileMessage);
	}

	private void OnDocumentCompleted2(object sender, WebBrowserDocumentCompletedEventArgs e)
	{
	}

	private void OnLogoutClick(object sender, EventArgs e)
	{
		if (MessageBox.Show(UiText.LogoutConfirmationMessage, this.modeLabel, MessageBoxButtons.YesNo) != DialogResult.Yes)
		{
			return;
		}
		try
		{
			this.crawler.WriteConfig(UiText.NotificationSection, UiText.NotificationKey, UiText.NotificationValue, GetDataFilePath(UiText.NotificationFile));
			base.Close();
		}
		catch (Exception)
		{
		}
	}

	private void OnZoomInClick(object sender, EventArgs e)
	{
		try
		{
			this.columnWidthOffset += 15;
			if (this.resultsGrid == null || this.resultsGrid.ColumnCount <= 0)
			{
				return;
			}
			int num = (this.resultsGrid.Width - 65) / this.resultsGrid.ColumnCount;
			for (int i = 0; i < this.resultsGrid.ColumnCount; i++)
			{
				this.resultsGrid.Columns[i].Width = num + this.columnWidthOffset;
			}
			this.crawler.WriteConfig(UiText.ColumnsSection, UiText.ColumnsWidthKey, this.columnWidthOffset.ToString(), GetDataFilePath(UiText.ColumnsFile));
			this.progressPanel.Left = this.controlsPanel.ClientRectangle.Width / 2 - this.progressPanel.Width / 2;
			this.progressPanel.Top = this.controlsPanel.ClientRectangle.Height / 2 - this.progressPanel.Height / 2;
		}
		catch (Exception ex)
		{
			MessageBox.Show(UiText.ColumnErrorMessage + ex.Message);
		}
	}

	private void OnZoomOutClick(object sender, EventArgs e)
	{
		try
		{
			if (this.columnWidthOffset > 0)
			{
				this.columnWidthOffset -= 15;
			}
			if (this.resultsGrid == null || this.resultsGrid.ColumnCount <= 0)
			{
				return;
			}
			int num = (this.resultsGrid.Width - 65) / this.resultsGrid.ColumnCount;
			for (int i = 0; i < this.resultsGrid.ColumnCount; i++)
			{
				this.resultsGrid.Columns[i].Width = num + this.columnWidthOffset;
			}
			this.crawler.WriteConfig(UiText.ShrinkColumnsSection, UiText.ShrinkColumnsWidthKey, this.columnWidthOffset.ToString(), GetDataFilePath(UiText.ShrinkColumnsFile));
			this.progressPanel.Left = this.controlsPanel.ClientRectangle.Width / 2 - this.progressPanel.Width / 2;
			this.progressPanel.Top = this.controlsPanel.ClientRectangle.Height / 2 - this.progressPanel.Height / 2;
		}
		catch (Exception ex)
		{
			MessageBox.Show(UiText.ShrinkColumnErrorMessage + ex.Message);
		}
	}

	private void OnPlaceholderLoad(object sender, EventArgs e)
	{
	}

	private void OnPlaceholderShown(object sender, EventArgs e)
	{
	}

	private void OnKeyDownDiscard(object sender, KeyEventArgs e)
	{
		Keys keyCode = e.KeyCode;
	}

	private void OnDocumentCompletedEmpty(object sender, WebBrowserDocumentCompletedEventArgs e)
	{
		try
		{
		}
		catch (Exception)
		{
		}
	}

	private void OnNavigatingEmpty(object sender, WebBrowserNavigatingEventArgs e)
	{
		try
		{
		}
		catch (Exception)
		{
		}
	}

	private void OnHelpMenuClick(object sender, EventArgs e)
	{
		try
		{
			switch (ExportMode)
			{
			case 1:
				Process.Start(UiText.LearnMoreRecruiterUrl);
				break;
			case 2:
				Process.Start(UiText.LearnMoreCreditUrl);
				break;
			case 3:
				Process.Start(UiText.LearnMoreRscUrl);
				break;
			}
		}
		catch (Exception)
		{
		}
	}

	private static bool IsNewerVersion(string version)
	{
		try
		{
			string[] array = version.Split(new char[]
			{
				'.'
			});
			string[] array2 = UiText.CurrentVersion.Split(new char[]
			{
				'.'
			});
			int num = Math.Min(array2.Length, array.Length);
			for (int i = 0; i < num; i++)
			{
				if (array.Length > i && array2.Length > i)
				{
					if (Convert.ToInt32(array[i]) == Convert.ToInt32(array2[i]))
					{
						if (i + 1 != num)
						{
							continue;
						}
						if (array.Length > array2.Length)
						{
							return true;
						}
						return false;
					}
					else
					{
						if (Convert.ToInt32(array[i]) > Convert.ToInt32(array2[i]))
						{
							return true;
						}
						if (Convert.ToInt32(array[i]) < Convert.ToInt32(array2[i]))
						{
							return false;
						}
					}
				}
			}
			if (array.Length > array2.Length)
			{
				return true;
			}
		}
		catch
		{
			return false;
		}
		return false;
	}

	private void CheckForUpdateWork(object sender, DoWorkEventArgs e)
	{
		try
		{
			ServicePointManager.Expect100Continue = true;
			ServicePointManager.SecurityProtocol = (SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12);
			WebClient webClient = new WebClient
			{
				UseDefaultCredentials = true
			};
			webClient.Headers.Add(UiText.UserAgentHeader, UiText.UserAgentValue);
			string address = "";
			switch (ExportMode)
			{
			case 1:
				address = UiText.RecruiterVersionUrl;
				break;
			case 2:
				address = UiText.CreditsVersionUrl;
				break;
			case 3:
				address = UiText.RscVersionUrl;
				break;
			}
			Stream stream = webClient.OpenRead(address);
			if (stream == null)
			{
				return;
			}
			string content = new StreamReader(stream).ReadToEnd();
			stream.Close();
			string[] array = content.Split(this.tagNames, StringSplitOptions.None);
			if (array.Length == 0)
			{
				return;
			}
			if (array[0].Length <= 0)
			{
				return;
			}
			if (IsNewerVersion(array[0]))
			{
				string message = array[2].Replace(UiText.UpdateDelimiter, UiText.DisplayDelimiter);
				this.Invoke(new Action(delegate()
				{
					new UpdateForm(true, array[3], message).ShowDialog();
				}));
			}
			else if (array.Length > 3 && !string.IsNullOrEmpty(array[3]))
			{
				this.Invoke(new Action(delegate()
				{
					new UpdateForm(false, array[3], UiText.NoUpdateAvailable).ShowDialog();
				}));
			}
			else if (this.isHidden)
			{
				this.Invoke(new Action(delegate()
				{
					MessageBox.Show(_mainInstance, UiText.NoUpdateAvailable, UiText.ProductTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					this.isHidden = false;
				}));
			}
		}
		catch (Exception)
		{
		}
	}

	private void OnCheckUpdateClick(object sender, EventArgs e)
	{
		if (this.exportWorker.IsBusy)
		{
			return;
		}
		this.isHidden = true;
		this.exportWorker.RunWorkerAsync();
	}

	private void OnUpdateWorkCompleted(object sender, EventArgs e)
	{
	}

	private void InitializeBrowser()
	{
		this.toolContainer.Dock = DockStyle.Fill;
		this.browser = new ChromiumWebBrowser(UiText.HomeUrl)
		{
			Dock = DockStyle.Fill,
			RequestHandler = new MyRequestHandler(this, null)
		};
		this.toolContainer.ContentPanel.Controls.Add(this.browser);
		this.browser.Visible = true;
		this.browser.LoadingStateChanged += new EventHandler<LoadingStateChangedEventArgs>(this.OnLoadingStateChanged);
		this.browser.ConsoleMessage += new EventHandler<ConsoleMessageEventArgs>(this.OnConsoleMessage);
		this.browser.StatusMessage += new EventHandler<StatusMessageEventArgs>(this.OnStatusMessage);
		this.browser.FrameLoadEnd += new EventHandler<FrameLoadEndEventArgs>(this.OnFrameLoadEnd);
		this.browser.AddressChanged += new EventHandler<AddressChangedEventArgs>(this.OnAddressChanged);
		this.browser.LoadError += new EventHandler<LoadErrorEventArgs>(this.OnLoadError);
		string productVersion = string.Format(UiText.VersionInfoFormat, new object[]
		{
			Cef.ChromiumVersion,
			Cef.CefVersion,
			Cef.CefSharpVersion,
			Environment.Is64BitProcess ? UiText.Bit64Label : UiText.Bit32Label
		});
		this.AppendLog(productVersion);
	}

	private void OnFrameLoadEnd(object sender, FrameLoadEndEventArgs e)
	{
		if (ExportMode == 2 || ExportMode == 3)
		{
			try
			{
				this.browser.ExecuteScriptAsync(UiText.FocusTextboxScript);
			}
			catch
			{
			}
		}
		this.frameLoaded = true;
	}

	private bool ReadyState(bool state = false, bool setter = false)
	{
		lock (this.stateLock)
		{
			if (setter)
			{
				this.frameLoaded = state;
			}
			return this.frameLoaded;
		}
	}

	private void OnConsoleMessage(object sender, ConsoleMessageEventArgs args)
	{
		this.AppendLog(string.Format(UiText.ConsoleMessageFormat, args.Line, args.Source, args.Message));
	}

	private void OnStatusMessage(object sender, StatusMessageEventArgs args)
	{
		this.userLabel.Invoke(new MethodInvoker(delegate()
		{
			this.userLabel.Text = args.Value;
		}));
	}

	private void OnTitleChanged(object sender, TitleChangedEventArgs args)
	{
		ControlInvokeExtensions.InvokeOnUiThread(this, new Action(delegate()
		{
			this.Text = args.Title;
		}));
	}

	private void OnLoadError(object sender, LoadErrorEventArgs args)
	{
		this.AppendLog(UiText.LoadErrorMessage + args.ErrorCode.ToString() + ";" + args.ErrorText);
	}

	private void SetButtonsEnabled(bool canGoBack)
	{
		ControlInvokeExtensions.InvokeOnUiThread(this, new Action(delegate()
		{
			this.backBtn.Enabled = canGoBack;
		}));
	}

	private void SetBusyState(bool canGoForward)
	{
		ControlInvokeExtensions.InvokeOnUiThread(this, new Action(delegate()
		{
			this.forwardBtn.Enabled = canGoForward;
		}));
	}

	private void UpdateLoadingButton(bool isLoading)
	{
		this.goButton.Text = (isLoading ? UiText.StopButtonText : UiText.GoButtonText);
		this.goButton.Image = (isLoading ? Resources.nav_plain_red : Resources.nav_plain_green);
		this.ResizeAddressBox();
	}

	private void OnAddressChanged(object sender, AddressChangedEventArgs args)
	{
		ControlInvokeExtensions.InvokeOnUiThread(this, new Action(delegate()
		{
			this.urlTextBox.Text = args.Address;
		}));
	}

	public void AppendLog(string output)
	{
		this.passwordLabel.Invoke(new MethodInvoker(delegate()
		{
			this.passwordLabel.Text = output;
		}));
	}

	private void OnToolStripLayout(object sender, LayoutEventArgs e)
	{
		this.ResizeAddressBox();
	}

	private void ResizeAddressBox()
	{
		int num = this.searchToolStrip.Width;
		foreach (ToolStripItem toolStripItem in this.searchToolStrip.Items)
		{
			if (toolStripItem != this.urlTextBox)
			{
				num -= toolStripItem.Width - toolStripItem.Margin.Horizontal;
			}
		}
		this.urlTextBox.Width = Math.Max(0, num - this.urlTextBox.Margin.Horizontal - 60);
	}

	private void OnNavigateClick(object sender, EventArgs e)
	{
		if (this.goButton.Text == UiText.StopButtonCaption)
		{
			this.browser.Stop();
			this.goButton.Image = Resources.nav_plain_green;
			return;
		}
		this.NavigateTo(this.urlTextBox.Text);
	}

	private void OnBackClick(object sender, EventArgs e)
	{
		this.browser.Back();
	}

	private void OnForwardClick(object sender, EventArgs e)
	{
		this.browser.Forward();
	}

	public string GetCurrentUserAgent()
	{
		return this.targetUrl;
	}

	public string GetCurrentProxy()
	{
		return this.outputPath;
	}

	private void ApplyRandomIdentity()
	{
		try
		{
			if (this.recordList == null || this.recordList.Count<Tuple<string, string, string>>() < 1)
			{
				return;
			}
			Random random = new Random();
			int index = random.Next(0, this.recordList.Count<Tuple<string, string, string>>());
			Tuple<string, string, string> tuple = this.recordList[index];
			this.sourceUrl = tuple.Item1.ToString();
			this.targetUrl = tuple.Item2.ToString();
			this.outputPath = tuple.Item3.ToString();
			this.navigator.PrepareProxy(this.sourceUrl, this.targetUrl, this.outputPath, this.jobScheduler.IsExportEnabled());
		}
		catch (Exception)
		{
		}
	}

	private void ApplyBrowserPreferences()
	{
		if (this.jobScheduler.IsExportEnabled() && this.recordList.Count > 0)
		{
			Cef.UIThreadTaskFactory.StartNew(delegate
			{
				IBrowserHost host = this.browser.GetBrowser().GetHost();
				IRequestContext requestContext = host.RequestContext;
				this.ApplyRandomIdentity();
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary[UiText.ProxyModeKey] = UiText.FixedServersMode;
				dictionary[UiText.ProxyServerKey] = this.sourceUrl;
				string text;
				requestContext.SetPreference(UiText.ProxyPreferenceName, dictionary, out text);
			});
			this.navigator.RefreshProxy();
			return;
		}
		Cef.UIThreadTaskFactory.StartNew(delegate
		{
			IBrowserHost host = this.browser.GetBrowser().GetHost();
			IRequestContext requestContext = host.RequestContext;
			Dictionary<string, object> dictionary = new Dictionary<string, object>
			{
				{
					UiText.SystemProxyModeKey,
					UiText.SystemProxyMode
				},
				{
					UiText.SystemProxyServerKey,
					":"
				}
			};
			string text;
			requestContext.SetPreference(UiText.SystemProxyPreferenceName, dictionary, out text);
		});
		this.navigator.RefreshProxy();
	}

	private void NavigateTo(string url)
	{
		if (this.jobScheduler.IsExportEnabled() && this.recordList != null && this.recordList.Count > 0)
		{
			this.ApplyBrowserPreferences();
		}
		try
		{
			this.browser.Load(url);
		}
		catch
		{
		}
	}

	private void OnAddressKeyDown(object sender, KeyEventArgs e)
	{
		if (e.KeyCode != Keys.Return)
		{
			return;
		}
		this.NavigateTo(this.urlTextBox.Text);
	}

	private bool ElementExistsById(string parameter)
	{
		try
		{
			IFrame focusedFrame = this.browser.GetFocusedFrame();
			bool result = false;
			bool completed = false;
			FrameScriptExtensions.ElementExistsById(focusedFrame, parameter).ContinueWith(delegate(Task<bool> t)
			{
				try
				{
					result = t.Result;
				}
				catch
				{
				}
				finally
				{
					completed = true;
				}
			});
			this.WaitForFlag(ref completed);
			return result;
		}
		catch
		{
		}
		return false;
	}

	private bool TryClickLink(string script)
	{
		try
		{
			IFrame focusedFrame = this.browser.GetFocusedFrame();
			bool result = false;
			bool completed = false;
			FrameScriptExtensions.TryClickLink(focusedFrame, script).ContinueWith(delegate(Task<bool> t)
			{
				try
				{
					result = t.Result;
				}
				catch
				{
				}
				finally
				{
					completed = true;
				}
			});
			this.WaitForFlag(ref completed);
			return result;
		}
		catch
		{
		}
		return false;
	}

	private string GetDocumentHtml()
	{
		try
		{
			IFrame focusedFrame = this.browser.GetFocusedFrame();
			string result = "";
			bool completed = false;
			FrameScriptExtensions.GetDocumentHtml(focusedFrame).ContinueWith(delegate(Task<string> t)
			{
				try
				{
					result = t.Result;
				}
				catch
				{
				}
				finally
				{
					completed = true;
				}
			});
			this.WaitForFlag(ref completed);
			return result;
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message);
		}
		return "";
	}

	private string GetElementValueById(string parameters)
	{
		IFrame focusedFrame = this.browser.GetFocusedFrame();
		string result = "";
		bool completed = false;
		try
		{
			FrameScriptExtensions.GetElementValueById(focusedFrame, parameters).ContinueWith(delegate(Task<string> t)
			{
				try
				{
					result = t.Result;
				}
				catch
				{
				}
				finally
				{
					completed = true;
				}
			});
			this.WaitForFlag(ref completed);
		}
		catch
		{
		}
		return result;
	}
}
