/*
 * Turns crawled profile data into rows of the results grid, along two paths. When a browser page
 * finishes loading, OnProfileJsonPageCompleted cuts a JSON block out of the page text and hands it
 * to ParseObjectFields. That method, ParseObjectMembers and ParseJsonArray call each other
 * recursively and route every value to a field setter according to its member name and the name of
 * its parent. AddResultRow then turns the collected fields into one grid row. ProcessRecord
 * instead takes an already split string array and either adds a new row or fills blank cells of
 * the last row for the same account. Both paths share the per-profile fields that
 * ClearProfileFields resets, the VisitedUrls duplicate check and the same row-limit check after
 * 300 rows.
 */
using CefSharp;
using JsonTool;
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

public partial class CrawlerForm : Form
{
	/// <summary>
	/// Builds one of five contact fragments by wrapping the value in the prefix and suffix picked
	/// by the member name; unknown names are ignored. ParseJsonArray joins the fragments into Url
	/// once a contact entry object has been walked, so they must be set while that object's members
	/// are visited. Any exception is swallowed, so one bad field does not stop the walk.
	/// </summary>
	private void ApplyContactField(string name, string value)
	{
		try
		{
			if (name == UiText.ContactKey1)
			{
				contactLabel = UiText.ContactKey1Prefix + value + UiText.ContactKey1Suffix;
			}
			else if (name == UiText.ContactKey2)
			{
				contactLine = UiText.ContactKey2Prefix + value + UiText.ContactKey2Suffix;
			}
			else if (name == UiText.ContactKey3)
			{
				contactValue = UiText.ContactKey3Prefix + value + UiText.ContactKey3Suffix;
			}
			else if (name == UiText.ContactKey4)
			{
				contactPrefix = UiText.ContactKey4Prefix + value + UiText.ContactKey4Suffix;
			}
			else if (name == UiText.ContactKey5)
			{
				// The fifth fragment gets a suffix only, with no prefix.
				contactSuffix = value + UiText.ContactKey5Suffix;
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Only ever sets hasMatch and never clears it, so the caller resets it before each scan. The
	/// key test does not depend on the element, so for any other key the loop finds nothing.
	/// </summary>
	private void CheckArrayFlag(JsonTool.JsonArray array, string key)
	{
		try
		{
			for (int i = 0; i < array.Count; i++)
			{
				object obj = array[i];
				// Lowercasing the element text lets the comparison ignore the case in which the
				// Boolean value prints.
				if (JsonTool.JsonHelper.GetValueKind(obj) == JsonTool.EnumJsonValueKind.Boolean && key == UiText.ArrayFlagKey && obj.ToString().ToLower() == UiText.ArrayFlagValue)
				{
					hasMatch = true;
				}
			}
		}
		catch (Exception e)
		{
			LogException(e);
		}
	}

	/// <summary>
	/// Searches an object depth-first for the flag without writing any field. Each nested object
	/// passes its own name down as parent, so an array is checked only when it sits directly inside
	/// a member named FlagArrayParent. There is no try/catch here, so an exception reaches
	/// ParseJsonArray's catch, and that ends the rest of its array loop.
	/// </summary>
	private void ScanObjectFlags(JsonTool.JsonObject jsonObject, string parentName)
	{
		foreach (JsonObjectMember current in jsonObject)
		{
			switch (current.ValueKind)
			{
			case JsonTool.EnumJsonValueKind.Object:
				ScanObjectFlags(current.Value as JsonTool.JsonObject, current.Name);
				break;
			case JsonTool.EnumJsonValueKind.Array:
				if (parentName == UiText.FlagArrayParent)
				{
					CheckArrayFlag(current.Value as JsonTool.JsonArray, current.Name);
				}
				break;
			case JsonTool.EnumJsonValueKind.Boolean:
				if (current.Name == UiText.FlagMemberName && current.Value.ToString().ToLower() == UiText.FlagMemberValue)
				{
					hasMatch = true;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Walks the elements in order. Objects go to ParseObjectFields, nested arrays recurse, and
	/// scalars go to SetProfileField under the array's own key. For example, ["a","b"] under key k
	/// calls SetProfileField(k,"a",isList) and then SetProfileField(k,"b",isList). One try wraps
	/// the whole loop, so an exception skips all elements left in the array.
	/// </summary>
	private void ParseJsonArray(JsonTool.JsonArray array, string key, bool isList = false, string parentName = "")
	{
		try
		{
			for (int i = 0; i < array.Count; i++)
			{
				object obj = array[i];
				switch (JsonTool.JsonHelper.GetValueKind(obj))
				{
				case JsonTool.EnumJsonValueKind.Object:
					// Each contact list object first appends a separator to Url and then clears
					// the five fragments, so text from the previous entry cannot leak into this
					// one.
					if (key == UiText.ContactListKey)
					{
						Url += UiText.ContactListSeparator;
						contactLine = "";
						contactLabel = "";
						contactPrefix = "";
						contactSuffix = "";
						contactValue = "";
					}
					// At most three objects are parsed here, because CurrentIndex counts parsed
					// objects across calls until ClearProfileFields sets it back to 0. Objects in
					// which ScanObjectFlags finds the flag are skipped and not counted. For
					// example, with the flag on the 2nd of five objects, objects 1, 3 and 4 are
					// parsed, CurrentIndex reaches 3 and object 5 is ignored.
					if (parentName != "" && parentName == UiText.LimitedListKey)
					{
						hasMatch = false;
						if (CurrentIndex < 3)
						{
							ScanObjectFlags(obj as JsonTool.JsonObject, parentName);
							if (!hasMatch)
							{
								CurrentIndex++;
								ParseObjectFields(obj as JsonTool.JsonObject, parentName);
							}
						}
					}
					else
					{
						// The array's key becomes the parent name, so ParseObjectFields routes the
						// members of this object by the array's name.
						ParseObjectFields(obj as JsonTool.JsonObject, key);
					}
					// The fragments filled while walking this object are appended in this fixed
					// order, followed by the terminator.
					if (key == UiText.ContactEntryKey)
					{
						Url = Url + contactLabel + contactLine + contactValue + contactPrefix + contactSuffix + UiText.ContactEntryTerminator;
					}
					break;
				case JsonTool.EnumJsonValueKind.Array:
					// A nested array gets its index as key, and parentName falls back to "", so
					// neither the contact handling nor the three-item limit applies inside it.
					ParseJsonArray(obj as JsonTool.JsonArray, i.ToString(), isList);
					break;
				case JsonTool.EnumJsonValueKind.String:
					SetProfileField(key, obj.ToString(), isList);
					break;
				case JsonTool.EnumJsonValueKind.Number:
					// Numbers and Booleans always pass false for isList; only strings forward it.
					SetProfileField(key, obj.ToString(), false);
					break;
				case JsonTool.EnumJsonValueKind.Boolean:
					SetProfileField(key, obj.ToString(), false);
					break;
				}
			}
		}
		catch (Exception e)
		{
			LogException(e);
		}
	}

	/// <summary>
	/// Descends into every nested object, with each object's own name as parent. Arrays named
	/// MultiValueKey are parsed with isList true. Arrays directly under LimitedListParent get that
	/// name passed on, and ParseJsonArray compares it against LimitedListKey. Strings under the
	/// experience-string parent and Booleans under the experience-Boolean parent go to
	/// SetExperienceField; all other scalars, including every number, go to SetProfileField.
	/// </summary>
	private void ParseObjectMembers(JsonTool.JsonObject jsonObject, string parentName)
	{
		try
		{
			foreach (JsonObjectMember current in jsonObject)
			{
				switch (current.ValueKind)
				{
				case JsonTool.EnumJsonValueKind.Object:
					ParseObjectMembers(current.Value as JsonTool.JsonObject, current.Name);
					break;
				case JsonTool.EnumJsonValueKind.Array:
					if (current.Name == UiText.MultiValueKey)
					{
						ParseJsonArray(current.Value as JsonTool.JsonArray, current.Name, isList: true);
					}
					else if (parentName == UiText.LimitedListParent)
					{
						ParseJsonArray(current.Value as JsonTool.JsonArray, current.Name, parentName: parentName);
					}
					else
					{
						ParseJsonArray(current.Value as JsonTool.JsonArray, current.Name);
					}
					break;
				case JsonTool.EnumJsonValueKind.String:
					if (parentName == UiText.ExperienceStringParent)
					{
						SetExperienceField(current.Name, current.Value.ToString());
					}
					else
					{
						SetProfileField(current.Name, current.Value.ToString(), false);
					}
					break;
				case JsonTool.EnumJsonValueKind.Number:
					SetProfileField(current.Name, current.Value.ToString(), false);
					break;
				case JsonTool.EnumJsonValueKind.Boolean:
					if (parentName == UiText.ExperienceBooleanParent)
					{
						SetExperienceField(current.Name, current.Value.ToString());
					}
					else
					{
						SetProfileField(current.Name, current.Value.ToString(), false);
					}
					break;
				}
			}
		}
		catch (Exception e)
		{
			LogException(e);
		}
	}

	/// <summary>
	/// The JSON root enters here with parent "". A nested object is walked only if its name is one
	/// of the five nested keys or its parent is NestedParent; any other object is skipped together
	/// with its subtree. Strings are routed by parent to the contact, experience or profile setter.
	/// Numbers are kept only under the contact-number parent, and Booleans are ignored at this
	/// level.
	/// </summary>
	private void ParseObjectFields(JsonTool.JsonObject jsonObject, string parentName)
	{
		try
		{
			foreach (JsonObjectMember current in jsonObject)
			{
				switch (current.ValueKind)
				{
				case JsonTool.EnumJsonValueKind.Object:
					if (current.Name == UiText.NestedKey1 || current.Name == UiText.NestedKey2 || current.Name == UiText.NestedKey3 || current.Name == UiText.NestedKey4 || current.Name == UiText.NestedKey5)
					{
						ParseObjectMembers(current.Value as JsonTool.JsonObject, current.Name);
					}
					else if (parentName == UiText.NestedParent)
					{
						// Passes the parent's name rather than the child's, so the child's members
						// are handled as if they sat directly under NestedParent; objects deeper
						// down get their own names again in ParseObjectMembers.
						ParseObjectMembers(current.Value as JsonTool.JsonObject, parentName);
					}
					break;
				case JsonTool.EnumJsonValueKind.Array:
					ParseJsonArray(current.Value as JsonTool.JsonArray, current.Name);
					break;
				case JsonTool.EnumJsonValueKind.String:
					if (parentName == UiText.ContactParent)
					{
						ApplyContactField(current.Name, current.Value.ToString());
					}
					else if (parentName == UiText.ExperienceParent)
					{
						SetExperienceField(current.Name, current.Value.ToString());
					}
					else
					{
						SetProfileField(current.Name, current.Value.ToString(), false);
					}
					break;
				case JsonTool.EnumJsonValueKind.Number:
					if (parentName == UiText.ContactNumberParent)
					{
						ApplyContactField(current.Name, current.Value.ToString());
					}
					break;
				}
			}
		}
		catch (Exception e)
		{
			LogException(e);
		}
	}

	/// <summary>
	/// Resets every per-profile field to "" and both counters to 0. Url is built with += in
	/// ParseJsonArray, so without this reset one profile's contact text would carry over into the
	/// next profile. The five contact fragments are not cleared here; ParseJsonArray clears them
	/// for each contact entry.
	/// </summary>
	private void ClearProfileFields()
	{
		originalUrl = "";
		canonicalUrl = "";
		profileSlug = "";
		Skills = "";
		Notes = "";
		Edition = "";
		CurrentTitle = "";
		CurrentCompany = "";
		Experience = "";
		Abstract = "";
		Education = "";
		currentTitle = "";
		companyText = "";
		countryName = "";
		currentCompany = "";
		ExperienceCompanyOne = "";
		ExperienceTitleOne = "";
		ExperienceDatesOne = "";
		ExperienceCompanyTwo = "";
		ExperienceTitleTwo = "";
		ExperienceDatesTwo = "";
		ExperienceCompanyThree = "";
		ExperienceTitleThree = "";
		ExperienceDatesThree = "";
		Excerpt = "";
		Connections = "";
		ProfileUrl = "";
		Sponsor = "";
		Contributors = "";
		Url = "";
		CurrentIndex = 0;
		EducationIndex = 0;
		ExperienceRangeOne = "";
		ExperienceRangeOne = "";
		ExperienceRangeThree = "";
		ExperienceRangeTwo = "";
		ExperienceStartMonthOne = "";
		ExperienceStartMonthTwo = "";
		ExperienceStartMonthThree = "";
		ExperienceEndYearOne = "";
		ExperienceEndYearThree = "";
		ExperienceEndYearTwo = "";
		ExperienceEndMonthOne = "";
		ExperienceEndMonthTwo = "";
		ExperienceEndMonthThree = "";
		ExperienceSpanOne = "";
		ExperienceSpanTwo = "";
		ExperienceSpanThree = "";
		EducationStartOne = "";
		EducationStartTwo = "";
		EducationStartThree = "";
		EducationStartMonthOne = "";
		EducationStartMonthTwo = "";
		EducationStartMonthThree = "";
		EducationYearsOne = "";
		EducationYearsTwo = "";
		EducationYearsThree = "";
		EducationSpanOne = "";
		EducationSpanTwo = "";
		EducationSpanThree = "";
		Cover = "";
		Annotation = "";
		Quotation = "";
		FootNote = "";
		Bibliography = "";
		CitationText = "";
		Keyword = "";
		Acknowledgement = "";
		Affiliation = "";
		Appendix = "";
		Glossary = "";
		Preface = "";
		Foreword = "";
		Email = "";
		Identifier = "";
		EducationOne = "";
		EducationTwo = "";
		EducationThree = "";
		EducationDegreeOne = "";
		EducationDegreeTwo = "";
		EducationDegreeThree = "";
		Copyright = "";
		Reference = "";
		Review = "";
		Birthday = "";
		Archive = "";
		CompanySlug = "";
		About = "";
	}

	/// <summary>
	/// TryAdd runs first, so the url counts as visited even when the keyword filter or the empty
	/// title/company check then drops the row. A row is added only if at least one of title and
	/// company is non-empty.
	/// </summary>
	private void AddResultRow(string url)
	{
		// Contains below would throw on a null Skills value.
		if (Skills == null)
		{
			Skills = "";
		}
		// A non-blank keyword rejects any profile whose Skills already contain it.
		if (!VisitedUrls.TryAdd(url, null) || (KeywordTextBox.Text.Trim() != "" && Skills.Contains(KeywordTextBox.Text.Trim())))
		{
			return;
		}
		if (!(CurrentTitle == "") || !(CurrentCompany == ""))
		{
			DataGridViewRowCollection rows = resultsGrid.Rows;
			// The 27 values are written by position, so their order must match the grid's column
			// order.
			object[] array = new object[27];
			array[0] = ProfileUrl;
			array[1] = CurrentTitle;
			array[2] = CurrentCompany;
			array[3] = Skills;
			array[4] = Experience;
			array[5] = Education;
			array[6] = Notes;
			array[7] = currentTitle;
			array[8] = currentCompany;
			array[9] = Sponsor;
			array[10] = ExperienceCompanyOne;
			array[11] = ExperienceTitleOne;
			array[12] = ExperienceDatesOne;
			array[13] = ExperienceCompanyTwo;
			array[14] = ExperienceTitleTwo;
			array[15] = ExperienceDatesTwo;
			array[16] = ExperienceCompanyThree;
			array[17] = ExperienceTitleThree;
			array[18] = ExperienceDatesThree;
			array[19] = Connections;
			array[20] = Abstract;
			array[21] = Excerpt;
			array[22] = Url;
			array[23] = Edition;
			array[24] = Contributors;
			array[25] = keywordText.Trim();
			array[26] = url;
			rows.Add(array);
			retryCount = 1;
			// The label shows the row count minus one.
			countLabel2.Text = UiText.CountLabelPrefix + (resultsGrid.RowCount - 1).ToString();
			// Saves when the grid reaches savedRowCount plus autoSaveRowCount rows; for example,
			// with 100 rows saved and a step of 50, the save happens at 150 rows.
			if (resultsGrid.RowCount >= savedRowCount + autoSaveRowCount)
			{
				SaveRowsIncrement();
			}
		}
	}

	/// <summary>
	/// Handles one loaded profile page and turns its embedded JSON into a grid row.
	/// </summary>
	private void OnProfileJsonPageCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
	{
		try
		{
			if (stopRequested)
			{
				getTS(true, false);
				return;
			}
			WebBrowser webBrowser = sender as WebBrowser;
			if (webBrowser == null)
			{
				return;
			}
			// The handler unsubscribes itself before doing any work, so later navigations of the
			// same browser do not run it again.
			webBrowser.DocumentCompleted -= OnProfileJsonPageCompleted;
			if (getTS(false, false))
			{
				return;
			}
			string text = CurrentProfileUrl;
			text = text.Replace(UiText.UrlStripA, "").Replace(UiText.UrlStripB, "");
			// The profile key is CurrentProfileUrl with two substrings removed, cut off before the
			// first comma; "abc, x" gives "abc". Without a comma, IndexOf returns -1, Substring
			// throws, and the catch logs it, so the page yields no row.
			string profileKey = text.Substring(0, text.IndexOf(',')).Trim();
			if (webBrowser.Document == null)
			{
				return;
			}
			string text2 = UiText.JsonStartMarker;
			string text3 = UiText.JsonEndMarker;
			string documentText = webBrowser.DocumentText;
			// A page counts as blocked only when the regex group contains the blocked marker and
			// the JSON start marker is missing; processing then stops and a warning is shown.
			if (Regex.Match(documentText, UiText.PagePattern, RegexOptions.IgnoreCase).Groups[UiText.PatternGroup].Value.Contains(UiText.BlockedMarker) && !documentText.Contains(text2))
			{
				getTS(true, true);
				MessageBox.Show(this, UiText.BlockedMessageLine1 + Environment.NewLine + Environment.NewLine + UiText.BlockedMessageLine2 + Environment.NewLine + Environment.NewLine + UiText.BlockedMessageLine3 + Environment.NewLine + Environment.NewLine + UiText.BlockedMessageLine4, UiText.BlockedMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			if (!documentText.Contains(text2))
			{
				return;
			}
			// The JSON is the text between the first start marker and the first end marker after
			// it. With the start marker at index 10 and 5 long, num is 15; an end marker at 40
			// gives Substring(15, 25). A missing end marker gives -1, which is less than num, so
			// the method returns.
			int num = documentText.IndexOf(text2) + text2.Length;
			int num2 = documentText.IndexOf(text3, num);
			if (num2 < num)
			{
				return;
			}
			string json = documentText.Substring(num, num2 - num);
			// Invalid JSON is skipped, but a row is still attempted from whatever fields are
			// already set.
			if (IsValidJson(json))
			{
				JsonTool.JsonObject jsonObject = new JsonTool.JsonObject(json);
				ParseObjectFields(jsonObject, "");
				jsonObject.Dispose();
				jsonObject = null;
			}
			// Filling in a default title here lets AddResultRow's title/company check pass for
			// this case.
			if (Archive == UiText.ArchiveMarker && string.IsNullOrEmpty(CurrentTitle))
			{
				CurrentTitle = UiText.DefaultTitle;
			}
			// With UseProxy, the whole page text is normalized and merged into Skills.
			if (UseProxy)
			{
				string inputString = NormalizeSkills(webBrowser.DocumentText);
				Skills = NormalizeSkills(Skills + " " + inputString);
			}
			AddResultRow(profileKey);
			TargetUrl = "";
			// Returns unless checkCount differs from expectedGridCount and the grid holds more
			// than 300 rows. The lock plus IsFirstRun make the stop and the message happen only
			// once, even when several handlers get here at the same time.
			if (checkCount == expectedGridCount || resultsGrid.RowCount <= 300)
			{
				return;
			}
			lock (syncLock)
			{
				if (!IsFirstRun)
				{
					return;
				}
				stopRequested = true;
				getTS(true, false);
				IsFirstRun = false;
				MessageBox.Show(limitMessage);
				if (crawler.Activate() == expectedGridCount)
				{
					ResetSession(true, false, "");
				}
			}
		}
		catch (Exception ex)
		{
			LogException(ex);
		}
	}

	/// <summary>
	/// Each record has fixed positions: indexes 1 to 69 feed named columns, Length-6 is the account
	/// key used for the duplicate check, and Length-5 is a second URL. A new account with a title
	/// or company becomes a new row; any other record can only fill blank cells of the last row for
	/// the same account.
	/// </summary>
	private void ProcessRecord(string[] values)
	{
		RowContext context = new RowContext();
		context.Owner = this;
		context.Values = values;
		try
		{
			if (stopRequested)
			{
				getTS(true, false);
				return;
			}
			if (values[4] == null)
			{
				values[4] = "";
			}
			// In networkMode 2, the included status lets a record through without a title or
			// company. Because of short-circuiting, TryAdd marks the account only when the first
			// condition holds.
			if ((values[2] != "" || values[3] != "" || (networkMode == 2 && values[58] == UiText.IncludedStatus)) && VisitedUrls.TryAdd(values[values.Length - 6], null))
			{
				CellRowWriter writer = new CellRowWriter();
				writer.Context = context;
				// The placeholder status swaps in display values after the admission check has
				// already passed.
				if (values[58] == UiText.PlaceholderStatus)
				{
					values[2] = UiText.PlaceholderTitle;
					values[3] = UiText.PlaceholderCompany;
				}
				// Recording the second URL here keeps the else branch from logging it later.
				if (values[values.Length - 5] != "")
				{
					VisitedUrls.TryAdd(values[values.Length - 5], null);
				}
				// Row 0 of the grid is the template, so the grid must already hold a row. Cells
				// are found through the header names in gridColumnNames; a missing name gives -1
				// and throws.
				writer.Row = (DataGridViewRow)resultsGrid.Rows[0].Clone();
				DataGridViewCellCollection cells = writer.Row.Cells;
				if (values[1] == "")
				{
					cells[gridColumnNames.IndexOf(UiText.Column1Fallback)].Value = CurrentProfileUrl;
				}
				else
				{
					cells[gridColumnNames.IndexOf(UiText.Column1)].Value = values[1];
				}
				cells[gridColumnNames.IndexOf(UiText.Column2)].Value = values[2];
				cells[gridColumnNames.IndexOf(UiText.Column3)].Value = values[3];
				// Removes the search keyword from this field; "C# developer" with keyword "C#"
				// becomes " developer".
				cells[gridColumnNames.IndexOf(UiText.Column4)].Value = ((values[4] != "" && SearchKeyword != "") ? values[4].Replace(SearchKeyword, "") : values[4]);
				cells[gridColumnNames.IndexOf(UiText.Column5)].Value = values[5];
				cells[gridColumnNames.IndexOf(UiText.Column6)].Value = values[6];
				cells[gridColumnNames.IndexOf(UiText.Column7)].Value = values[7];
				cells[gridColumnNames.IndexOf(UiText.Column8)].Value = values[8];
				cells[gridColumnNames.IndexOf(UiText.Column9)].Value = values[9];
				cells[gridColumnNames.IndexOf(UiText.Column10)].Value = values[10];
				cells[gridColumnNames.IndexOf(UiText.Column11)].Value = values[11];
				cells[gridColumnNames.IndexOf(UiText.Column12)].Value = values[12];
				cells[gridColumnNames.IndexOf(UiText.Column13)].Value = values[13];
				cells[gridColumnNames.IndexOf(UiText.Column14)].Value = values[14];
				cells[gridColumnNames.IndexOf(UiText.Column15)].Value = values[15];
				cells[gridColumnNames.IndexOf(UiText.Column16)].Value = values[16];
				cells[gridColumnNames.IndexOf(UiText.Column17)].Value = values[17];
				cells[gridColumnNames.IndexOf(UiText.Column18)].Value = values[18];
				cells[gridColumnNames.IndexOf(UiText.Column19)].Value = values[19];
				cells[gridColumnNames.IndexOf(UiText.Column20)].Value = values[20];
				cells[gridColumnNames.IndexOf(UiText.Column21)].Value = values[21];
				cells[gridColumnNames.IndexOf(UiText.Column22)].Value = values[22];
				cells[gridColumnNames.IndexOf(UiText.Column23)].Value = values[23];
				cells[gridColumnNames.IndexOf(UiText.Column24)].Value = values[24];
				cells[gridColumnNames.IndexOf(UiText.Column25)].Value = values[25];
				cells[gridColumnNames.IndexOf(UiText.Column26)].Value = values[26];
				cells[gridColumnNames.IndexOf(UiText.Column27)].Value = values[27];
				cells[gridColumnNames.IndexOf(UiText.Column28)].Value = values[28];
				cells[gridColumnNames.IndexOf(UiText.Column29)].Value = values[29];
				cells[gridColumnNames.IndexOf(UiText.Column30)].Value = values[30];
				cells[gridColumnNames.IndexOf(UiText.Column31)].Value = values[31];
				cells[gridColumnNames.IndexOf(UiText.Column32)].Value = values[32];
				cells[gridColumnNames.IndexOf(UiText.Column33)].Value = values[33];
				cells[gridColumnNames.IndexOf(UiText.Column34)].Value = values[34];
				cells[gridColumnNames.IndexOf(UiText.Column35)].Value = values[35];
				cells[gridColumnNames.IndexOf(UiText.Column36)].Value = values[36];
				cells[gridColumnNames.IndexOf(UiText.Column37)].Value = values[37];
				cells[gridColumnNames.IndexOf(UiText.Column38)].Value = values[38];
				cells[gridColumnNames.IndexOf(UiText.Column39)].Value = values[39];
				cells[gridColumnNames.IndexOf(UiText.Column40)].Value = values[40];
				cells[gridColumnNames.IndexOf(UiText.Column41)].Value = values[41];
				cells[gridColumnNames.IndexOf(UiText.Column42)].Value = values[42];
				cells[gridColumnNames.IndexOf(UiText.Column43)].Value = values[43];
				cells[gridColumnNames.IndexOf(UiText.Column44)].Value = values[44];
				cells[gridColumnNames.IndexOf(UiText.Column45)].Value = values[45];
				cells[gridColumnNames.IndexOf(UiText.Column46)].Value = values[46];
				cells[gridColumnNames.IndexOf(UiText.Column47)].Value = values[47];
				cells[gridColumnNames.IndexOf(UiText.Column48)].Value = values[48];
				cells[gridColumnNames.IndexOf(UiText.Column49)].Value = values[49];
				cells[gridColumnNames.IndexOf(UiText.Column50)].Value = values[50];
				cells[gridColumnNames.IndexOf(UiText.Column51)].Value = values[51];
				cells[gridColumnNames.IndexOf(UiText.Column52)].Value = values[52];
				cells[gridColumnNames.IndexOf(UiText.Column53)].Value = values[53];
				// TrimKnownSuffix changes values 54 and 55 by reference before they are written.
				TrimKnownSuffix(ref values[55], ref values[54]);
				cells[gridColumnNames.IndexOf(UiText.Column54)].Value = values[54];
				cells[gridColumnNames.IndexOf(UiText.Column55)].Value = values[55];
				cells[gridColumnNames.IndexOf(UiText.Column56)].Value = values[56];
				cells[gridColumnNames.IndexOf(UiText.Column57)].Value = values[57];
				cells[gridColumnNames.IndexOf(UiText.Column58)].Value = values[58];
				cells[gridColumnNames.IndexOf(UiText.Column59)].Value = values[59];
				cells[gridColumnNames.IndexOf(UiText.Column60)].Value = values[60];
				cells[gridColumnNames.IndexOf(UiText.Column61)].Value = values[61];
				cells[gridColumnNames.IndexOf(UiText.Column62)].Value = values[62];
				// Value 63 is not copied; the keyword column gets the trimmed keyword text
				// instead.
				cells[gridColumnNames.IndexOf(UiText.Column66)].Value = values[66];
				cells[gridColumnNames.IndexOf(UiText.Column67)].Value = values[67];
				cells[gridColumnNames.IndexOf(UiText.Column68)].Value = values[68];
				cells[gridColumnNames.IndexOf(UiText.Column69)].Value = values[69];
				cells[gridColumnNames.IndexOf(UiText.KeywordColumn)].Value = keywordText.Trim();
				cells[gridColumnNames.IndexOf(UiText.Column64)].Value = values[64];
				cells[gridColumnNames.IndexOf(UiText.Column65)].Value = values[65];
				// Remembers the account and row index so that later partial records for this
				// account fill this row. The index is read before the new row is added.
				accountName = values[values.Length - 6];
				currentRowIndex = resultsGrid.Rows.Count - 1;
				// Invoke runs the add on the grid's UI thread and waits for it to finish.
				resultsGrid.Invoke(new MethodInvoker(writer.AddRow));
				retryCount = 1;
				countLabel2.Invoke(new MethodInvoker(context.UpdateCount));
				if (resultsGrid.RowCount >= savedRowCount + autoSaveRowCount)
				{
					SaveRowsIncrement();
				}
			}
			else
			{
				if (values[values.Length - 5] != "" && VisitedUrls.TryAdd(values[values.Length - 5], null))
				{
					AppendLogLine(values[values.Length - 5]);
				}
				// Merges a record into the remembered row. A cell is written only when the
				// incoming value is non-blank and the cell is empty, so existing values are never
				// overwritten. Each column's header is looked up through gridColumnNames. Because
				// Invoke waits, ColumnIndex cannot change before WriteCell reads it.
				if (values[values.Length - 6] == accountName && currentRowIndex > -1)
				{
					CellWriter cellWriter = new CellWriter();
					cellWriter.Context = context;
					cellWriter.ColumnIndex = 1;
					while (cellWriter.ColumnIndex < values.Length - 7)
					{
						if (values[cellWriter.ColumnIndex] != null && values[cellWriter.ColumnIndex].Trim() != "" && resultsGrid[gridColumnNames.IndexOf(resultsGrid.Columns[cellWriter.ColumnIndex - 1].HeaderText), currentRowIndex].Value.ToString() == "")
						{
							resultsGrid.Invoke(new MethodInvoker(cellWriter.WriteCell));
						}
						cellWriter.ColumnIndex++;
					}
				}
			}
			// This is the same one-time row-limit check as in the page handler.
			TargetUrl = "";
			if (checkCount == expectedGridCount || resultsGrid.RowCount <= 300)
			{
				return;
			}
			lock (syncLock)
			{
				if (!IsFirstRun)
				{
					return;
				}
				stopRequested = true;
				getTS(true, false);
				IsFirstRun = false;
				MessageBox.Show(limitMessage);
				if (crawler.Activate() == expectedGridCount)
				{
					ResetSession(true, false, "");
				}
			}
		}
		catch (Exception e)
		{
			LogException(e);
		}
	}

	/// <summary>
	/// Asks for the focused frame's HTML asynchronously; the continuation stores Result and sets
	/// Completed, and WaitForFlag receives that field by reference so it can see the change. If
	/// anything throws before completion, the preset "" is returned.
	/// </summary>
	private string GetFrameHtml()
	{
		FocusedFrameReader reader = new FocusedFrameReader();
		reader.Owner = this;
		IFrame focusedFrame = WebBrowserExtensions.GetFocusedFrame(browser);
		reader.Result = "";
		reader.Completed = false;
		try
		{
			FrameScriptExtensions.GetFrameHtml(focusedFrame).ContinueWith(reader.OnTaskCompleted);
			WaitForFlag(ref reader.Completed);
		}
		catch
		{
		}
		return reader.Result;
	}
}
