/*
 * Walks a parsed JSON tree recursively, fills the form's profile fields, and emits one delimited
 * row for each profile object it finds. ParseJsonObject and ParseJsonArray call each other and
 * build a "+"-joined path of member names, and that path decides which AssignField key a string is
 * stored under. When ParseJsonArray meets objects inside the array named by UiText.ᢤᙓ, it clears
 * the shared fields and parses the object. It then turns the collected year and month numbers into
 * text ranges and joins every field with Separator. The fields are instance state shared by all
 * three methods, so a profile's values only live between ClearProfileFields and the building of
 * its row. Rows go to the result list when need is true, and to HandleMessage otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using JsonTool;

public partial class CrawlerForm : Form
{


    #region جزئگ

    /// <summary>
    /// Stores one value into the profile field whose UiText key equals strName. Most single-value
    /// fields keep the first non-empty value they see. Connections, Edition, Archive, About (under
    /// UiText.dfi or UiText.ᠨᙓ) and Abstract (under UiText.dfk) are overwritten on every call,
    /// while Skills, Experience and Contributors accumulate. Every exception is swallowed, so a
    /// failed assignment leaves the earlier fields as they were and reports nothing.
    /// </summary>
    private void AssignField(string strName, string strValue, bool bExitSmaller = false)
    {

        try
        {
            // Returning here means an empty value can never clear a field, and can never count as
            // the first value of a first-wins field.
            if (string.IsNullOrEmpty(strValue))
            {

                return;
            }

            // Keys are compared in order and the first match wins; a name that matches no key is
            // dropped.
            if (strName == UiText.dfb)
            {
                // CompanySlug is only set from UiText.dfb or UiText.dfd while it is still empty,
                // so whichever of the two keys arrives first decides both CompanySlug and the
                // starting ProfileUrl.
                if (CompanySlug == "")
                {
                    CompanySlug = strValue.Replace(UiText.ᡙᙓ, "").Trim();
                    ProfileUrl = UiText.ᡞᙓ + CompanySlug + "/";
                }
            }
            else if (strName == UiText.dfd)
            {
                if (CompanySlug == "")
                {
                    CompanySlug = strValue.Replace(UiText.ᡠᙓ, "").Replace(UiText.ᡢᙓ, "").Trim();
                    ProfileUrl = UiText.ᡤᙓ + CompanySlug + "/";
                    // If the URL built from the slug contains UiText.ᡦᙓ and About is already
                    // known, the URL is rebuilt from About instead. The UiText.ᠾᙓ branch makes the
                    // same swap when About arrives after the URL.
                    if (ProfileUrl.Contains(UiText.ᡦᙓ) && About != "")
                    {
                        ProfileUrl = UiText.ᡨᙓ + About + "/";
                    }
                }
            }
            else if (strName == UiText.ᠾᙓ)
            {
                if (About == "")
                {
                    About = strValue.Replace(UiText.ᡪᙓ, "").Replace(UiText.ᡬᙓ, "").Replace(UiText.ᡮᙓ, "").Trim();
                    if (ProfileUrl.Contains(UiText.ᡰᙓ))
                    {
                        ProfileUrl = UiText.ᡲᙓ + About + "/";
                    }
                }
            }
            else if (strName == UiText.dfp)
            {
                // The first space splits the value. The part before it becomes CurrentTitle, and
                // CurrentCompany becomes the rest of the value, trimmed; "Engineer Acme Ltd" gives
                // title "Engineer" and company "Acme Ltd".
                // A value with no space, or any value that arrives once CurrentTitle is set,
                // replaces CurrentTitle whole and leaves CurrentCompany alone.
                if (CurrentTitle == "" && strValue.Contains(' '))
                {
                    CurrentTitle = strValue.Substring(0, strValue.IndexOf(' '));
                    CurrentCompany = strValue.Substring(strValue.IndexOf(' ')).Trim();
                }
                else
                {
                    CurrentTitle = strValue;
                }
            }
            else if (strName == UiText.dfg)
            {
                // UiText.dfg and UiText.dfr only fill an empty title or company, while UiText.dfp
                // can still overwrite the title later, so UiText.dfp takes precedence whichever
                // key comes first.
                if (CurrentTitle == "")
                {
                    CurrentTitle = strValue;
                }
            }
            else if (strName == UiText.dfr)
            {
                if (CurrentCompany == "")
                {
                    CurrentCompany = strValue;
                }
            }
            else if (strName == UiText.ᠪᙓ)
            {
                // Skills grows only when the value is not already a substring of it; the four
                // skill keys behave alike and differ only in their separator text. For example,
                // Skills "C#" plus "SQL" gives "C#" + UiText.ᢂᙓ + "SQL", and a later "C" is then
                // dropped because "C#" already contains it.
                if (Skills != "" && !Skills.Contains(strValue))
                {
                    Skills = Skills + UiText.ᢂᙓ + strValue;
                }
                else
                {
                    if (Skills == "")
                    {
                        Skills = strValue;
                    }
                }
            }
            else if (strName == UiText.ᠰᙓ)
            {
                if (Skills != "" && !Skills.Contains(strValue))
                {
                    Skills = Skills + UiText.ᢄᙓ + strValue;
                }
                else
                {
                    if (Skills == "")
                    {
                        Skills = strValue;
                    }
                }
            }
            else if (strName == UiText.ᡂᙓ)
            {
                if (Skills != "" && !Skills.Contains(strValue))
                {
                    Skills = Skills + UiText.dfu + strValue;
                }
                else
                {
                    if (Skills == "")
                    {
                        Skills = strValue;
                    }
                }
            }
            else if (strName == UiText.ᠬᙓ)
            {
                if (Skills != "" && !Skills.Contains(strValue))
                {
                    Skills = Skills + UiText.ᢈᙓ + strValue;
                }
                else
                {
                    if (Skills == "")
                    {
                        Skills = strValue;
                    }
                }
            }
            else if (strName == UiText.ᠠᙓ)
            {
                if (Abstract == "")
                {
                    // Abstract and Excerpt both take the first value for this key. UiText.dfk
                    // later overwrites Abstract alone, so the two fields can end up different.
                    Abstract = Excerpt = strValue;
                }
            }
            else if (strName == UiText.ᠢᙓ)
            {
                // Connections has no first-wins guard, so the last value seen for this profile is
                // the one exported.
                Connections = strValue;
            }
            else if (strName == UiText.ᠤᙓ)
            {
                if (Birthday == "")
                {
                    // Birthday keeps the first value, with every match of the UiText.ᢊᙓ pattern
                    // removed.
                    Birthday = Regex.Replace(strValue, UiText.ᢊᙓ, string.Empty);
                }
            }
            else if (strName == UiText.ᡘᙓ)
            {
                Edition = strValue;
            }
            else if (strName == UiText.dfs)
            {
                if (Education == "")
                {
                    Education = strValue;
                }
            }
            else if (strName == UiText.ᡔᙓ)
            {
                // A new experience entry is appended only when neither it nor the current text
                // contains the other, so repeated or nested fragments are skipped. Inside this
                // branch Experience is never empty, so the separator is always added. The five
                // experience keys differ only in that separator.
                if (Experience != "" && !Experience.Contains(strValue) && !strValue.Contains(Experience))
                {
                    Experience += Experience == "" ? strValue : UiText.ᢘᙓ + strValue;
                }
                else
                {
                    if (Experience == "")
                    {
                        Experience = strValue;
                    }
                }
            }
            else if (strName == UiText.ᡄᙓ)
            {
                if (Experience != "" && !Experience.Contains(strValue) && !strValue.Contains(Experience))
                {
                    Experience += Experience == "" ? strValue : UiText.ᢎᙓ + strValue;
                }
                else
                {
                    if (Experience == "")
                    {
                        Experience = strValue;
                    }
                }
            }
            else if (strName == UiText.ᠲᙓ)
            {
                if (Experience != "" && !Experience.Contains(strValue) && !strValue.Contains(Experience))
                {
                    Experience += Experience == "" ? strValue : UiText.ᢾᙓ + strValue;
                }
                else
                {
                    if (Experience == "")
                    {
                        Experience = strValue;
                    }
                }
            }
            else if (strName == UiText.ᡖᙓ)
            {
                if (Experience != "" && !Experience.Contains(strValue) && !strValue.Contains(Experience))
                {
                    Experience += Experience == "" ? strValue : UiText.ᢒᙓ + strValue;
                }
                else
                {
                    if (Experience == "")
                    {
                        Experience = strValue;
                    }
                }
            }
            else if (strName == UiText.ᡆᙓ)
            {
                if (Experience != "" && !Experience.Contains(strValue) && !strValue.Contains(Experience))
                {
                    Experience += Experience == "" ? strValue : UiText.ᢔᙓ + strValue;
                }
                else
                {
                    if (Experience == "")
                    {
                        Experience = strValue;
                    }
                }
            }
            else if (strName == UiText.ᡈᙓ)
            {
                // Contributors appends every value with no duplicate check, putting UiText.ᢖᙓ
                // before each entry after the first.
                Contributors += Contributors == "" ? strValue : UiText.ᢖᙓ + strValue;
            }
            else if (strName == UiText.ᠦᙓ)
            {
                Archive = strValue;
            }
            else if (strName == UiText.ᡀᙓ)
            {
                if (Identifier == "")
                {
                    Identifier = strValue;
                }
            }
            else if (strName == UiText.ᡊᙓ || strName == UiText.ᡎᙓ || strName == UiText.ᡒᙓ)
            {
                // Three keys feed Email, and only the first non-empty result is kept. A value
                // containing UiText.ᢀᙓ is passed through StripFirstPattern. If that result
                // contains the digit 1, 2 or 3, checked in that order, Email becomes the matching
                // fixed UiText string instead.
                if (Email == "")
                {
                    if (strValue.Contains(UiText.ᢀᙓ))
                    {
                        Email = StripFirstPattern(strValue);
                        if (Email.Contains("1"))
                        {
                            Email = UiText.ᢚᙓ;
                        }
                        else if (Email.Contains("2"))
                        {
                            Email = UiText.ᢙᙓ;
                        }
                        else if (Email.Contains("3"))
                        {
                            Email = UiText.ᢞᙓ;
                        }
                    }
                    else
                    {
                        Email = strValue;
                    }
                }
            }
            else if (strName == UiText.dfi || strName == UiText.ᠨᙓ)
            {
                // About is overwritten on every call; UiText.ᢢᙓ is removed and the result trimmed
                // only when the value contains UiText.ᢠᙓ. A ProfileUrl that was already built from
                // About is not rebuilt here.
                About = strValue.Contains(UiText.ᢠᙓ) ? strValue.Replace(UiText.ᢢᙓ, "").Trim() : strValue;
            }
            else if (strName == UiText.ᡚᙓ)
            {
                if (Foreword == "")
                {
                    Foreword = strValue;
                }
            }
            else if (strName == UiText.dfk)
            {
                Abstract = strValue;
            }
        }
        catch
        {

        }
    }

    /// <summary>
    /// Iterates a JSON array and dispatches each item by kind: objects and nested arrays recurse,
    /// and scalar items go to AssignField under paraName. False and null items match no case and
    /// are skipped. An exception stops the rest of this array and shows its message in a message
    /// box.
    /// </summary>
    private void ParseJsonArray(JsonArray jsonArray, string paraName, ref List<string> result, bool collect = false, int index = -1, bool need = false)
    {
        try
        {
            for (int i = 0; i < jsonArray.Count; i++)
            {
                var item = jsonArray[i];
                switch (JsonHelper.GetValueKind(item))
                {
                    case EnumJsonValueKind.Object:
                        // Each object in the array named by UiText.ᢤᙓ is one profile. The indexes
                        // and shared fields are reset before parsing, so values from the previous
                        // profile cannot leak into this row.
                        if (paraName == UiText.ᢤᙓ)
                        {
                            EducationIndex = 0;
                            CurrentIndex = 0;
                            ClearProfileFields();
                            // The profile object is parsed with its own position i as index,
                            // whereas other objects pass the caller's index through.
                            ParseJsonObject(item as JsonObject, paraName, ref result, i, need);

                            // A row is only produced when a title or company was found; otherwise
                            // the parsed values are discarded at the next ClearProfileFields.
                            if (CurrentTitle != "" || CurrentCompany != "")
                            {
                                try
                                {
                                    try
                                    {
                                        // EducationStartOne and EducationStartMonthOne are read as
                                        // a year and a month number. A non-numeric value throws
                                        // here, and the outer catch then skips every date
                                        // conversion below, but the row is still built.
                                        int year = !string.IsNullOrEmpty(EducationStartOne) ? Convert.ToInt32(EducationStartOne) : 0;
                                        int month = !string.IsNullOrEmpty(EducationStartMonthOne) ? Convert.ToInt32(EducationStartMonthOne) : 0;

                                        try
                                        {

                                            // EducationSpanOne becomes the EducationYearsOne part
                                            // (plus UiText.dga, or UiText.dfy when it is "1"), then
                                            // UiText.ᢦᙓ when both are set, then the
                                            // EducationSpanOne part (plus UiText.ᢪᙓ, or UiText.ᢨᙓ
                                            // when it is "1"). An empty part contributes nothing.
                                            // For example, EducationYearsOne "" and
                                            // EducationSpanOne "1" give "1" + UiText.ᢨᙓ. The next
                                            // two lines have the same shape for EducationSpanTwo
                                            // and EducationSpanThree.
                                            EducationSpanOne = (EducationYearsOne != "" ? EducationYearsOne + (EducationYearsOne != "1" ? UiText.dga : UiText.dfy) : "") + (EducationYearsOne != "" && EducationSpanOne != "" ? UiText.ᢦᙓ : "") + (EducationSpanOne != "" ? EducationSpanOne + (EducationSpanOne != "1" ? UiText.ᢪᙓ : UiText.ᢨᙓ) : "");
                                            EducationSpanTwo = (EducationYearsTwo != "" ? EducationYearsTwo + (EducationYearsTwo != "1" ? UiText.ᣆᙓ : UiText.ᣄᙓ) : "") + (EducationYearsTwo != "" && EducationSpanTwo != "" ? UiText.ᢰᙓ : "") + (EducationSpanTwo != "" ? EducationSpanTwo + (EducationSpanTwo != "1" ? UiText.ᣂᙓ : UiText.ᢲᙓ) : "");
                                            EducationSpanThree = (EducationYearsThree != "" ? EducationYearsThree + (EducationYearsThree != "1" ? UiText.dgb : UiText.ᣎᙓ) : "") + (EducationYearsThree != "" && EducationSpanThree != "" ? UiText.ᣈᙓ : "") + (EducationSpanThree != "" ? EducationSpanThree + (EducationSpanThree != "1" ? UiText.ᣘᙓ : UiText.ᣊᙓ) : "");


                                        }
                                        catch { }


                                        try
                                        {
                                            if (year != 0)
                                            {
                                                // Rewrites EducationStartOne as the first three
                                                // characters of the monthNames entry for the month,
                                                // a space, the year and UiText.ᣒᙓ; a month of 0 or
                                                // a missing month uses the first entry.
                                                // EducationStartOne "2015" with
                                                // EducationStartMonthOne "6" gives monthNames[5]'s
                                                // first three characters + " 2015" + UiText.ᣒᙓ. A
                                                // month number outside monthNames throws, which
                                                // skips the remaining course conversions in this
                                                // block.
                                                EducationStartOne = monthNames[month > 0 ? month - 1 : 0].Substring(0, 3) + " " + year.ToString() + UiText.ᣒᙓ;
                                            }

                                            // year and month are reused for the second and third
                                            // course pairs, and each pair is converted only when
                                            // its year is non-zero.
                                            year = !string.IsNullOrEmpty(EducationStartTwo) ? Convert.ToInt32(EducationStartTwo) : 0;
                                            month = !string.IsNullOrEmpty(EducationStartMonthTwo) ? Convert.ToInt32(EducationStartMonthTwo) : 0;
                                            if (year != 0)
                                            {
                                                EducationStartTwo = monthNames[month > 0 ? month - 1 : 0].Substring(0, 3) + " " + year.ToString() + UiText.ᣔᙓ;
                                            }

                                            year = !string.IsNullOrEmpty(EducationStartThree) ? Convert.ToInt32(EducationStartThree) : 0;
                                            month = !string.IsNullOrEmpty(EducationStartMonthThree) ? Convert.ToInt32(EducationStartMonthThree) : 0;
                                            if (year != 0)
                                            {
                                                EducationStartThree = monthNames[month > 0 ? month - 1 : 0].Substring(0, 3) + " " + year.ToString() + UiText.ᣖᙓ;
                                            }

                                        }
                                        catch { }

                                        // The first date range reads ExperienceRangeOne and
                                        // ExperienceEndYearOne as years, and
                                        // ExperienceStartMonthOne and ExperienceEndMonthOne as
                                        // their months.
                                        int startYear = !string.IsNullOrEmpty(ExperienceRangeOne) ? Convert.ToInt32(ExperienceRangeOne) : 0;
                                        int endYear = !string.IsNullOrEmpty(ExperienceEndYearOne) ? Convert.ToInt32(ExperienceEndYearOne) : 0;
                                        int startMonth = !string.IsNullOrEmpty(ExperienceStartMonthOne) ? Convert.ToInt32(ExperienceStartMonthOne) : 0;
                                        int endMonth = !string.IsNullOrEmpty(ExperienceEndMonthOne) ? Convert.ToInt32(ExperienceEndMonthOne) : 0;


                                        try
                                        {
                                            // The larger year is treated as the end, so the range
                                            // comes out ordered whichever field holds it. For
                                            // example, ExperienceRangeOne "2020" with
                                            // ExperienceStartMonthOne "3" and ExperienceEndYearOne
                                            // "2017" with ExperienceEndMonthOne "9" call
                                            // FormatSpan(2017, 9, 2020, 3). ExperienceRangeOne then
                                            // becomes monthNames[8]'s prefix + " 2017" + UiText.ᣀᙓ
                                            // + monthNames[2]'s prefix + " 2020". Two equal
                                            // non-zero years keep their order.
                                            if (startYear != 0 && endYear != 0 && startYear > endYear)
                                            {
                                                ExperienceSpanOne = FormatSpan(endYear, endMonth, startYear, startMonth);
                                                ExperienceRangeOne = monthNames[endMonth > 0 ? endMonth - 1 : 0].Substring(0, 3) + " " + endYear.ToString() + UiText.ᣀᙓ + monthNames[startMonth > 0 ? startMonth - 1 : 0].Substring(0, 3) + " " + startYear.ToString();

                                            }
                                            else if (startYear != 0 && endYear != 0 && startYear <= endYear)
                                            {
                                                ExperienceSpanOne = FormatSpan(startYear, startMonth, endYear, endMonth);
                                                ExperienceRangeOne = monthNames[startMonth > 0 ? startMonth - 1 : 0].Substring(0, 3) + " " + startYear.ToString() + UiText.ᣚᙓ + monthNames[endMonth > 0 ? endMonth - 1 : 0].Substring(0, 3) + " " + endYear.ToString();
                                            }
                                            else if (startYear != 0 && endYear == 0)
                                            {
                                                // With no second year the range is open-ended and
                                                // measured up to today's year and month, and
                                                // ExperienceRangeOne gets UiText.ᣙᙓ after the
                                                // start. A zero first year leaves everything
                                                // unchanged, even when the second year is set.
                                                ExperienceSpanOne = FormatSpan(startYear, startMonth, DateTime.Today.Year, DateTime.Today.Month);
                                                ExperienceRangeOne = monthNames[startMonth > 0 ? startMonth - 1 : 0].Substring(0, 3) + " " + startYear.ToString() + UiText.ᣙᙓ;
                                            }


                                        }
                                        catch { }


                                        try
                                        {
                                            // For the second range, ExperienceRangeTwo and
                                            // ExperienceEndYearTwo are the years and
                                            // ExperienceStartMonthTwo and ExperienceEndMonthTwo the
                                            // months. The span goes to ExperienceSpanTwo under the
                                            // same ordering rules as the first range.
                                            startYear = !string.IsNullOrEmpty(ExperienceRangeTwo) ? Convert.ToInt32(ExperienceRangeTwo) : 0;
                                            endYear = !string.IsNullOrEmpty(ExperienceEndYearTwo) ? Convert.ToInt32(ExperienceEndYearTwo) : 0;


                                            startMonth = !string.IsNullOrEmpty(ExperienceStartMonthTwo) ? Convert.ToInt32(ExperienceStartMonthTwo) : 0;
                                            endMonth = !string.IsNullOrEmpty(ExperienceEndMonthTwo) ? Convert.ToInt32(ExperienceEndMonthTwo) : 0;


                                            if (startYear != 0 && endYear != 0 && startYear > endYear)
                                            {
                                                ExperienceSpanTwo = FormatSpan(endYear, endMonth, startYear, startMonth);
                                                ExperienceRangeTwo = monthNames[endMonth > 0 ? endMonth - 1 : 0].Substring(0, 3) + " " + endYear.ToString() + UiText.ᣞᙓ + monthNames[startMonth > 0 ? startMonth - 1 : 0].Substring(0, 3) + " " + startYear.ToString();

                                            }
                                            else if (startYear != 0 && endYear != 0 && startYear <= endYear)
                                            {
                                                ExperienceSpanTwo = FormatSpan(startYear, startMonth, endYear, endMonth);
                                                ExperienceRangeTwo = monthNames[startMonth > 0 ? startMonth - 1 : 0].Substring(0, 3) + " " + startYear.ToString() + UiText.ᣠᙓ + monthNames[endMonth > 0 ? endMonth - 1 : 0].Substring(0, 3) + " " + endYear.ToString();
                                            }
                                            else if (startYear != 0 && endYear == 0)
                                            {
                                                ExperienceSpanTwo = FormatSpan(startYear, startMonth, DateTime.Today.Year, DateTime.Today.Month);
                                                ExperienceRangeTwo = monthNames[startMonth > 0 ? startMonth - 1 : 0].Substring(0, 3) + " " + startYear.ToString() + UiText.ᣢᙓ;
                                            }

                                        }
                                        catch { }

                                        try
                                        {
                                            // For the third range, ExperienceRangeThree and
                                            // ExperienceEndYearThree are the years and
                                            // ExperienceStartMonthThree and ExperienceEndMonthThree
                                            // the months. The span goes to ExperienceSpanThree
                                            // under the same rules.
                                            startYear = !string.IsNullOrEmpty(ExperienceRangeThree) ? Convert.ToInt32(ExperienceRangeThree) : 0;
                                            endYear = !string.IsNullOrEmpty(ExperienceEndYearThree) ? Convert.ToInt32(ExperienceEndYearThree) : 0;


                                            startMonth = !string.IsNullOrEmpty(ExperienceStartMonthThree) ? Convert.ToInt32(ExperienceStartMonthThree) : 0;
                                            endMonth = !string.IsNullOrEmpty(ExperienceEndMonthThree) ? Convert.ToInt32(ExperienceEndMonthThree) : 0;


                                            if (startYear != 0 && endYear != 0 && startYear > endYear)
                                            {
                                                ExperienceSpanThree = FormatSpan(endYear, endMonth, startYear, startMonth);
                                                ExperienceRangeThree = monthNames[endMonth > 0 ? endMonth - 1 : 0].Substring(0, 3) + " " + endYear.ToString() + UiText.ᣤᙓ + monthNames[startMonth > 0 ? startMonth - 1 : 0].Substring(0, 3) + " " + startYear.ToString();

                                            }
                                            else if (startYear != 0 && endYear != 0 && startYear <= endYear)
                                            {
                                                ExperienceSpanThree = FormatSpan(startYear, startMonth, endYear, endMonth);
                                                ExperienceRangeThree = monthNames[startMonth > 0 ? startMonth - 1 : 0].Substring(0, 3) + " " + startYear.ToString() + UiText.ᣦᙓ + monthNames[endMonth > 0 ? endMonth - 1 : 0].Substring(0, 3) + " " + endYear.ToString();
                                            }
                                            else if (startYear != 0 && endYear == 0)
                                            {
                                                ExperienceSpanThree = FormatSpan(startYear, startMonth, DateTime.Today.Year, DateTime.Today.Month);
                                                ExperienceRangeThree = monthNames[startMonth > 0 ? startMonth - 1 : 0].Substring(0, 3) + " " + startYear.ToString() + UiText.ᣨᙓ;
                                            }

                                        }
                                        catch { }




                                    }
                                    catch { }

                                    // This cleanup runs even when a date conversion failed. It
                                    // cuts CompanySlug at its first comma, then cuts ProfileUrl at
                                    // its first question mark and then at its first comma.
                                    if (CompanySlug.Contains(','))
                                    {
                                        CompanySlug = CompanySlug.Substring(0, CompanySlug.IndexOf(','));
                                    }
                                    if (ProfileUrl.Contains('?'))
                                    {
                                        ProfileUrl = ProfileUrl.Substring(0, ProfileUrl.IndexOf('?'));
                                    }
                                    if (ProfileUrl.Contains(','))
                                    {
                                        ProfileUrl = ProfileUrl.Substring(0, ProfileUrl.IndexOf(','));
                                    }
                                    // The UiText.ᣪᙓ value in Email is blanked so that it does not
                                    // reach the row.
                                    if (Email == UiText.ᣪᙓ)
                                    {
                                        Email = "";
                                    }

                                    // The trailing slash is restored last, because cutting at '?'
                                    // or ',' can remove the slash added in AssignField; an empty
                                    // ProfileUrl stays empty.
                                    if (ProfileUrl != "" && !ProfileUrl.EndsWith("/"))
                                    {
                                        ProfileUrl = ProfileUrl + "/";
                                    }


                                    // Column positions come only from this concatenation, which
                                    // starts with UiText.ᣬᙓ. Consecutive Separators emit empty
                                    // columns, and adding or moving a field shifts every later
                                    // column.
                                    var mut = UiText.ᣬᙓ + Separator + ProfileUrl + Separator + CurrentTitle + Separator + CurrentCompany + Separator + Skills + Separator + Experience + Separator + Education + Separator + Notes + Separator + Birthday + Separator + Foreword + Separator + EducationOne + Separator + EducationDegreeOne + Separator + EducationStartOne + Separator + EducationSpanOne + Separator + Bibliography + Separator + Sponsor + Separator + Cover + Separator + FootNote + Separator + EducationTwo + Separator + EducationDegreeTwo + Separator + EducationStartTwo + Separator + EducationSpanTwo + Separator + CitationText + Separator + Annotation + Separator + Acknowledgement + Separator + EducationThree + Separator + EducationDegreeThree + Separator + EducationStartThree + Separator + EducationSpanThree + Separator + Keyword + Separator + Quotation + Separator + Affiliation + Separator + ExperienceCompanyOne + Separator + ExperienceTitleOne + Separator + ExperienceRangeOne + Separator + ExperienceSpanOne + Separator + Appendix + Separator + ExperienceDatesOne + Separator + Copyright + Separator + ExperienceCompanyTwo + Separator + ExperienceTitleTwo + Separator + ExperienceRangeTwo + Separator + ExperienceSpanTwo + Separator + Glossary + Separator + ExperienceDatesTwo + Separator + Reference + Separator + ExperienceCompanyThree + Separator + ExperienceTitleThree + Separator + ExperienceRangeThree + Separator + ExperienceSpanThree + Separator + Preface + Separator + ExperienceDatesThree + Separator + Review + Separator + Connections + Separator + Abstract + Separator + Excerpt + Separator + Url + Separator + Edition + Separator + Email + Separator + Identifier + Separator + Contributors + Separator + Separator + Separator + Separator + CompanySlug + Separator + About + Separator + Separator + Separator + Separator;

                                    // need decides whether rows are collected in result for the
                                    // caller or handed to HandleMessage one at a time as each is
                                    // built.
                                    if (need)
                                    {
                                        result.Add(mut);
                                    }
                                    else
                                    {
                                        HandleMessage(mut);
                                    }
                                }
                                catch { }
                            }

                        }
                        else
                        {
                            // Objects outside the profile array are parsed with the same path and
                            // the caller's index, so their strings still land in the current
                            // profile's fields.
                            ParseJsonObject(item as JsonObject, paraName, ref result, index, need);
                        }
                        break;
                    case EnumJsonValueKind.Array:

                        // A nested array is walked with its position as the name, so its scalar
                        // items reach AssignField under a key such as "0" rather than the parent's
                        // path.
                        ParseJsonArray(item as JsonArray, i.ToString(), ref result, collect, index, need);
                        break;
                    case EnumJsonValueKind.String:
                        // Only string items pass collect through, as AssignField's bExitSmaller;
                        // numbers and true always pass false.
                        AssignField(paraName, item.ToString(), collect);
                        break;
                    case EnumJsonValueKind.Number:
                        AssignField(paraName, item.ToString(), false);
                        break;
                    case EnumJsonValueKind.True:

                        AssignField(paraName, item.ToString(), false);
                        break;
                }
            }
        }
        catch (Exception ex) { System.Windows.Forms.MessageBox.Show(ex.Message); }
    }

    /// <summary>
    /// Walks an object's members, extending paraName with "+" and the member name when it descends,
    /// so the path records where each value sat. Strings go to AssignField, some under a different
    /// key chosen by the path. Numbers and booleans are ignored here, and only arrays named
    /// UiText.ᣮᙓ are followed. The inner catch skips a failing member on its own and carries on
    /// with the rest.
    /// </summary>
    private void ParseJsonObject(JsonObject jsonObject, string paraName, ref List<string> result, int index = -1, bool need = false)
    {
        try
        {
            foreach (JsonObjectMember m in jsonObject)
            {
                try
                {


                    switch (m.ValueKind)
                    {
                        case EnumJsonValueKind.Object:

                            // The child gets a newly extended string, so the call itself leaves
                            // paraName unchanged. The Replace only changes paraName when the
                            // current path already contains "+" and this member's name; that
                            // segment is then removed for the members still to come.
                            ParseJsonObject(m.Value as JsonObject, paraName + "+" + m.Name, ref result, index, need);
                            paraName = paraName.Replace("+" + m.Name, "");

                            break;
                        case EnumJsonValueKind.Array:
                            // Arrays under any other member name are skipped entirely, along with
                            // any profile data inside them.
                            if (m.Name == UiText.ᣮᙓ)
                            {

                                ParseJsonArray(m.Value as JsonArray, paraName + "+" + m.Name, ref result, false, index, need);
                                paraName = paraName.Replace("+" + m.Name, "");
                            }
                            break;
                        case EnumJsonValueKind.String:
                            // Each remap applies when the member name matches and the path
                            // contains the given segment, so one member name can feed different
                            // fields depending on where it sits. The first matching pair wins, and
                            // a string with no match is stored under its own member name.
                            if (m.Name == UiText.ᣰᙓ && paraName.Contains(UiText.ᣲᙓ))
                            {

                                AssignField(UiText.ᤂᙓ, m.Value.ToString(), false);
                            }
                            else if (m.Name == UiText.ᤄᙓ && paraName.Contains(UiText.ᤆᙓ))
                            {

                                AssignField(UiText.ᤈᙓ, m.Value.ToString(), false);
                            }
                            else if (m.Name == UiText.ᤊᙓ && paraName.Contains(UiText.ᤘᙓ))
                            {

                                AssignField(UiText.ᤎᙓ, m.Value.ToString(), false);
                            }
                            else if (m.Name == UiText.dgd && paraName.Contains(UiText.ᤒᙓ))
                            {

                                AssignField(UiText.ᤔᙓ, m.Value.ToString(), false);
                            }
                            else if (m.Name == UiText.ᤖᙓ && paraName.Contains(UiText.ᤀᙓ))
                            {

                                AssignField(UiText.ᤚᙓ, m.Value.ToString(), false);
                            }
                            else if (m.Name == UiText.ᤙᙓ && paraName.Contains(UiText.ᤞᙓ))
                            {

                                AssignField(UiText.dgh, m.Value.ToString(), false);
                            }
                            else if (m.Name == UiText.dgj && paraName.Contains(UiText.dgl))
                            {

                                AssignField(UiText.dgn, m.Value.ToString(), false);
                            }
                            else
                            {

                                AssignField(m.Name, m.Value.ToString(), false);
                            }
                            break;
                        // Unlike array items, numeric and boolean members never reach AssignField.
                        case EnumJsonValueKind.Number:
                            break;
                        case EnumJsonValueKind.False:
                            break;
                        case EnumJsonValueKind.True:
                            break;
                    }
                }
                catch { }


            }
        }
        catch (Exception) { }
    }
    #endregion
}
