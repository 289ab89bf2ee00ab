/*
 * Stores scraped profile fields on the panel and lays out the stored work-history entries into
 * three current-role slots and three past-role columns. AssignField merges each incoming field
 * value into panel properties using first-wins, overwrite, append or de-duplicated append rules.
 * LayoutEntries orders the Entries dictionary and routes each entry to the next free current slot
 * or past column until all six are filled. BuildDateRange and FormatSpan turn year and month
 * numbers into a range label and a duration text for those slots. Every method swallows its own
 * exceptions, so a failure leaves whatever properties were already assigned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Concurrent;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Dynamic;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Word = DocumentFormat.OpenXml.Wordprocessing;
using System.Drawing.Text;
using System.Management;
using CefSharp;
using CefSharp.WinForms;
using System.Windows.Forms.VisualStyles;
using Microsoft.VisualBasic.FileIO;

public partial class BrowserPanel : UserControl
{
	/// <summary>
	/// Merges one field value into panel state; several field names share a property, so call order
	/// matters (for example, the UiText.ᤖᙅ field only sets Authors while Authors is still empty, so
	/// it loses to an earlier UiText.acp append). The force parameter is not read here.
	/// </summary>
	private void AssignField(string field, string value, bool force = false)
	{
		try
		{
			// Null or empty values never change any property.
			if (string.IsNullOrEmpty(value))
			{
				return;
			}
			if (field == UiText.acp)
			{
				// Appends with a UiText.aeb separator, so repeated calls accumulate every value.
				Authors += ((Authors == "") ? value : (UiText.aeb + value));
			}
			else if (field == UiText.ᤒᙅ)
			{
				// The value is kept as is when its lowercase form contains UiText.ᥚᙅ; otherwise
				// UiText.ᥙᙅ is prefixed.
				ProfileLink = (value.ToLower().Contains(UiText.ᥚᙅ) ? value : (UiText.ᥙᙅ + value));
			}
			else if (field == UiText.ᤔᙅ)
			{
				// First value wins; the UiText.ᥘᙅ field also writes DateText under the same rule.
				DateText = ((DateText == "") ? value : DateText);
			}
			else if (field == UiText.ᤖᙅ)
			{
				Authors = ((Authors == "") ? value : Authors);
			}
			else if (field == UiText.ᤀᙅ)
			{
				CleanedCode = ((CleanedCode == "") ? value : CleanedCode);
			}
			else if (field == UiText.ᤚᙅ)
			{
				CompletionMarker = ((CompletionMarker == "") ? value : CompletionMarker);
			}
			else if (field == UiText.ᤙᙅ)
			{
				// Categories grows with no separator, and a value already present as a substring
				// is skipped.
				if (!Categories.Contains(value))
				{
					Categories += value;
				}
			}
			else if (field == UiText.ᤞᙅ)
			{
				ErrorMarker = ((ErrorMarker == "") ? value : ErrorMarker);
			}
			else if (field == UiText.act)
			{
				AuthorEmail = ((AuthorEmail == "") ? value : AuthorEmail);
			}
			else if (field == UiText.acv)
			{
				// ProfileKind, Banner and CanonicalUrl are overwritten on every call, so the last
				// value wins.
				ProfileKind = value;
			}
			else if (field == UiText.acz)
			{
				// Keywords is shared by three fields, each joining with its own separator: "" plus
				// "x" gives "x", then "y" gives "x", separator, "y", and a later "x" (or any
				// substring of the current text) is skipped.
				Keywords = ((Keywords != "" && !Keywords.Contains(value)) ? (Keywords + UiText.ᥞᙅ + value) : ((Keywords == "") ? value : Keywords));
			}
			else if (field == UiText.adb)
			{
				Keywords = ((Keywords != "" && !Keywords.Contains(value)) ? (Keywords + UiText.ᥢᙅ + value) : ((Keywords == "") ? value : Keywords));
			}
			else if (field == UiText.ade)
			{
				AccountNumber = ((AccountNumber == "") ? value : AccountNumber);
			}
			else if (field == UiText.adg)
			{
				Banner = value;
			}
			else if (field == UiText.adi)
			{
				// Only values containing a dot are appended to Authors.
				if (value.Contains("."))
				{
					Authors += ((Authors == "") ? value : (UiText.ᥰᙅ + value));
				}
			}
			else if (field == UiText.adk)
			{
				CanonicalUrl = value.Trim();
			}
			else if (field == UiText.adm)
			{
				CompanyName = ((CompanyName == "") ? value : CompanyName);
			}
			else if (field == UiText.ado)
			{
				Keywords = ((Keywords != "" && !Keywords.Contains(value)) ? (Keywords + UiText.ᥠᙅ + value) : ((Keywords == "") ? value : Keywords));
			}
			else if (field == UiText.adq)
			{
				// Categories2 is shared by five fields; besides the substring skip, a value that
				// already contains the whole current text is also dropped, so "abc" followed by
				// "abcd" stays "abc".
				Categories2 = ((Categories2 != "" && !Categories2.Contains(value) && !value.Contains(Categories2)) ? (Categories2 + UiText.ᥦᙅ + value) : ((Categories2 == "") ? value : Categories2));
			}
			else if (field == UiText.ads)
			{
				Categories2 = ((Categories2 != "" && !Categories2.Contains(value) && !value.Contains(Categories2)) ? (Categories2 + UiText.ᥬᙅ + value) : ((Categories2 == "") ? value : Categories2));
			}
			else if (field == UiText.adu)
			{
				AuthorText += ((AuthorText == "") ? value : (UiText.aed + value));
			}
			else if (field == UiText.adw)
			{
				Edition = ((Edition == "") ? value : Edition);
			}
			else if (field == UiText.ᥘᙅ)
			{
				DateText = ((DateText == "") ? value : DateText);
			}
			else if (field == UiText.adz)
			{
				Aliases = ((Aliases == "") ? value : Aliases);
			}
			else if (field == UiText.aea)
			{
				Categories2 = ((Categories2 != "" && !Categories2.Contains(value) && !value.Contains(Categories2)) ? (Categories2 + UiText.ᥤᙅ + value) : ((Categories2 == "") ? value : Categories2));
			}
			else if (field == UiText.ᥒᙅ)
			{
				Categories2 = ((Categories2 != "" && !Categories2.Contains(value) && !value.Contains(Categories2)) ? (Categories2 + UiText.ᥨᙅ + value) : ((Categories2 == "") ? value : Categories2));
			}
			else if (field == UiText.ᥔᙅ)
			{
				Categories2 = ((Categories2 != "" && !Categories2.Contains(value) && !value.Contains(Categories2)) ? (Categories2 + UiText.ᥪᙅ + value) : ((Categories2 == "") ? value : Categories2));
			}
			else if (field == UiText.ᥖᙅ)
			{
				Genre = ((Genre == "") ? value : Genre);
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Returns an inclusive span: both the start and end months count. March 2019 to January 2021
	/// gives num 2, then 1 with endMonth 13, then 13-3+1 = 11 months, so one year and eleven
	/// months. An end before the start gives a negative or zero count and an empty string.
	/// </summary>
	private string FormatSpan(int startYear, int startMonth, int endYear, int endMonth)
	{
		int num = endYear - startYear;
		// Borrows a year when the end month falls earlier in the calendar than the start month.
		if (endMonth < startMonth)
		{
			endMonth += 12;
			num--;
		}
		int num3 = endMonth - startMonth + 1;
		// Twelve counted months roll into a year: January to December 2020 gives num 0 and num3
		// 12, which becomes one year and zero months.
		if (num3 >= 12)
		{
			num++;
			num3 -= 12;
		}
		string empty = string.Empty;
		// Each count picks one UiText unit text when it exceeds one and another otherwise; zero
		// parts are left out, and an all-zero span returns an empty string.
		if (num > 0 && num3 > 0)
		{
			empty = num.ToString() + ((num > 1) ? UiText.ᙂᙆ : UiText.ᥲᙅ) + UiText.ᙄᙆ + num3.ToString() + ((num3 > 1) ? UiText.ᙈᙆ : UiText.ᙆᙆ);
		}
		else if (num > 0)
		{
			empty = num.ToString() + ((num > 1) ? UiText.ᙘᙆ : UiText.ᙊᙆ);
		}
		else if (num3 > 0)
		{
			empty = num3.ToString() + ((num3 > 1) ? UiText.ᙾᙆ : UiText.ᙎᙆ);
		}
		return empty;
	}

	/// <summary>
	/// Writes a range label and duration for a past role through the ref arguments; when startYear
	/// is zero no branch matches and both keep their previous values.
	/// </summary>
	private void BuildDateRange(int startYear, int startMonth, int endYear, int endMonth, ref string range, ref string duration)
	{
		try
		{
			// Builds comparable yyyymm numbers, for example 2018 and 7 give 201807.
			string value = startYear.ToString().PadLeft(4, '0') + startMonth.ToString().PadLeft(2, '0');
			string value2 = endYear.ToString().PadLeft(4, '0') + endMonth.ToString().PadLeft(2, '0');
			// A start later than the end passes the pair to FormatSpan swapped, so the duration is
			// never computed backwards.
			if (startYear != 0 && endYear != 0 && Convert.ToInt32(value) > Convert.ToInt32(value2))
			{
				duration = FormatSpan(endYear, endMonth, startYear, startMonth);
				range = monthNames[(startMonth > 0) ? (startMonth - 1) : 0].Substring(0, 3) + " " + endYear.ToString() + UiText.ᙒᙆ + monthNames[(endMonth > 0) ? (endMonth - 1) : 0].Substring(0, 3) + " " + endYear.ToString();
			}
			else if (startYear != 0 && endYear != 0 && Convert.ToInt32(value) < Convert.ToInt32(value2))
			{
				duration = FormatSpan(startYear, startMonth, endYear, endMonth);
				range = monthNames[(startMonth > 0) ? (startMonth - 1) : 0].Substring(0, 3) + " " + startYear.ToString() + UiText.ᙔᙆ + monthNames[(endMonth > 0) ? (endMonth - 1) : 0].Substring(0, 3) + " " + endYear.ToString();
			}
			else if (startYear != 0 && endYear != 0 && Convert.ToInt32(value) == Convert.ToInt32(value2))
			{
				duration = FormatSpan(startYear, startMonth, endYear, endMonth);
				range = monthNames[(startMonth > 0) ? (startMonth - 1) : 0].Substring(0, 3) + " " + startYear.ToString() + UiText.ᙖᙆ + monthNames[(endMonth > 0) ? (endMonth - 1) : 0].Substring(0, 3) + " " + endYear.ToString();
			}
			else if (startYear != 0 && endYear == 0)
			{
				// An end year of zero means open-ended, so the duration runs to today's month.
				duration = FormatSpan(startYear, startMonth, DateTime.Today.Year, DateTime.Today.Month);
				range = monthNames[(startMonth > 0) ? (startMonth - 1) : 0].Substring(0, 3) + " " + startYear.ToString() + UiText.ᙀᙆ;
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Fills current slots (num) and past columns (num2) in one pass; entries beyond the six slots
	/// are ignored.
	/// </summary>
	private void LayoutEntries(int order = 0)
	{
		try
		{
			// Only the first entry in dictionary enumeration order decides whether DateRange text
			// drives the sort.
			bool flag = false;
			foreach (KeyValuePair<string, Entry> item in Entries)
			{
				if (item.Value.DateRange != "")
				{
					flag = true;
				}
				break;
			}
			IOrderedEnumerable<KeyValuePair<string, Entry>> orderedEnumerable;
			// Without DateRange text, order 1 sorts by Month ascending and any other value sorts by
			// Summary descending; with it, entries sort by Duration ascending.
			if (!flag)
			{
				orderedEnumerable = ((order != 1) ? Entries.OrderByDescending((KeyValuePair<string, Entry> p) => p.Value.Summary) : Entries.OrderBy((KeyValuePair<string, Entry> p) => p.Value.Month));
			}
			else
			{
				orderedEnumerable = Entries.OrderBy((KeyValuePair<string, Entry> p) => p.Value.Duration);
			}
			int num = 1;
			int num2 = 1;
			foreach (KeyValuePair<string, Entry> item2 in orderedEnumerable)
			{
				// The loop ends only once both counters have passed three.
				if (num2 > 3 && num > 3)
				{
					break;
				}
				bool flag2 = false;
				if (item2.Value.DateRange != "")
				{
					// DateRange text with at most four digits counts as current, as does text with
					// ']' marks holding fewer than eight digits per mark; two four-digit years
					// give eight digits and fail the first test.
					if (Enumerable.Count(item2.Value.DateRange, char.IsDigit) <= 4 || (item2.Value.DateRange.Contains("]") && Enumerable.Count(item2.Value.DateRange, char.IsDigit) < (item2.Value.DateRange.Split(new char[1] { ']' }).Length - 1) * 8))
					{
						flag2 = true;
					}
					else if (item2.Value.DateRange.Contains(UiText.ᙚᙆ))
					{
						// Each piece of the DateRange text is tested separately, and the first piece
						// that passes marks the entry current.
						string[] array = item2.Value.DateRange.Split(new string[1] { UiText.ᙙᙆ }, StringSplitOptions.None);
						if (array.Length != 0)
						{
							string[] array2 = array;
							foreach (string text in array2)
							{
								if (text.Contains(UiText.ᙞᙆ))
								{
									string[] array3 = text.Split(new char[1] { '\ufffd' });
									if (array3.Length <= 1 || Enumerable.Count(array3[0], char.IsDigit) > 4)
									{
										continue;
									}
									flag2 = true;
									break;
								}
								// Single-character pieces are never counted.
								if (text.Length > 1 && Enumerable.Count(text, char.IsDigit) <= 4)
								{
									flag2 = true;
									break;
								}
							}
						}
					}
				}
				// An entry is also current when exactly one of Year and EndYear is nonzero; when all
				// three current slots are taken it falls through to the past columns instead.
				if (flag2 || (item2.Value.Year == 0 && item2.Value.EndYear != 0) || (item2.Value.Year != 0 && item2.Value.EndYear == 0))
				{
					if (num <= 3)
					{
						// UiText.ᙠᙆ is removed from Industry before that value is copied into the
						// slot.
						item2.Value.Industry = item2.Value.Industry.Replace(UiText.ᙠᙆ, "");
						switch (num)
						{
						case 1:
							num++;
							Slot1Headline = item2.Value.Headline;
							Slot1Summary = item2.Value.Summary;
							Slot1Location = item2.Value.Location;
							Slot1Company = item2.Value.Company;
							Slot1Industry = item2.Value.Industry;
							// DateRange text and Duration are used verbatim as the label and duration;
							// otherwise the label and duration come from Year and Month, falling
							// back to EndYear and EndMonth, with the duration measured to today.
							if (item2.Value.DateRange != "")
							{
								Slot1Dates = item2.Value.DateRange;
								Slot1Duration = item2.Value.Duration;
							}
							else if (item2.Value.Year != 0)
							{
								// A month of zero or less uses the first entry of monthNames.
								Slot1Dates = monthNames[(item2.Value.Month > 0) ? (item2.Value.Month - 1) : 0].Substring(0, 3) + " " + item2.Value.Year + UiText.ᙢᙆ;
								Slot1Duration = FormatSpan(item2.Value.Year, item2.Value.Month, DateTime.Today.Year, DateTime.Today.Month);
							}
							else if (item2.Value.EndYear != 0)
							{
								Slot1Dates = monthNames[(item2.Value.EndMonth > 0) ? (item2.Value.EndMonth - 1) : 0].Substring(0, 3) + " " + item2.Value.EndYear;
								Slot1Duration = FormatSpan(item2.Value.EndYear, item2.Value.EndMonth, DateTime.Today.Year, DateTime.Today.Month);
							}
							break;
						case 2:
							num++;
							Slot2Headline = item2.Value.Headline;
							Slot2Summary = item2.Value.Summary;
							Slot2Location = item2.Value.Location;
							Slot2Company = item2.Value.Company;
							Slot2Industry = item2.Value.Industry;
							if (item2.Value.DateRange != "")
							{
								Slot2Dates = item2.Value.DateRange;
								Slot2Duration = item2.Value.Duration;
							}
							else if (item2.Value.Year != 0)
							{
								Slot2Dates = monthNames[(item2.Value.Month > 0) ? (item2.Value.Month - 1) : 0].Substring(0, 3) + " " + item2.Value.Year + UiText.ᙤᙆ;
								Slot2Duration = FormatSpan(item2.Value.Year, item2.Value.Month, DateTime.Today.Year, DateTime.Today.Month);
							}
							else if (item2.Value.EndYear != 0)
							{
								Slot2Dates = monthNames[(item2.Value.EndMonth > 0) ? (item2.Value.EndMonth - 1) : 0].Substring(0, 3) + " " + item2.Value.EndYear;
								Slot2Duration = FormatSpan(item2.Value.EndYear, item2.Value.EndMonth, DateTime.Today.Year, DateTime.Today.Month);
							}
							break;
						case 3:
							num++;
							Slot3Headline = item2.Value.Headline;
							Slot3Summary = item2.Value.Summary;
							Slot3Location = item2.Value.Location;
							Slot3Company = item2.Value.Company;
							Slot3Industry = item2.Value.Industry;
							if (item2.Value.DateRange != "")
							{
								Slot3Dates = item2.Value.DateRange;
								Slot3Duration = item2.Value.Duration;
							}
							else if (item2.Value.Year != 0)
							{
								Slot3Dates = monthNames[(item2.Value.Month > 0) ? (item2.Value.Month - 1) : 0].Substring(0, 3) + " " + item2.Value.Year + UiText.ᙦᙆ;
								Slot3Duration = FormatSpan(item2.Value.Year, item2.Value.Month, DateTime.Today.Year, DateTime.Today.Month);
							}
							else if (item2.Value.EndYear != 0)
							{
								Slot3Dates = monthNames[(item2.Value.EndMonth > 0) ? (item2.Value.EndMonth - 1) : 0].Substring(0, 3) + " " + item2.Value.EndYear;
								Slot3Duration = FormatSpan(item2.Value.EndYear, item2.Value.EndMonth, DateTime.Today.Year, DateTime.Today.Month);
							}
							break;
						}
						// Skips the past-column switch so a current entry fills only one slot.
						continue;
					}
				}
				switch (num2)
				{
				case 1:
					num2++;
					Column1Subtitle = item2.Value.Summary;
					Column1Title = item2.Value.Headline;
					Column1Company = item2.Value.Company;
					Column1Note = item2.Value.Industry;
					Column1Location = item2.Value.Location;
					if (item2.Value.DateRange != "")
					{
						Column1Label = item2.Value.DateRange;
						Column1Duration = item2.Value.Duration;
					}
					else
					{
						// Year and Month are the start and EndYear and EndMonth the end;
						// BuildDateRange leaves the label unchanged when Year is zero.
						BuildDateRange(item2.Value.Year, item2.Value.Month, item2.Value.EndYear, item2.Value.EndMonth, ref Column1Label, ref Column1Duration);
					}
					break;
				case 2:
					num2++;
					Column2Subtitle = item2.Value.Summary;
					Column2Title = item2.Value.Headline;
					Column2Company = item2.Value.Company;
					Column2Note = item2.Value.Industry;
					Column2Location = item2.Value.Location;
					if (item2.Value.DateRange != "")
					{
						Column2Label = item2.Value.DateRange;
						Column2Duration = item2.Value.Duration;
					}
					else
					{
						BuildDateRange(item2.Value.Year, item2.Value.Month, item2.Value.EndYear, item2.Value.EndMonth, ref Column2Label, ref Column2Duration);
					}
					break;
				case 3:
					num2++;
					Column3Subtitle = item2.Value.Summary;
					Column3Title = item2.Value.Headline;
					Column3Company = item2.Value.Company;
					Column3Note = item2.Value.Industry;
					Column3Location = item2.Value.Location;
					if (item2.Value.DateRange != "")
					{
						Column3Label = item2.Value.DateRange;
						Column3Duration = item2.Value.Duration;
					}
					else
					{
						BuildDateRange(item2.Value.Year, item2.Value.Month, item2.Value.EndYear, item2.Value.EndMonth, ref Column3Label, ref Column3Duration);
					}
					break;
				}
			}
		}
		catch (Exception)
		{
		}
	}
}
