/*
 * Walks a parsed JSON tree, captures one person record's values into form fields, formats them and
 * emits one delimited row per record. ProcessJsonArray and ProcessJsonObject call each other
 * recursively and pass a "+"-joined path of member names, which decides where each string or
 * number is stored through StoreField, StoreExperience or StoreEducation. When ProcessJsonArray
 * reaches an object at the top-level record path, it clears the fields, walks that object, and
 * then turns the year/month pairs into month-year ranges and spans. It then joins everything with
 * Separator and either adds the row to rows or passes it to HandleMessage. The three small helpers
 * at the end test or strip text and return a fallback value on any exception.
 */
using JsonTool;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

public partial class CrawlerForm : Form
{
	/// <summary>
	/// path is the "+"-joined member path of this array. collectRows decides whether finished rows
	/// go into rows or to HandleMessage. An exception anywhere outside the inner catches stops the
	/// rest of the array and is shown in a message box.
	/// </summary>
	private void ProcessJsonArray(JsonArray array, string path, ref List<string> rows, bool fromArray = false, int parentIndex = -1, bool collectRows = false)
	{
		try
		{
			for (int index = 0; index < array.Count; index++)
			{
				// These counters are fields and go up once per element, null ones included, before
				// the element is examined. Nested arrays under the same record keep counting from
				// where earlier ones stopped until the counters are reset for the next record.
				if (path.Contains(UiText.dkv))
				{
					CurrentIndex++;
				}
				else if (path.Contains(UiText.dkx))
				{
					EducationIndex++;
				}
				object item = array[index];
				switch (JsonHelper.GetValueKind(item))
				{
				case EnumJsonValueKind.Null:
					continue;
				case EnumJsonValueKind.Object:
					// Only objects sitting directly at this path count as whole records. Each one
					// starts with zeroed counters and cleared fields, so no values leak from the
					// previous person.
					if (path == UiText.dkz)
					{
						EducationIndex = 0;
						CurrentIndex = 0;
						ClearProfileFields();
						ProcessJsonObject(item as JsonObject, path, ref rows, index, collectRows);
						// A record with neither a title nor a company produces no row, though its
						// fields stay filled until the next record clears them.
						if (!(CurrentTitle == "") || !(CurrentCompany == ""))
						{
							try
							{
								try
								{
									// These parses sit outside the inner try blocks. Non-numeric
									// text throws to the outer catch, which skips all the date
									// formatting below, but the row is still built.
									int year = ((!string.IsNullOrEmpty(EducationStartOne)) ? Convert.ToInt32(EducationStartOne) : 0);
									int month = ((!string.IsNullOrEmpty(EducationStartMonthOne)) ? Convert.ToInt32(EducationStartMonthOne) : 0);
									try
									{
										// Each number gets one of two suffixes, chosen by whether
										// it equals "1". For example, EducationYearsOne "3" gives
										// "3" plus UiText.dlh. EducationSpanOne becomes the
										// EducationYearsOne part, then UiText.ᠾᙔ when both are set,
										// then the EducationSpanOne part; an empty part contributes
										// nothing. The next two lines have the same shape.
										EducationSpanOne = (((EducationYearsOne != "") ? (EducationYearsOne + ((EducationYearsOne != "1") ? UiText.dlh : UiText.dlg)) : "") + ((EducationYearsOne != "" && EducationSpanOne != "") ? UiText.ᠾᙔ : "") + ((EducationSpanOne != "") ? (EducationSpanOne + ((EducationSpanOne != "1") ? UiText.dle : UiText.dlc)) : ""));
										EducationSpanTwo = (((EducationYearsTwo != "") ? (EducationYearsTwo + ((EducationYearsTwo != "1") ? UiText.ᠢᙔ : UiText.ᠠᙔ)) : "") + ((EducationYearsTwo != "" && EducationSpanTwo != "") ? UiText.dlj : "") + ((EducationSpanTwo != "") ? (EducationSpanTwo + ((EducationSpanTwo != "1") ? UiText.dln : UiText.dll)) : ""));
										EducationSpanThree = (((EducationYearsThree != "") ? (EducationYearsThree + ((EducationYearsThree != "1") ? UiText.ᠬᙔ : UiText.ᠪᙔ)) : "") + ((EducationYearsThree != "" && EducationSpanThree != "") ? UiText.ᠤᙔ : "") + ((EducationSpanThree != "") ? (EducationSpanThree + ((EducationSpanThree != "1") ? UiText.ᠨᙔ : UiText.ᠦᙔ)) : ""));
									}
									catch
									{
									}
									try
									{
										// A year of 0, meaning empty, leaves the field untouched. A
										// month of 0 or empty falls back to index 0. For example,
										// EducationStartOne "2018" with EducationStartMonthOne "3"
										// becomes the first three characters of monthNames[2], then
										// " 2018", then the suffix.
										if (year != 0)
										{
											EducationStartOne = monthNames[((month > 0) ? (month - 1) : 0)].Substring(0, 3) + " " + year.ToString() + UiText.ᠮᙔ;
										}
										year = (string.IsNullOrEmpty(EducationStartTwo) ? 0 : Convert.ToInt32(EducationStartTwo));
										month = (string.IsNullOrEmpty(EducationStartMonthTwo) ? 0 : Convert.ToInt32(EducationStartMonthTwo));
										if (year != 0)
										{
											EducationStartTwo = monthNames[((month > 0) ? (month - 1) : 0)].Substring(0, 3) + " " + year.ToString() + UiText.ᠰᙔ;
										}
										year = (string.IsNullOrEmpty(EducationStartThree) ? 0 : Convert.ToInt32(EducationStartThree));
										month = (string.IsNullOrEmpty(EducationStartMonthThree) ? 0 : Convert.ToInt32(EducationStartMonthThree));
										if (year != 0)
										{
											EducationStartThree = monthNames[((month > 0) ? (month - 1) : 0)].Substring(0, 3) + " " + year.ToString() + UiText.ᠲᙔ;
										}
									}
									catch
									{
									}
									// Each start/end pair is ordered so the span always runs from
									// the earlier year to the later one. When the years are equal,
									// the pair is formatted in its given order.
									int startYear = (string.IsNullOrEmpty(ExperienceRangeOne) ? 0 : Convert.ToInt32(ExperienceRangeOne));
									int endYear = (string.IsNullOrEmpty(ExperienceEndYearOne) ? 0 : Convert.ToInt32(ExperienceEndYearOne));
									int startMonth = (string.IsNullOrEmpty(ExperienceStartMonthOne) ? 0 : Convert.ToInt32(ExperienceStartMonthOne));
									int endMonth = (string.IsNullOrEmpty(ExperienceEndMonthOne) ? 0 : Convert.ToInt32(ExperienceEndMonthOne));
									try
									{
										if (startYear != 0 && endYear != 0 && startYear > endYear)
										{
											// For example, start 2019/2 with end 2015/6 is swapped
											// into FormatSpan(2015, 6, 2019, 2). ExperienceRangeOne
											// then reads as the 2015 month text, the separator
											// text, and then the 2019 month text.
											ExperienceSpanOne = FormatSpan(endYear, endMonth, startYear, startMonth);
											ExperienceRangeOne = monthNames[((endMonth > 0) ? (endMonth - 1) : 0)].Substring(0, 3) + " " + endYear.ToString() + UiText.ᡂᙔ + monthNames[((startMonth > 0) ? (startMonth - 1) : 0)].Substring(0, 3) + " " + startYear;
										}
										else if (startYear != 0 && endYear != 0 && startYear <= endYear)
										{
											ExperienceSpanOne = FormatSpan(startYear, startMonth, endYear, endMonth);
											ExperienceRangeOne = monthNames[((startMonth > 0) ? (startMonth - 1) : 0)].Substring(0, 3) + " " + startYear + UiText.ᡄᙔ + monthNames[((endMonth > 0) ? (endMonth - 1) : 0)].Substring(0, 3) + " " + endYear.ToString();
										}
										else if (startYear != 0 && endYear == 0)
										{
											// With no end year, the range is treated as still
											// open. Its span is measured up to today's year and
											// month, so the same data yields a different span on a
											// later run.
											ExperienceSpanOne = FormatSpan(startYear, startMonth, DateTime.Today.Year, DateTime.Today.Month);
											ExperienceRangeOne = monthNames[((startMonth > 0) ? (startMonth - 1) : 0)].Substring(0, 3) + " " + startYear + UiText.ᡆᙔ;
										}
									}
									catch
									{
									}
									// Each range block has its own try, so a bad number in one
									// pair leaves the other pairs still formatted.
									try
									{
										startYear = (string.IsNullOrEmpty(ExperienceRangeTwo) ? 0 : Convert.ToInt32(ExperienceRangeTwo));
										endYear = (string.IsNullOrEmpty(ExperienceEndYearTwo) ? 0 : Convert.ToInt32(ExperienceEndYearTwo));
										startMonth = (string.IsNullOrEmpty(ExperienceStartMonthTwo) ? 0 : Convert.ToInt32(ExperienceStartMonthTwo));
										endMonth = (string.IsNullOrEmpty(ExperienceEndMonthTwo) ? 0 : Convert.ToInt32(ExperienceEndMonthTwo));
										if (startYear != 0 && endYear != 0 && startYear > endYear)
										{
											ExperienceSpanTwo = FormatSpan(endYear, endMonth, startYear, startMonth);
											ExperienceRangeTwo = monthNames[((endMonth > 0) ? (endMonth - 1) : 0)].Substring(0, 3) + " " + endYear.ToString() + UiText.ᡈᙔ + monthNames[((startMonth > 0) ? (startMonth - 1) : 0)].Substring(0, 3) + " " + startYear.ToString();
										}
										else if (startYear != 0 && endYear != 0 && startYear <= endYear)
										{
											ExperienceSpanTwo = FormatSpan(startYear, startMonth, endYear, endMonth);
											ExperienceRangeTwo = monthNames[((startMonth > 0) ? (startMonth - 1) : 0)].Substring(0, 3) + " " + startYear.ToString() + UiText.ᡊᙔ + monthNames[((endMonth > 0) ? (endMonth - 1) : 0)].Substring(0, 3) + " " + endYear.ToString();
										}
										else if (startYear != 0 && endYear == 0)
										{
											ExperienceSpanTwo = FormatSpan(startYear, startMonth, DateTime.Today.Year, DateTime.Today.Month);
											ExperienceRangeTwo = monthNames[((startMonth > 0) ? (startMonth - 1) : 0)].Substring(0, 3) + " " + startYear.ToString() + UiText.ᡘᙔ;
										}
									}
									catch
									{
									}
									try
									{
										startYear = (string.IsNullOrEmpty(ExperienceRangeThree) ? 0 : Convert.ToInt32(ExperienceRangeThree));
										endYear = (string.IsNullOrEmpty(ExperienceEndYearThree) ? 0 : Convert.ToInt32(ExperienceEndYearThree));
										startMonth = (string.IsNullOrEmpty(ExperienceStartMonthThree) ? 0 : Convert.ToInt32(ExperienceStartMonthThree));
										endMonth = (string.IsNullOrEmpty(ExperienceEndMonthThree) ? 0 : Convert.ToInt32(ExperienceEndMonthThree));
										if (startYear != 0 && endYear != 0 && startYear > endYear)
										{
											ExperienceSpanThree = FormatSpan(endYear, endMonth, startYear, startMonth);
											ExperienceRangeThree = monthNames[((endMonth > 0) ? (endMonth - 1) : 0)].Substring(0, 3) + " " + endYear.ToString() + UiText.ᡎᙔ + monthNames[((startMonth > 0) ? (startMonth - 1) : 0)].Substring(0, 3) + " " + startYear.ToString();
										}
										else if (startYear != 0 && endYear != 0 && startYear <= endYear)
										{
											ExperienceSpanThree = FormatSpan(startYear, startMonth, endYear, endMonth);
											ExperienceRangeThree = monthNames[((startMonth > 0) ? (startMonth - 1) : 0)].Substring(0, 3) + " " + startYear.ToString() + UiText.dlo + monthNames[((endMonth > 0) ? (endMonth - 1) : 0)].Substring(0, 3) + " " + endYear.ToString();
										}
										else if (startYear != 0 && endYear == 0)
										{
											ExperienceSpanThree = FormatSpan(startYear, startMonth, DateTime.Today.Year, DateTime.Today.Month);
											ExperienceRangeThree = monthNames[((startMonth > 0) ? (startMonth - 1) : 0)].Substring(0, 3) + " " + startYear.ToString() + UiText.ᡒᙔ;
										}
									}
									catch
									{
									}
								}
								catch
								{
								}
								// Only the text before the first comma is kept, so the slug and
								// the URL cannot add extra fields to a comma-delimited row.
								if (CompanySlug.Contains(','))
								{
									CompanySlug = CompanySlug.Substring(0, CompanySlug.IndexOf(','));
								}
								if (ProfileUrl.Contains(','))
								{
									ProfileUrl = ProfileUrl.Substring(0, ProfileUrl.IndexOf(','));
								}
								// An email equal to this fixed text is exported as empty.
								if (Email == UiText.ᡔᙔ)
								{
									Email = "";
								}
								// Adding the trailing slash here means the same profile always
								// exports with the same URL form, whether or not the source
								// included the slash.
								if (ProfileUrl != "" && !ProfileUrl.EndsWith("/"))
								{
									ProfileUrl += "/";
								}
								// Column order is fixed by this concatenation, and adjacent
								// Separator pairs produce empty columns. Inserting or moving a
								// field shifts every later column for whatever reads these rows.
								string row = UiText.ᡖᙔ + Separator + ProfileUrl + Separator + CurrentTitle + Separator + CurrentCompany + Separator + Skills + Separator + Experience + Separator + Education + Separator + Notes + Separator + Birthday + Separator + Foreword + Separator + EducationOne + Separator + EducationDegreeOne + Separator + EducationStartOne + Separator + EducationSpanOne + Separator + Bibliography + Separator + Sponsor + Separator + Cover + Separator + FootNote + Separator + EducationTwo + Separator + EducationDegreeTwo + Separator + EducationStartTwo + Separator + EducationSpanTwo + Separator + CitationText + Separator + Annotation + Separator + Acknowledgement + Separator + EducationThree + Separator + EducationDegreeThree + Separator + EducationStartThree + Separator + EducationSpanThree + Separator + Keyword + Separator + Quotation + Separator + Affiliation + Separator + ExperienceCompanyOne + Separator + ExperienceTitleOne + Separator + ExperienceRangeOne + Separator + ExperienceSpanOne + Separator + Appendix + Separator + ExperienceDatesOne + Separator + Copyright + Separator + ExperienceCompanyTwo + Separator + ExperienceTitleTwo + Separator + ExperienceRangeTwo + Separator + ExperienceSpanTwo + Separator + Glossary + Separator + ExperienceDatesTwo + Separator + Reference + Separator + ExperienceCompanyThree + Separator + ExperienceTitleThree + Separator + ExperienceRangeThree + Separator + ExperienceSpanThree + Separator + Preface + Separator + ExperienceDatesThree + Separator + Review + Separator + Connections + Separator + Abstract + Separator + Excerpt + Separator + Url + Separator + Edition + Separator + Email + Separator + Identifier + Separator + Contributors + Separator + companyText + Separator + countryName + Separator + Separator + CompanySlug + Separator + About + Separator + Separator + Separator + Separator;
								// In collect mode the caller receives all rows at once through the
								// ref list. Otherwise each row is handed to HandleMessage as soon
								// as it is built.
								if (collectRows)
								{
									rows.Add(row);
								}
								else
								{
									HandleMessage(row);
								}
							}
							catch
							{
							}
						}
						continue;
					}
					// Objects found below the record level are walked with the parentIndex passed
					// down from the caller instead of this element's own position.
					ProcessJsonObject(item as JsonObject, path, ref rows, parentIndex, collectRows);
					continue;
				case EnumJsonValueKind.Array:
					// The nested array's path becomes just this element's index as text. Parent
					// path markers therefore no longer match inside it.
					ProcessJsonArray(item as JsonArray, index.ToString(), ref rows, fromArray, parentIndex, collectRows);
					continue;
				case EnumJsonValueKind.String:
					StoreField(path, item.ToString(), fromArray);
					continue;
				case EnumJsonValueKind.Number:
					StoreField(path, item.ToString(), false);
					continue;
				case EnumJsonValueKind.Boolean:
					// Booleans break out of the switch into the StoreField call below. Every other
					// kind has already continued.
					break;
				default:
					continue;
				}
				StoreField(path, item.ToString(), false);
			}
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message);
		}
	}

	/// <summary>
	/// Visits each member in order. For a nested object, the member name is added to path before
	/// recursing. A failure on one member is swallowed and the loop moves on, so a single odd value
	/// never drops the rest of the record.
	/// </summary>
	private void ProcessJsonObject(JsonObject obj, string path, ref List<string> rows, int index = -1, bool collectRows = false)
	{
		try
		{
			foreach (JsonObjectMember member in obj)
			{
				try
				{
					switch (member.ValueKind)
					{
					case EnumJsonValueKind.Object:
						ProcessJsonObject(member.Value as JsonObject, path + "+" + member.Name, ref rows, index, collectRows);
						path = path.Replace("+" + member.Name, "");
						break;
					case EnumJsonValueKind.Array:
						// Arrays are followed only for these three member names. Any other array,
						// and all its contents, is ignored.
						if (member.Name == UiText.ᡀᙔ || member.Name == UiText.ᡚᙔ || member.Name == UiText.ᡙᙔ)
						{
							ProcessJsonArray(member.Value as JsonArray, path + "+" + member.Name, ref rows, false, index, collectRows);
							path = path.Replace("+" + member.Name, "");
						}
						break;
					case EnumJsonValueKind.String:
						// The checks run in order and the first match breaks out of the switch, so
						// an experience match wins over an education match for the same member.
						if (path.Contains(UiText.ᡞᙔ))
						{
							if (member.Name == UiText.ᡠᙔ || member.Name == UiText.ᡢᙔ)
							{
								StoreExperience(member.Name, member.Value.ToString());
								break;
							}
						}
						if (path.Contains(UiText.ᡤᙔ))
						{
							if (member.Name == UiText.ᡦᙔ || member.Name == UiText.ᡨᙔ)
							{
								StoreEducation(member.Name, member.Value.ToString());
								break;
							}
						}
						// Strings outside both marked subtrees are stored under their own member
						// name. Inside those subtrees, only the four listed path and name
						// combinations are kept, each under a fixed key, and the rest are dropped.
						if (!path.Contains(UiText.ᡪᙔ) && !path.Contains(UiText.ᡬᙔ))
						{
							StoreField(member.Name, member.Value.ToString(), false);
						}
						else if (path.Contains(UiText.ᡮᙔ) && path.Contains(UiText.ᡰᙔ) && member.Name == UiText.ᡲᙔ)
						{
							StoreEducation(UiText.ᢂᙔ, member.Value.ToString());
						}
						else if (path.Contains(UiText.ᢄᙔ) && path.Contains(UiText.dlq) && member.Name == UiText.ᢈᙔ)
						{
							StoreEducation(UiText.ᢊᙔ, member.Value.ToString());
						}
						else if (path.Contains(UiText.ᢘᙔ) && path.Contains(UiText.ᢎᙔ) && member.Name == UiText.ᢾᙔ)
						{
							StoreExperience(UiText.ᢒᙔ, member.Value.ToString());
						}
						else if (path.Contains(UiText.ᢔᙔ) && path.Contains(UiText.ᢖᙔ) && member.Name == UiText.ᢀᙔ)
						{
							StoreExperience(UiText.ᢚᙔ, member.Value.ToString());
						}
						break;
					case EnumJsonValueKind.Number:
						// Inside this subtree, a number that matches none of the four specific
						// combinations is still stored as experience under its own name. In the
						// education branch below, an unmatched number is dropped.
						if (path.Contains(UiText.ᢙᙔ))
						{
							if (path.Contains(UiText.ᢞᙔ) && member.Name == UiText.ᢠᙔ)
							{
								StoreExperience(UiText.ᢢᙔ, member.Value.ToString());
								break;
							}
							if (path.Contains(UiText.ᢤᙔ) && member.Name == UiText.ᢦᙔ)
							{
								StoreExperience(UiText.ᢨᙔ, member.Value.ToString());
								break;
							}
							if (path.Contains(UiText.ᢪᙔ) && member.Name == UiText.dlu)
							{
								StoreExperience(UiText.dlw, member.Value.ToString());
								break;
							}
							if (path.Contains(UiText.ᢰᙔ) && member.Name == UiText.ᢲᙔ)
							{
								StoreExperience(UiText.ᣂᙔ, member.Value.ToString());
								break;
							}
							StoreExperience(member.Name, member.Value.ToString());
						}
						else if (path.Contains(UiText.ᣄᙔ))
						{
							if (path.Contains(UiText.ᣆᙔ) || path.Contains(UiText.ᣈᙔ))
							{
								if (member.Name == UiText.ᣊᙔ)
								{
									StoreEducation(UiText.ᣘᙔ, member.Value.ToString());
									break;
								}
							}
							if (path.Contains(UiText.ᣎᙔ) || path.Contains(UiText.dlx))
							{
								if (member.Name == UiText.ᣒᙔ)
								{
									StoreEducation(UiText.ᣔᙔ, member.Value.ToString());
									break;
								}
							}
							if (path.Contains(UiText.ᣖᙔ) && member.Name == UiText.ᣀᙔ)
							{
								StoreEducation(UiText.ᣚᙔ, member.Value.ToString());
							}
							else if (path.Contains(UiText.ᣙᙔ) && member.Name == UiText.ᣞᙔ)
							{
								StoreEducation(UiText.ᣠᙔ, member.Value.ToString());
							}
						}
						else if (member.Name == UiText.ᣢᙔ)
						{
							StoreField(member.Name, member.Value.ToString(), false);
						}
						else if (member.Name == UiText.ᣤᙔ && path.Contains(UiText.ᣦᙔ))
						{
							StoreField(UiText.ᣨᙔ, member.Value.ToString(), false);
						}
						break;
					case EnumJsonValueKind.Boolean:
						break;
					case EnumJsonValueKind.Null:
						break;
					}
					continue;
				}
				catch
				{
					continue;
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Returns true when every character is numeric by char.IsNumber, which includes an empty
	/// string. Null makes All throw, which is caught and gives false.
	/// </summary>
	private bool HasOnlyAllowedChars(string text)
	{
		try
		{
			return text.All(char.IsNumber);
		}
		catch
		{
		}
		return false;
	}

	/// <summary>
	/// Removes every match of the pattern in UiText.ᣪᙔ. If Regex.Replace throws, for example on
	/// null text, the input is returned unchanged.
	/// </summary>
	private string StripFirstPattern(string text)
	{
		try
		{
			return Regex.Replace(text, UiText.ᣪᙔ, string.Empty);
		}
		catch
		{
		}
		return text;
	}

	/// <summary>
	/// Works the same as StripFirstPattern but with the pattern in UiText.ᣬᙔ, and returns the input
	/// whenever the replace throws.
	/// </summary>
	private string StripSecondPattern(string text)
	{
		try
		{
			return Regex.Replace(text, UiText.ᣬᙔ, "");
		}
		catch
		{
		}
		return text;
	}
}
