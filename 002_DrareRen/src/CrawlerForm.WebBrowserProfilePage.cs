/*
 * Handles the completion of a profile page load in a WinForms WebBrowser. It copies values from
 * the loaded document into the form's fields, then calls AddResultRow with the profile identifier
 * and applies a row cap. Each value is found by element id, by a regex over DocumentText, or by
 * DelegateCache attribute filters. Most blocks have their own try, so a failure in one block
 * leaves the rest running. Nothing here clears the fields first, so a value missing from this page
 * keeps its earlier contents. SetProfileField and SetExperienceField fill the same fields by name,
 * and SetExperienceField picks its slot from CurrentIndex.
 */
using System.Linq;

public partial class CrawlerForm : System.Windows.Forms.Form
{
	/// <summary>
	/// Fields read from earlier pages stay in place. For example, Contributors, Url and Skills can
	/// carry text between calls wherever this method only appends or only sets on a match.
	/// </summary>
	private void OnProfileHtmlPageCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs args)
	{
		try
		{
			// This check runs before the handler unsubscribes, so a stopped crawl leaves the
			// handler attached to the browser.
			if (stopRequested)
			{
				getTS(true, false);
				return;
			}
			System.Windows.Forms.WebBrowser browser = sender as System.Windows.Forms.WebBrowser;
			// A null sender or document returns while the handler is still subscribed, so the next
			// DocumentCompleted event runs it again.
			if (browser == null || browser.Document == null)
			{
				return;
			}
			// The handler detaches before parsing, so further DocumentCompleted events from this
			// browser, such as frame loads, do not run it until it is subscribed again.
			browser.DocumentCompleted -= OnProfileHtmlPageCompleted;
			// A true result from getTS(false, false) ends processing here, and the handler is already
			// detached.
			if (getTS(false, false))
			{
				return;
			}
			if (CurrentProfileUrl == "")
			{
				return;
			}
			string profileId = "";
			System.Uri uri = new System.Uri(CurrentProfileUrl);
			try
			{
				// The query is split on '&' and the first piece keeps the leading '?' of
				// Uri.Query. For "?a=1&b=2" the pieces are "?a=1" and "b=2". ToDictionary throws
				// on a duplicate key, and the catch then leaves profileId empty, so the regex
				// fallback runs.
				foreach (System.Collections.Generic.KeyValuePair<string, string> pair in uri.Query.Split('&').ToDictionary(DelegateCache.Instance.ReadKey, DelegateCache.Instance.ReadValue).Where(DelegateCache.Instance.KeyContainsMarker))
				{
					profileId = pair.Value;
					break;
				}
			}
			catch (System.Exception ex)
			{
				LogException(ex);
			}
			if (string.IsNullOrEmpty(profileId))
			{
				try
				{
					// The fallback takes capture group 1 of the first regex match in the raw page
					// text.
					System.Text.RegularExpressions.Regex idRegex = new System.Text.RegularExpressions.Regex(UiText.ᙆᙎ);
					if (idRegex.IsMatch(browser.DocumentText))
					{
						profileId = idRegex.Match(browser.DocumentText).Groups[1].ToString();
					}
				}
				catch (System.Exception ex)
				{
					LogException(ex);
				}
			}
			var document = browser.Document;
			// If the marker extraction gives only whitespace, the text of the first element that
			// passes AttrEqualsFirst is used instead.
			ProfileUrl = navigator.ExtractBetweenMarkers(browser.DocumentText).Trim();
			if (ProfileUrl.Trim() == "")
			{
				foreach (System.Windows.Forms.HtmlElement element in browser.Document.All.Cast<System.Windows.Forms.HtmlElement>().Where(DelegateCache.Instance.AttrEqualsFirst))
				{
					ProfileUrl = element.InnerText.Trim();
					break;
				}
			}
			try
			{
				System.Windows.Forms.HtmlElement contributorsElement = document.GetElementById(UiText.ᙈᙎ);
				if (contributorsElement != null)
				{
					// Aggregate is seeded with the current Contributors, so matching list texts
					// are appended to it instead of replacing it.
					Contributors = contributorsElement.All.Cast<System.Windows.Forms.HtmlElement>().Where(DelegateCache.Instance.AttrEqualsSecond).Select(DelegateCache.Instance.GetChildren).SelectMany(DelegateCache.Instance.PassThrough, DelegateCache.Instance.GetListText).Where(DelegateCache.Instance.IsNotEmpty).Aggregate(Contributors, DelegateCache.Instance.AppendSkill);
				}
			}
			catch (System.Exception)
			{
			}
			try
			{
				System.Windows.Forms.HtmlElement li = document.GetElementById(UiText.ᙊᙎ);
				if (li != null)
				{
					Sponsor = Clean(li.InnerHtml);
				}
			}
			catch (System.Exception)
			{
			}
			try
			{
				// With UseProxy the whole page text goes to NormalizeSkills. Otherwise one element's HTML is
				// used, and if that yields nothing, another element's plain InnerText is used
				// after its string replacements.
				if (UseProxy)
				{
					Skills = NormalizeSkills(browser.DocumentText);
				}
				else
				{
					System.Windows.Forms.HtmlElement mo = document.GetElementById(UiText.ᙘᙎ);
					if (mo != null)
					{
						Skills = NormalizeSkills(mo.InnerHtml);
					}
					if (string.IsNullOrEmpty(Skills))
					{
						System.Windows.Forms.HtmlElement on = document.GetElementById(UiText.ᙎᙎ);
						if (on != null)
						{
							Skills = on.InnerText;
							if (Skills != null && Skills.Contains(UiText.ᙾᙎ))
							{
								Skills = Skills.Replace(UiText.ᙒᙎ, UiText.ᙔᙎ);
							}
							if (Skills != null)
							{
								if (Skills.Contains(UiText.ᙖᙎ) || Skills.Contains(UiText.ᙀᙎ))
								{
									Skills = Skills.Replace(UiText.ᙚᙎ, UiText.ᙙᙎ);
									Skills = Skills.Replace(UiText.ᙞᙎ, UiText.ᙠᙎ);
								}
							}
						}
					}
				}
			}
			catch (System.Exception)
			{
			}
			// Edition tries two regexes in order and then the first element passing
			// AttrEqualsThird. Each regex runs twice: once in IsMatch and once in Match.
			System.Text.RegularExpressions.Regex editionRegex = new System.Text.RegularExpressions.Regex(UiText.ᙢᙎ);
			if (editionRegex.IsMatch(browser.DocumentText))
			{
				System.Text.RegularExpressions.Match match = editionRegex.Match(browser.DocumentText);
				if (match != null)
				{
					Edition = match.Groups[1].ToString();
				}
			}
			else
			{
				editionRegex = new System.Text.RegularExpressions.Regex(UiText.ᙤᙎ);
				if (editionRegex.IsMatch(browser.DocumentText))
				{
					System.Text.RegularExpressions.Match fallbackMatch = editionRegex.Match(browser.DocumentText);
					if (fallbackMatch != null)
					{
						Edition = fallbackMatch.Groups[1].ToString();
					}
				}
				else
				{
					foreach (System.Windows.Forms.HtmlElement anchor in browser.Document.All.Cast<System.Windows.Forms.HtmlElement>().Where(DelegateCache.Instance.AttrEqualsThird))
					{
						Edition = anchor.InnerText.Replace(UiText.ᙦᙎ, "").Trim();
						break;
					}
				}
			}
			System.Windows.Forms.HtmlElement notesElement = document.GetElementById(UiText.ᙨᙎ);
			if (notesElement != null)
			{
				Notes = notesElement.InnerText;
				if (Notes != null && Notes.Contains(UiText.ᙪᙎ))
				{
					Notes = Notes.Replace(UiText.ᙬᙎ, UiText.byu);
				}
			}
			System.Windows.Forms.HtmlElement experienceElement = document.GetElementById(UiText.ᙰᙎ);
			if (experienceElement != null)
			{
				Experience = experienceElement.InnerText;
				// Commas are replaced in Experience, location, Abstract and Education before
				// storing, so these values never keep a raw ','.
				if (Experience != null && Experience.Contains(","))
				{
					Experience = Experience.Replace(",", UiText.ᙲᙎ);
				}
				if (Experience != null && Experience.Contains(UiText.ᝂᙎ))
				{
					Experience = Experience.Replace(UiText.ᝄᙎ, UiText.ᝆᙎ);
				}
			}
			System.Windows.Forms.HtmlElement locationElement = document.GetElementById(UiText.ᝈᙎ);
			if (locationElement != null)
			{
				locationText = locationElement.InnerText;
				if (locationText != null)
				{
					if (locationText.Contains(","))
					{
						locationText = locationText.Replace(",", UiText.ᝊᙎ);
					}
					// The location text is split at its first space. "Alpha Beta Gamma" gives
					// CurrentTitle "Alpha", and CurrentCompany is what remains after removing that
					// text and trimming: "Beta Gamma". With no space, the whole text becomes
					// CurrentTitle and CurrentCompany is left as it was.
					locationText = System.Text.RegularExpressions.Regex.Replace(locationText, UiText.byw, string.Empty);
					if (locationText.Contains(' '))
					{
						CurrentTitle = locationText.Substring(0, locationText.IndexOf(' '));
						CurrentCompany = locationText.Substring(locationText.IndexOf(' ')).Trim();
					}
					else
					{
						CurrentTitle = locationText;
					}
				}
			}
			System.Windows.Forms.HtmlElement abstractElement = document.GetElementById(UiText.ᝎᙎ);
			if (abstractElement != null)
			{
				Abstract = abstractElement.InnerText;
				if (Abstract != null)
				{
					if (Abstract.Contains(","))
					{
						Abstract = Abstract.Replace(",", UiText.byx);
					}
					if (Abstract.Contains(UiText.byz))
					{
						Abstract = Abstract.Replace(UiText.bzb, UiText.bzd);
					}
					if (Abstract.Contains(UiText.ᝀᙎ) || Abstract.Contains(UiText.bzg))
					{
						Abstract = Abstract.Replace(UiText.bzi, UiText.bzk);
						Abstract = Abstract.Replace(UiText.ᝠᙎ, UiText.ᝢᙎ);
					}
				}
			}
			System.Windows.Forms.HtmlElement educationElement = document.GetElementById(UiText.ᝤᙎ);
			if (educationElement != null)
			{
				Education = educationElement.InnerText;
				if (Education != null && Education.Contains(","))
				{
					Education = Education.Replace(",", UiText.ᝦᙎ);
				}
			}
			System.Windows.Forms.HtmlElement titleElement = document.GetElementById(UiText.ᝨᙎ);
			if (titleElement != null)
			{
				try
				{
					currentTitle = titleElement.InnerText;
					if (currentTitle.Contains(UiText.ᝪᙎ) || currentTitle.Contains(UiText.ᝬᙎ) || currentTitle.Contains(UiText.ᝮᙎ) || currentTitle.Contains(UiText.ᝰᙎ) || currentTitle.Contains(UiText.bzo))
					{
						currentTitle = currentTitle.Replace(UiText.គᙎ, UiText.ងᙎ).Replace(UiText.ឆᙎ, UiText.ឈᙎ).Replace(UiText.ដᙎ, UiText.មᙎ).Replace(UiText.ណᙎ, UiText.bzp);
						string[] titleLines = currentTitle.Split('\n');
						if (titleLines.Count() >= 2)
						{
							currentTitle = titleLines[0];
							currentCompany = titleLines[1];
						}
						// If no company was found, the title goes back to the raw InnerText and
						// the company is rebuilt by joining the matching child texts. A child of
						// exactly "," becomes ", ", so "Acme", ",", "Inc" give "Acme, Inc".
						if (string.IsNullOrEmpty(currentCompany))
						{
							currentTitle = titleElement.InnerText;
							System.Windows.Forms.HtmlElement companyElement = document.GetElementById(UiText.ធᙎ);
							if (companyElement != null)
							{
								System.Windows.Forms.HtmlElementCollection companyChildren = companyElement.Children;
								if (companyChildren != null)
								{
									string companyText = "";
									foreach (System.Windows.Forms.HtmlElement child in companyChildren.Cast<System.Windows.Forms.HtmlElement>().Where(DelegateCache.Instance.TagIsFirst))
									{
										currentCompany = child.InnerText;
										if (currentCompany == ",")
										{
											currentCompany += " ";
										}
										companyText += currentCompany;
									}
									if (companyText.Contains(UiText.បᙎ))
									{
										companyText = companyText.Replace(UiText.ពᙎ, "");
									}
									currentCompany = companyText;
								}
							}
						}
					}
					else
					{
						// Without the markers, only the company is rebuilt, using a different
						// element id and the TagIsSecond filter. currentTitle keeps the raw
						// InnerText.
						System.Windows.Forms.HtmlElement companyElement = document.GetElementById(UiText.កᙎ);
						if (companyElement != null)
						{
							System.Windows.Forms.HtmlElementCollection companyChildren = companyElement.Children;
							if (companyChildren != null)
							{
								string companyText = "";
								foreach (System.Windows.Forms.HtmlElement child in companyChildren.Cast<System.Windows.Forms.HtmlElement>().Where(DelegateCache.Instance.TagIsSecond))
								{
									currentCompany = child.InnerText;
									if (currentCompany == ",")
									{
										currentCompany += " ";
									}
									companyText += currentCompany;
								}
								if (companyText.Contains(UiText.រᙎ))
								{
									companyText = companyText.Replace(UiText.យᙎ, "");
								}
								currentCompany = companyText;
							}
						}
					}
				}
				catch (System.Exception)
				{
				}
			}
			try
			{
				// If this element is missing, the LINQ call throws and the catch leaves
				// Connections and Excerpt unchanged. Only the first element matching each filter
				// is used, and from it the first child with non-empty trimmed text.
				System.Windows.Forms.HtmlElement connectionsElement = document.GetElementById(UiText.ឞᙎ);
				foreach (System.Collections.Generic.IEnumerable<System.Windows.Forms.HtmlElement> children in connectionsElement.All.Cast<System.Windows.Forms.HtmlElement>().Where(DelegateCache.Instance.AttrEqualsFourth).Select(DelegateCache.Instance.GetChildrenB))
				{
					foreach (System.Windows.Forms.HtmlElement child in children)
					{
						Connections = child.InnerText.Trim();
						if (!string.IsNullOrEmpty(Connections))
						{
							break;
						}
					}
					break;
				}
				foreach (System.Collections.Generic.IEnumerable<System.Windows.Forms.HtmlElement> children in connectionsElement.All.Cast<System.Windows.Forms.HtmlElement>().Where(DelegateCache.Instance.AttrEqualsFifth).Select(DelegateCache.Instance.GetChildrenC))
				{
					foreach (System.Windows.Forms.HtmlElement child in children)
					{
						Excerpt = child.InnerText.Trim();
						if (!string.IsNullOrEmpty(Excerpt))
						{
							break;
						}
					}
					// The excerpt is split at its last comma, which must be past index 0. "a, b,
					// c" gives Abstract "a, b" (only when Abstract is empty) and Excerpt "c".
					if (string.IsNullOrEmpty(Excerpt) || Excerpt.LastIndexOf(',') <= 0)
					{
						break;
					}
					if (string.IsNullOrEmpty(Abstract))
					{
						Abstract = Excerpt.Substring(0, Excerpt.LastIndexOf(',')).Trim();
					}
					Excerpt = Excerpt.Substring(Excerpt.LastIndexOf(',') + 1, Excerpt.Length - (Excerpt.LastIndexOf(',') + 1)).Trim();
					break;
				}
			}
			catch (System.Exception)
			{
			}
			try
			{
				System.Windows.Forms.HtmlElement urlElement = document.GetElementById(UiText.ហᙎ);
				if (urlElement != null)
				{
					foreach (System.Windows.Forms.HtmlElement element in urlElement.All.Cast<System.Windows.Forms.HtmlElement>().Where(DelegateCache.Instance.HasTextOrTag))
					{
						// Url is built by concatenating UiText pieces around each element's
						// cleaned text. The EndsWith("]") test decides whether a closing piece is
						// added before the next tag entry and once more after the loop.
						if (element.TagName.ToLower() == UiText.អᙎ)
						{
							if (Url == "")
							{
								Url = Url + UiText.ឤᙎ + element.InnerText.Trim().Replace(UiText.ឦᙎ, " ").Replace(UiText.ឨᙎ, "");
							}
							else
							{
								if (!Url.EndsWith("]"))
								{
									Url += UiText.ឪᙎ;
								}
								Url = Url + UiText.ឬᙎ + element.InnerText.Trim().Replace(UiText.ឮᙎ, " ").Replace(UiText.ឰᙎ, "");
							}
						}
						else if (element.GetAttribute(UiText.ឲᙎ) == UiText.bzs)
						{
							Url = Url + UiText.bzu + element.InnerText.Trim().Replace(UiText.bzw, " ").Replace(UiText.bzy, "") + UiText.caa;
						}
					}
					if (Url != "" && !Url.EndsWith("]"))
					{
						Url += UiText.cac;
					}
				}
			}
			catch (System.Exception)
			{
			}
			try
			{
				System.Windows.Forms.HtmlElement historyElement = document.GetElementById(UiText.cae);
				if (historyElement != null)
				{
					// experienceIndex counts entries whose tag equals UiText.cag, and it picks
					// slot 1, 2 or 3. Entries before the first counted tag run with index 0 and
					// match no case. The inner loop stops at a fourth entry, and the outer loop
					// stops before any section once three are counted.
					int experienceIndex = 0;
					foreach (System.Windows.Forms.HtmlElement section in historyElement.All.Cast<System.Windows.Forms.HtmlElement>().Where(DelegateCache.Instance.IsNotNullAttr))
					{
						if (experienceIndex == 3)
						{
							break;
						}
						foreach (System.Windows.Forms.HtmlElement entry in section.All.Cast<System.Windows.Forms.HtmlElement>().Where(DelegateCache.Instance.IsNotNullTag))
						{
							if (entry.TagName.ToLower() == UiText.cag)
							{
								experienceIndex++;
								if (experienceIndex > 3)
								{
									break;
								}
							}
							foreach (System.Windows.Forms.HtmlElement child in entry.Children.Cast<System.Windows.Forms.HtmlElement>().Where(DelegateCache.Instance.AttrsNotEmpty))
							{
								string tagName = child.TagName.ToLower();
								if (tagName == UiText.cai)
								{
									try
									{
										// InnerText can be null, and the Length check then throws
										// into the local catch, which skips only that child.
										if (child.InnerText.Length > 0)
										{
											switch (experienceIndex)
											{
												case 1:
												ExperienceCompanyOne = child.InnerText.Trim();
												break;
												case 2:
												ExperienceCompanyTwo = child.InnerText.Trim();
												break;
												case 3:
												ExperienceCompanyThree = child.InnerText.Trim();
												break;
											}
										}
									}
									catch (System.Exception)
									{
									}
								}
								else if (tagName == UiText.cak)
								{
									try
									{
										foreach (System.Windows.Forms.HtmlElement link in child.All.Cast<System.Windows.Forms.HtmlElement>().Where(DelegateCache.Instance.IsAnchor))
										{
											// Slot 1 stores its attribute and text in
											// ExperienceDatesOne and ExperienceTitleOne, and slot 3
											// in ExperienceDatesThree and ExperienceTitleThree.
											// When a child has several anchors, the last one wins.
											switch (experienceIndex)
											{
												case 1:
												ExperienceDatesOne = link.GetAttribute(UiText.cal);
												ExperienceTitleOne = link.InnerText.Trim();
												break;
												case 2:
												ExperienceDatesTwo = link.GetAttribute(UiText.can);
												ExperienceTitleTwo = link.InnerText.Trim();
												break;
												case 3:
												ExperienceDatesThree = link.GetAttribute(UiText.cap);
												ExperienceTitleThree = link.InnerText.Trim();
												break;
											}
										}
									}
									catch (System.Exception)
									{
									}
								}
							}
						}
					}
				}
			}
			catch (System.Exception)
			{
			}
			// TargetUrl is cleared only after the row is added, and only on this success path.
			AddResultRow(profileId);
			TargetUrl = "";
			// The cap acts only when checkCount differs from expectedGridCount and the grid holds
			// more than 300 rows, so row 301 is the first to trigger it.
			if (checkCount == expectedGridCount)
			{
				return;
			}
			if (resultsGrid.RowCount <= 300)
			{
				return;
			}
			// The lock and IsFirstRun make only one caller stop the crawl and show limitMessage.
			// Later callers return after IsFirstRun has been set to false.
			lock (syncLock)
			{
				if (!IsFirstRun)
				{
					return;
				}
				stopRequested = true;
				getTS(true, false);
				IsFirstRun = false;
				System.Windows.Forms.MessageBox.Show(limitMessage);
				// ResetSession runs only when crawler.Activate() returns expectedGridCount after the message
				// is closed.
				if (crawler.Activate() != expectedGridCount)
				{
					return;
				}
				ResetSession(true, false, "");
			}
		}
		catch (System.Exception ex)
		{
			LogException(ex);
		}
	}
	/// <summary>
	/// The name is compared against each UiText key in order, and the first match wins. When
	/// isSponsor is true the name is ignored, and a value is appended to Sponsor, joined by
	/// UiText.car, only if it contains a '.'.
	/// </summary>
	private void SetProfileField(string name, string value, bool isSponsor = false)
	{
		try
		{
			if (isSponsor)
			{
				if (value.Contains("."))
				{
					Sponsor += Sponsor == "" ? value : UiText.car + value;
				}
			}
			else if (name == UiText.cat)
			{
				ProfileUrl = value;
			}
			else if (name == UiText.cav)
			{
				CurrentTitle = value;
			}
			else if (name == UiText.cax)
			{
				CurrentCompany = value;
			}
			else if (name == UiText.cbh)
			{
				// Duplicates are checked by substring, so "Java" is skipped once "JavaScript" is
				// already in Skills. A null Skills throws here, and the exception is logged.
				if (!Skills.Contains(value))
				{
					Skills += Skills == "" ? value : UiText.cbs + value;
				}
			}
			else if (name == UiText.cbm)
			{
				currentCompany = value;
			}
			else if (name == UiText.caz)
			{
				// Abstract is only filled when it is empty, and Excerpt receives the same value at
				// the same time.
				if (Abstract == "")
				{
					Abstract = Excerpt = value;
				}
			}
			else if (name == UiText.cbb)
			{
				Connections = value;
			}
			else if (name == UiText.cbd)
			{
				currentTitle = value;
			}
			else if (name == UiText.cbo)
			{
				// Convert.ToInt32 throws on non-numeric text, and the catch logs it and leaves
				// Edition unchanged. "650" gives UiText.cbu and "42" stays "42".
				Edition = System.Convert.ToInt32(value) > 500 ? UiText.cbu : value;
			}
			else if (name == UiText.cbq)
			{
				Education = value;
			}
			else if (name == UiText.cbj)
			{
				Experience = value;
			}
			else if (name == UiText.cbl)
			{
				// Contributors is appended to with no duplicate check, joined by UiText.cbw.
				Contributors += Contributors == "" ? value : UiText.cbw + value;
			}
			else if (name == UiText.cbf)
			{
				Archive = value;
			}
		}
		catch (System.Exception ex)
		{
			LogException(ex);
		}
	}
	/// <summary>
	/// Fills the same three history slots as the page parser, using CurrentIndex in place of the
	/// counted entries. An index outside 1 to 3 changes nothing, and exceptions are swallowed
	/// without logging.
	/// </summary>
	private void SetExperienceField(string name, string value)
	{
		try
		{
			if (name == UiText.cby)
			{
				if (CurrentIndex == 1)
				{
					ExperienceCompanyOne = value;
				}
				else if (CurrentIndex == 2)
				{
					ExperienceCompanyTwo = value;
				}
				else if (CurrentIndex == 3)
				{
					ExperienceCompanyThree = value;
				}
			}
			else if (name == UiText.cca)
			{
				if (CurrentIndex == 1)
				{
					ExperienceTitleOne = value;
				}
				else if (CurrentIndex == 2)
				{
					ExperienceTitleTwo = value;
				}
				else if (CurrentIndex == 3)
				{
					ExperienceTitleThree = value;
				}
			}
			else if (name == UiText.ᠾᙎ)
			{
				if (CurrentIndex == 1)
				{
					ExperienceDatesOne = value;
				}
				else if (CurrentIndex == 2)
				{
					ExperienceDatesTwo = value;
				}
				else if (CurrentIndex == 3)
				{
					ExperienceDatesThree = value;
				}
			}
		}
		catch (System.Exception)
		{
		}
	}
}
