/*
 * Turns page text captured from the embedded browser into delimited profile rows. ProcessPageData
 * HTML-decodes each page text and, depending on ExportMode and formatSelectorIndex, cuts a JSON
 * payload out of it and stores it in jsonPayload. ParseObject, ParseArray and ParsePlainArray walk
 * a parsed JsonTool tree. They carry a "+"-joined path of member names in the file argument, and
 * that path decides which Apply method receives each string or number. The form's profile fields
 * hold the record being built, so they must be filled before LREInsertRecord runs. LREInsertRecord
 * then formats dates from those fields, joins them into one row, passes the row on and clears the
 * fields for the next record. Small helpers set the export mode, allow cookies, update the address
 * bar from another thread and gather matching links from the page source.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CefSharp;
using JsonTool;

public partial class CrawlerForm : Form
{
    /// <summary>
    /// Finishes the record held in the form's profile fields. It fills defaults, turns raw year and
    /// month numbers into display text and spans, joins every field into one row, then passes the
    /// row on and clears the fields. Any exception that escapes the inner guards ends the call
    /// without a row.
    /// </summary>
    private void LREInsertRecord(ref List<string> refList, int profileNumExtraction = -1, bool detailSearch = false)
    {
        // A profile with neither title nor company gets the default title, but only when
        // originalUrl is set.
        if (this.CurrentTitle == "" && this.CurrentCompany == "" && this.originalUrl != "")
        {
            this.CurrentTitle = UiText.DefaultTitle;
        }
        try
        {
            string rowString;
            try
            {
                // Builds the profile link from About when no link was captured.
                if (this.ProfileUrl == "" && this.About != "")
                {
                    this.ProfileUrl = UiText.ProfileUrlPrefix + this.About;
                }
                // One placeholder email is cleared here and a second one after the dates, so
                // neither reaches the row.
                if (this.Email == UiText.EmailPlaceholder)
                {
                    this.Email = "";
                }
                // At this point EducationStartOne and EducationStartMonthOne hold a year and a
                // month as digit strings, and a missing value counts as 0. A non-numeric value
                // throws here and jumps to the outer catch, which skips all date formatting. The
                // row is still built from the raw fields.
                int year = !string.IsNullOrEmpty(this.EducationStartOne) ? Convert.ToInt32(this.EducationStartOne) : 0;
                int month = !string.IsNullOrEmpty(this.EducationStartMonthOne) ? Convert.ToInt32(this.EducationStartMonthOne) : 0;
                int currentMonth = DateTime.Now.Month;
                int currentYear = DateTime.Now.Year;
                try
                {
                    // Spans must be computed while the EducationStart fields still hold plain
                    // numbers, because Convert.ToInt32 would throw once the next block rewrites
                    // them as text. Each span is taken by FormatSpan from the start year and month
                    // to the current year and month.
                    if (!string.IsNullOrEmpty(this.EducationStartOne))
                    {
                        this.EducationSpanOne = this.FormatSpan(!string.IsNullOrEmpty(this.EducationStartOne) ? Convert.ToInt32(this.EducationStartOne) : 0, !string.IsNullOrEmpty(this.EducationStartMonthOne) ? Convert.ToInt32(this.EducationStartMonthOne) : 0, currentYear, currentMonth);
                    }
                    if (!string.IsNullOrEmpty(this.EducationStartTwo))
                    {
                        this.EducationSpanTwo = this.FormatSpan(!string.IsNullOrEmpty(this.EducationStartTwo) ? Convert.ToInt32(this.EducationStartTwo) : 0, !string.IsNullOrEmpty(this.EducationStartMonthTwo) ? Convert.ToInt32(this.EducationStartMonthTwo) : 0, currentYear, currentMonth);
                    }
                    if (!string.IsNullOrEmpty(this.EducationStartThree))
                    {
                        this.EducationSpanThree = this.FormatSpan(!string.IsNullOrEmpty(this.EducationStartThree) ? Convert.ToInt32(this.EducationStartThree) : 0, !string.IsNullOrEmpty(this.EducationStartMonthThree) ? Convert.ToInt32(this.EducationStartMonthThree) : 0, currentYear, currentMonth);
                    }
                }
                catch
                {
                }
                // Rewrites each EducationStart field as the first three letters of a month name, a
                // space, the year and a suffix. A month of 0 falls back to monthNames[0]. A month
                // past the end of monthNames throws, and the catch then leaves this and the later
                // EducationStart fields as numbers. Example: EducationStartOne "2018" with
                // EducationStartMonthOne "3" gives the first three letters of monthNames[2], then "
                // 2018", then CourseOneDateSuffix.
                try
                {
                    if (year != 0)
                    {
                        this.EducationStartOne = this.monthNames[month > 0 ? month - 1 : 0].Substring(0, 3) + " " + year.ToString() + UiText.CourseOneDateSuffix;
                    }
                    // year and month are reused for the second and third entries, and a year of 0
                    // leaves that field untouched.
                    year = !string.IsNullOrEmpty(this.EducationStartTwo) ? Convert.ToInt32(this.EducationStartTwo) : 0;
                    month = !string.IsNullOrEmpty(this.EducationStartMonthTwo) ? Convert.ToInt32(this.EducationStartMonthTwo) : 0;
                    if (year != 0)
                    {
                        this.EducationStartTwo = this.monthNames[month > 0 ? month - 1 : 0].Substring(0, 3) + " " + year.ToString() + UiText.CourseTwoDateSuffix;
                    }
                    year = !string.IsNullOrEmpty(this.EducationStartThree) ? Convert.ToInt32(this.EducationStartThree) : 0;
                    month = !string.IsNullOrEmpty(this.EducationStartMonthThree) ? Convert.ToInt32(this.EducationStartMonthThree) : 0;
                    if (year != 0)
                    {
                        this.EducationStartThree = this.monthNames[month > 0 ? month - 1 : 0].Substring(0, 3) + " " + year.ToString() + UiText.CourseThreeDateSuffix;
                    }
                }
                catch
                {
                }
                // First job range: ExperienceRangeOne still holds the start year and
                // ExperienceEndYearOne the end year, with ExperienceStartMonthOne and
                // ExperienceEndMonthOne as their months.
                // These reads sit outside the inner try blocks, so a non-numeric value here also
                // skips the two ranges below.
                int firstYear = !string.IsNullOrEmpty(this.ExperienceRangeOne) ? Convert.ToInt32(this.ExperienceRangeOne) : 0;
                int secondYear = !string.IsNullOrEmpty(this.ExperienceEndYearOne) ? Convert.ToInt32(this.ExperienceEndYearOne) : 0;
                int firstMonth = !string.IsNullOrEmpty(this.ExperienceStartMonthOne) ? Convert.ToInt32(this.ExperienceStartMonthOne) : 0;
                int secondMonth = !string.IsNullOrEmpty(this.ExperienceEndMonthOne) ? Convert.ToInt32(this.ExperienceEndMonthOne) : 0;
                try
                {
                    // The branches put the earlier year first, comparing years only, so months
                    // never change the order. Example: firstYear 2020 with month 5 and secondYear
                    // 2016 with month 2 give FormatSpan(2016, 2, 2020, 5), and the text starts with
                    // the abbreviation for month 2 and 2016. With no start year no branch matches,
                    // and ExperienceRangeOne keeps its raw number even when an end year exists.
                    if (firstYear != 0 && secondYear != 0 && firstYear > secondYear)
                    {
                        this.ExperienceSpanOne = this.FormatSpan(secondYear, secondMonth, firstYear, firstMonth);
                        this.ExperienceRangeOne = this.monthNames[secondMonth > 0 ? secondMonth - 1 : 0].Substring(0, 3) + " " + secondYear.ToString() + UiText.AddressLineRangeSeparator + this.monthNames[firstMonth > 0 ? firstMonth - 1 : 0].Substring(0, 3) + " " + firstYear.ToString();
                    }
                    else if (firstYear != 0 && secondYear != 0 && firstYear <= secondYear)
                    {
                        this.ExperienceSpanOne = this.FormatSpan(firstYear, firstMonth, secondYear, secondMonth);
                        this.ExperienceRangeOne = this.monthNames[firstMonth > 0 ? firstMonth - 1 : 0].Substring(0, 3) + " " + firstYear.ToString() + UiText.AddressLineRangeSeparatorB + this.monthNames[secondMonth > 0 ? secondMonth - 1 : 0].Substring(0, 3) + " " + secondYear.ToString();
                    }
                    else if (firstYear != 0 && secondYear == 0)
                    {
                        // With no end year the range runs to today, and the text ends with the
                        // present suffix.
                        this.ExperienceSpanOne = this.FormatSpan(firstYear, firstMonth, DateTime.Today.Year, DateTime.Today.Month);
                        this.ExperienceRangeOne = this.monthNames[firstMonth > 0 ? firstMonth - 1 : 0].Substring(0, 3) + " " + firstYear.ToString() + UiText.AddressLinePresentSuffix;
                    }
                }
                catch
                {
                }
                // Second job range, same rules, read from ExperienceRangeTwo, ExperienceEndYearTwo,
                // ExperienceStartMonthTwo and ExperienceEndMonthTwo. It has its own try, so a bad
                // value here leaves the first range done and still lets the third run.
                try
                {
                    firstYear = !string.IsNullOrEmpty(this.ExperienceRangeTwo) ? Convert.ToInt32(this.ExperienceRangeTwo) : 0;
                    secondYear = !string.IsNullOrEmpty(this.ExperienceEndYearTwo) ? Convert.ToInt32(this.ExperienceEndYearTwo) : 0;
                    firstMonth = !string.IsNullOrEmpty(this.ExperienceStartMonthTwo) ? Convert.ToInt32(this.ExperienceStartMonthTwo) : 0;
                    secondMonth = !string.IsNullOrEmpty(this.ExperienceEndMonthTwo) ? Convert.ToInt32(this.ExperienceEndMonthTwo) : 0;
                    if (firstYear != 0 && secondYear != 0 && firstYear > secondYear)
                    {
                        this.ExperienceSpanTwo = this.FormatSpan(secondYear, secondMonth, firstYear, firstMonth);
                        this.ExperienceRangeTwo = this.monthNames[secondMonth > 0 ? secondMonth - 1 : 0].Substring(0, 3) + " " + secondYear.ToString() + UiText.AddressCityRangeSeparator + this.monthNames[firstMonth > 0 ? firstMonth - 1 : 0].Substring(0, 3) + " " + firstYear.ToString();
                    }
                    else if (firstYear != 0 && secondYear != 0 && firstYear <= secondYear)
                    {
                        this.ExperienceSpanTwo = this.FormatSpan(firstYear, firstMonth, secondYear, secondMonth);
                        this.ExperienceRangeTwo = this.monthNames[firstMonth > 0 ? firstMonth - 1 : 0].Substring(0, 3) + " " + firstYear.ToString() + UiText.AddressCityRangeSeparatorB + this.monthNames[secondMonth > 0 ? secondMonth - 1 : 0].Substring(0, 3) + " " + secondYear.ToString();
                    }
                    else if (firstYear != 0 && secondYear == 0)
                    {
                        this.ExperienceSpanTwo = this.FormatSpan(firstYear, firstMonth, DateTime.Today.Year, DateTime.Today.Month);
                        this.ExperienceRangeTwo = this.monthNames[firstMonth > 0 ? firstMonth - 1 : 0].Substring(0, 3) + " " + firstYear.ToString() + UiText.AddressCityPresentSuffix;
                    }
                }
                catch
                {
                }
                // Third range, read from ExperienceRangeThree, ExperienceEndYearThree,
                // ExperienceStartMonthThree and ExperienceEndMonthThree, with its span stored in
                // ExperienceSpanThree.
                try
                {
                    firstYear = !string.IsNullOrEmpty(this.ExperienceRangeThree) ? Convert.ToInt32(this.ExperienceRangeThree) : 0;
                    secondYear = !string.IsNullOrEmpty(this.ExperienceEndYearThree) ? Convert.ToInt32(this.ExperienceEndYearThree) : 0;
                    firstMonth = !string.IsNullOrEmpty(this.ExperienceStartMonthThree) ? Convert.ToInt32(this.ExperienceStartMonthThree) : 0;
                    secondMonth = !string.IsNullOrEmpty(this.ExperienceEndMonthThree) ? Convert.ToInt32(this.ExperienceEndMonthThree) : 0;
                    if (firstYear != 0 && secondYear != 0 && firstYear > secondYear)
                    {
                        this.ExperienceSpanThree = this.FormatSpan(secondYear, secondMonth, firstYear, firstMonth);
                        this.ExperienceRangeThree = this.monthNames[secondMonth > 0 ? secondMonth - 1 : 0].Substring(0, 3) + " " + secondYear.ToString() + UiText.AddressRegionRangeSeparator + this.monthNames[firstMonth > 0 ? firstMonth - 1 : 0].Substring(0, 3) + " " + firstYear.ToString();
                    }
                    else if (firstYear != 0 && secondYear != 0 && firstYear <= secondYear)
                    {
                        this.ExperienceSpanThree = this.FormatSpan(firstYear, firstMonth, secondYear, secondMonth);
                        this.ExperienceRangeThree = this.monthNames[firstMonth > 0 ? firstMonth - 1 : 0].Substring(0, 3) + " " + firstYear.ToString() + UiText.AddressRegionRangeSeparatorB + this.monthNames[secondMonth > 0 ? secondMonth - 1 : 0].Substring(0, 3) + " " + secondYear.ToString();
                    }
                    else if (firstYear != 0 && secondYear == 0)
                    {
                        this.ExperienceSpanThree = this.FormatSpan(firstYear, firstMonth, DateTime.Today.Year, DateTime.Today.Month);
                        this.ExperienceRangeThree = this.monthNames[firstMonth > 0 ? firstMonth - 1 : 0].Substring(0, 3) + " " + firstYear.ToString() + UiText.AddressRegionPresentSuffix;
                    }
                }
                catch
                {
                }
            }
            catch
            {
            }
            // Runs after the date guards, so the second placeholder is cleared even when date
            // parsing failed. In the row below, each field's column position is fixed by its
            // order, and the doubled separators keep empty columns. Adding or moving a field
            // shifts every later column.
            if (this.Email == UiText.EmailPlaceholderB)
            {
                this.Email = "";
            }

            // Constructing the final row string for the record
            rowString = UiText.RowPrefix + this.Separator + this.ProfileUrl + this.Separator + this.CurrentTitle + this.Separator + this.CurrentCompany + this.Separator
                + this.Skills + this.Separator + this.Experience + this.Separator + this.Education + this.Separator + this.Notes + this.Separator
                + this.Birthday + this.Separator + this.Foreword + this.Separator + this.EducationOne + this.Separator + this.EducationDegreeOne + this.Separator
                + this.EducationStartOne + this.Separator + this.EducationSpanOne + this.Separator + this.Bibliography + this.Separator + this.Sponsor + this.Separator
                + this.Cover + this.Separator + this.FootNote + this.Separator + this.EducationTwo + this.Separator + this.EducationDegreeTwo + this.Separator
                + this.EducationStartTwo + this.Separator + this.EducationSpanTwo + this.Separator + this.CitationText + this.Separator + this.Annotation + this.Separator
                + this.Acknowledgement + this.Separator + this.EducationThree + this.Separator + this.EducationDegreeThree + this.Separator + this.EducationStartThree + this.Separator
                + this.EducationSpanThree + this.Separator + this.Keyword + this.Separator + this.Quotation + this.Separator + this.Affiliation + this.Separator
                + this.ExperienceCompanyOne + this.Separator + this.ExperienceTitleOne + this.Separator + this.ExperienceRangeOne + this.Separator + this.ExperienceSpanOne + this.Separator
                + this.Appendix + this.Separator + this.ExperienceDatesOne + this.Separator + this.Copyright + this.Separator + this.ExperienceCompanyTwo + this.Separator
                + this.ExperienceTitleTwo + this.Separator + this.ExperienceRangeTwo + this.Separator + this.ExperienceSpanTwo + this.Separator + this.Glossary + this.Separator
                + this.ExperienceDatesTwo + this.Separator + this.Reference + this.Separator + this.ExperienceCompanyThree + this.Separator + this.ExperienceTitleThree + this.Separator
                + this.ExperienceRangeThree + this.Separator + this.ExperienceSpanThree + this.Separator + this.Preface + this.Separator + this.ExperienceDatesThree + this.Separator
                + this.Review + this.Separator + this.Connections + this.Separator + this.Abstract + this.Separator + this.Excerpt + this.Separator
                + this.Url + this.Separator + this.Edition + this.Separator + this.Email + this.Separator + this.Identifier + this.Separator
                + this.Contributors + this.Separator + this.companyText + this.Separator + this.countryName + this.Separator + this.Separator
                + this.CompanySlug + this.Separator + this.About + this.Separator + this.Separator + this.Separator + this.Separator;

            // Adding the row string to the list
            if (detailSearch)
            {
                // In a detail search the row is collected in the caller's list; otherwise it goes
                // straight to HandleMessage.
                refList.Add(rowString);
            }
            else
            {
                this.HandleMessage(rowString);
            }
            // Clears the profile fields so the next record starts empty.
            this.ClearProfileFields();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Decides whether an array element is skipped. The element is kept when it has an
    /// object-valued member named SelectedKey, and each such member advances CurrentIndex. A
    /// skipped element advances EducationIndex instead. If the loop throws, as foreach does on a
    /// null element, it returns true and touches neither counter.
    /// </summary>
    private bool CheckSkipped(JsonObject NodeValue, string file)
    {
        bool _skip = true;
        try
        {
            foreach (JsonObjectMember objectMember in NodeValue)
            {
                if (objectMember.ValueKind == EnumJsonValueKind.Object && objectMember.Name == UiText.SelectedKey)
                {
                    _skip = false;
                    this.CurrentIndex += 1;
                }
            }
        }
        catch (Exception)
        {
            return _skip;
        }
        if (_skip)
        {
            this.EducationIndex += 1;
        }
        return _skip;
    }

    /// <summary>
    /// Walks an array whose elements are separate records, dispatching each element by kind.
    /// Objects keep the array's path and _lastUrnId. A nested array gets only its index as its
    /// path, so path-based rules no longer match inside it. Strings are applied under the array's
    /// path, while numbers and booleans are ignored. Any exception ends the loop silently.
    /// </summary>
    private void ParsePlainArray(
      JsonArray NodeValue,
      string file,
      ref List<string> list,
      bool isTest = false,
      int _lastUrnId = -1,
      bool detailSearch = false)
    {
        try
        {
            for (int index = 0; index < NodeValue.Count; ++index)
            {
                object obj = NodeValue[index];
                switch (JsonHelper.GetValueKind(obj))
                {
                    case EnumJsonValueKind.Object:
                        this.ParseObject(obj as JsonObject, file, ref list, _lastUrnId, detailSearch);
                        break;
                    case EnumJsonValueKind.Array:
                        this.ParseArray(obj as JsonArray, index.ToString(), ref list, isTest, _lastUrnId, detailSearch);
                        break;
                    case EnumJsonValueKind.String:
                        this.ApplyValue(file, obj.ToString(), isTest);
                        break;
                    case EnumJsonValueKind.Number:
                        break;
                    case EnumJsonValueKind.True:
                        break;
                    case EnumJsonValueKind.False:
                        break;
                }
                // Runs after every element, whatever its kind, so each element emits one row and
                // the fields are cleared before the next element.
                this.LREInsertRecord(ref list, _lastUrnId, detailSearch);
            }
        }
        catch (Exception)
        {
        }
    }
    
    /// <summary>
    /// Walks an array that belongs to one record. The path in file decides three things for each
    /// element: which counter advances, whether objects are parsed with the element index i as
    /// _lastUrnId, and whether link pieces are gathered into Url. An exception shows its message in
    /// a box and abandons the remaining elements.
    /// </summary>
    private void ParseArray(JsonArray NodeValue, string file, ref List<string> list, bool isTest = false, int _lastUrnId = -1, bool detailSearch = false)
    {
        try
        {
            for (int i = 0; i < NodeValue.Count; ++i)
            {
                // Only the first matching marker acts, and a counter advances once per element
                // before that element is parsed.
                if (file.Contains(UiText.CurrentIndexMarker))
                {
                    this.CurrentIndex += 1;
                }
                else if (file.Contains(UiText.EducationIndexMarker))
                {
                    this.EducationIndex += 1;
                }
                else if (file.Contains(UiText.FlagCheckMarker))
                {
                    // The suffix is appended to file itself and never removed, so the checks for
                    // this and every later element see all suffixes added so far.
                    file += this.CheckSkipped(NodeValue[i] as JsonObject, "") ? UiText.SkippedSuffix : UiText.IncludedSuffix;
                }

                object obj = NodeValue[i];
                switch (JsonHelper.GetValueKind(obj))
                {
                    case EnumJsonValueKind.False:
                        continue;
                    case EnumJsonValueKind.Object:
                        // Objects under these paths are parsed with i as _lastUrnId. The two trim
                        // markers are then removed from file so they do not carry over to the next
                        // element.
                        if (file.Contains(UiText.IndexedPathA) || file.Contains(UiText.IndexedPathB) || file.Contains(UiText.IndexedPathC))
                        {
                            this.ParseObject(obj as JsonObject, file, ref list, i, detailSearch);
                            file = file.Replace(UiText.IndexedPathTrimA, "").Replace(UiText.IndexedPathTrimB, "");
                            continue;
                        }
                        if (file.Contains(UiText.LinkPathA) || file.Contains(UiText.LinkPathB) || file.Contains(UiText.LinkPathC))
                        {
                            // The five link parts are emptied before each element and appended to
                            // Url after it, so Url gathers one piece per element in array order.
                            this.infoMessage = "";
                            this.debugMessage = "";
                            this.linkPrefixThree = "";
                            this.linkAccumulator = "";
                            this.alertMessage = "";
                            this.ParseObject(obj as JsonObject, file, ref list, i, detailSearch);
                            this.Url = this.Url + this.infoMessage + this.debugMessage + this.linkPrefixThree + this.linkAccumulator + this.alertMessage;
                            continue;
                        }
                        this.ParseObject(obj as JsonObject, file, ref list, _lastUrnId, detailSearch);
                        continue;
                    case EnumJsonValueKind.Array:
                        this.ParseArray(obj as JsonArray, i.ToString(), ref list, isTest , _lastUrnId, detailSearch);
                        continue;
                    case EnumJsonValueKind.String:
                        // String elements under StringArrayPath all go to the fixed StringArrayKey
                        // instead of the path.
                        if (file.Contains(UiText.StringArrayPath))
                        {
                            this.ApplyValue(UiText.StringArrayKey, obj.ToString(), isTest);
                            continue;
                        }
                        this.ApplyValue(file, obj.ToString(), isTest);
                        continue;
                    // Numbers are applied with isTest forced to false.
                    case EnumJsonValueKind.Number:
                        this.ApplyValue(file, obj.ToString(), false);
                        continue;
                    case EnumJsonValueKind.True:
                        break;
                    default:
                        continue;

                }
                // Reached only for a true element, because every other case continues. It applies
                // the element's text under the path.
                this.ApplyValue(file, obj.ToString(), false);
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }
    
    /// <summary>
    /// Walks one object's members. file holds the path so far, and each descent appends "+" and the
    /// member name. Checks on that path route each value to ApplyIndexedValue, ApplyOrdinalValue,
    /// ApplyLinkValue or ApplyValue. Each member has its own try, so one bad member does not stop
    /// its siblings.
    /// </summary>
    private void ParseObject(JsonObject NodeValue, string file, ref List<string> list, int _lastUrnId = -1, bool detailSearch = false)
    {
        try
        {
            foreach (JsonObjectMember objectMember in NodeValue)
            {
                try
                {
                    switch (objectMember.ValueKind)
                    {
                        case EnumJsonValueKind.Object:
                            // A nested object is entered only when its name is listed or the path
                            // already lies under a nested path. Any other object is skipped along
                            // with everything inside it.
                            if (objectMember.Name == UiText.NestedObjectName && file.Contains(UiText.NestedObjectPath) ||
                                (objectMember.Name == UiText.NestedObjectNameA || objectMember.Name == UiText.NestedObjectNameB || objectMember.Name == UiText.NestedObjectNameC || objectMember.Name == UiText.NestedObjectNameD ||
                                objectMember.Name == UiText.NestedObjectNameE || objectMember.Name == UiText.NestedObjectNameF || objectMember.Name == UiText.NestedObjectNameG || objectMember.Name == UiText.NestedObjectNameH ||
                                file.Contains(UiText.NestedPathA) || file.Contains(UiText.NestedPathB) || file.Contains(UiText.NestedPathC)))
                            {
                                this.ParseObject(objectMember.Value as JsonObject, file + "+" + objectMember.Name, ref list, _lastUrnId, detailSearch);
                            }
                            // The child call received its own extended string, so this line only
                            // removes a "+Name" segment that the path already held.
                            file = file.Replace("+" + objectMember.Name, "");
                            break;
                        case EnumJsonValueKind.Array:
                            // Arrays with the indexed names are walked as parts of the current
                            // record. The two plain names are walked as lists of records that emit
                            // rows, and arrays with any other name are ignored.
                            if (objectMember.Name == UiText.IndexedArrayNameA || objectMember.Name == UiText.IndexedArrayNameB || objectMember.Name == UiText.IndexedArrayNameC ||
                                objectMember.Name == UiText.IndexedArrayNameD || objectMember.Name == UiText.IndexedArrayNameE || objectMember.Name == UiText.IndexedArrayNameF)
                            {
                                this.ParseArray(objectMember.Value as JsonArray, file + "+" + objectMember.Name, ref list, false, _lastUrnId, detailSearch);
                                file = file.Replace("+" + objectMember.Name, "");
                            }
                            else if (objectMember.Name == UiText.PlainArrayNameA || objectMember.Name == UiText.PlainArrayNameB)
                            {
                                this.ParsePlainArray(objectMember.Value as JsonArray, file + "+" + objectMember.Name, ref list, false, _lastUrnId, detailSearch);
                            }
                            break;
                        case EnumJsonValueKind.String:
                            // The checks run in order and the first match wins, so the specific
                            // url rules must stay ahead of the broad path rules. A url member gets
                            // a fixed key and its value gets a prefix.
                            if (file.Contains(UiText.IndexedUrlPathA) && file.Contains(UiText.IndexedUrlPathB) && objectMember.Name == UiText.IndexedUrlMember)
                            {
                                this.ApplyIndexedValue(UiText.IndexedUrlKey, UiText.IndexedUrlPrefix + objectMember.Value.ToString());
                            }
                            else if (file.Contains(UiText.OrdinalUrlPathA) && file.Contains(UiText.OrdinalUrlPathB) && objectMember.Name == UiText.OrdinalUrlMember)
                            {
                                this.ApplyOrdinalValue(UiText.OrdinalUrlKey, UiText.OrdinalUrlPrefix + objectMember.Value.ToString());
                            }
                            else if (file.Contains(UiText.IndexedPath))
                            {
                                this.ApplyIndexedValue(objectMember.Name, objectMember.Value.ToString());
                            }
                            else if (file.Contains(UiText.OrdinalPath))
                            {
                                this.ApplyOrdinalValue(objectMember.Name, objectMember.Value.ToString());
                            }
                            else if (file.Contains(UiText.LinkPath))
                            {
                                this.ApplyLinkValue(objectMember.Name, objectMember.Value.ToString());
                            }
                            else if (file.Contains(UiText.ValuePathA) && file.Contains(UiText.ValuePathB) && objectMember.Name == UiText.ValueMember)
                            {
                                // A ValueMember under both value paths is stored under ValueKey.
                                // Every other string falls through to ApplyValue under its own
                                // member name.
                                this.ApplyValue(UiText.ValueKey, objectMember.Value.ToString(), false);
                            }
                            else
                            {
                                this.ApplyValue(objectMember.Name, objectMember.Value.ToString(), false);
                            }
                            break;
                        case EnumJsonValueKind.Number:
                            // Numbers follow the same pattern under the indexed, ordinal and link
                            // paths: a few member names under a sub-path are renamed to fixed
                            // keys, and other members keep their names. Numbers outside those
                            // paths go to ApplyValue.
                            if (file.Contains(UiText.IndexedNumberPath))
                            {
                                if (file.Contains(UiText.IndexedNumberPathA) && objectMember.Name == UiText.IndexedNumberMemberA)
                                {
                                    this.ApplyIndexedValue(UiText.IndexedNumberKeyA, objectMember.Value.ToString());
                                }
                                else if (file.Contains(UiText.IndexedNumberPathB) && objectMember.Name == UiText.IndexedNumberMemberB)
                                {
                                    this.ApplyIndexedValue(UiText.IndexedNumberKeyB, objectMember.Value.ToString());
                                }
                                else if (file.Contains(UiText.IndexedNumberPathC) && objectMember.Name == UiText.IndexedNumberMemberC)
                                {
                                    this.ApplyIndexedValue(UiText.IndexedNumberKeyC, objectMember.Value.ToString());
                                }
                                else if (file.Contains(UiText.IndexedNumberPathD) && objectMember.Name == UiText.IndexedNumberMemberD)
                                {
                                    this.ApplyIndexedValue(UiText.IndexedNumberKeyD, objectMember.Value.ToString());
                                }
                                else
                                {
                                    this.ApplyIndexedValue(objectMember.Name, objectMember.Value.ToString());
                                }
                            }
                            else if (file.Contains(UiText.OrdinalNumberPath))
                            {
                                if (file.Contains(UiText.OrdinalNumberPathA) && objectMember.Name == UiText.OrdinalNumberMemberA)
                                {
                                    this.ApplyOrdinalValue(UiText.OrdinalNumberKeyA, objectMember.Value.ToString());
                                }
                                else if (file.Contains(UiText.OrdinalNumberPathB) && objectMember.Name == UiText.OrdinalNumberMemberB)
                                {
                                    this.ApplyOrdinalValue(UiText.OrdinalNumberKeyB, objectMember.Value.ToString());
                                }
                                else if (file.Contains(UiText.OrdinalNumberPathC) && objectMember.Name == UiText.OrdinalNumberMemberC)
                                {
                                    this.ApplyOrdinalValue(UiText.OrdinalNumberKeyC, objectMember.Value.ToString());
                                }
                                else if (file.Contains(UiText.OrdinalNumberPathD) && objectMember.Name == UiText.OrdinalNumberMemberD)
                                {
                                    this.ApplyOrdinalValue(UiText.OrdinalNumberKeyD, objectMember.Value.ToString());
                                }
                                else
                                {
                                    this.ApplyOrdinalValue(objectMember.Name, objectMember.Value.ToString());
                                }
                            }
                            else if (file.Contains(UiText.LinkNumberPath))
                            {
                                if (file.Contains(UiText.LinkNumberPathA) && objectMember.Name == UiText.LinkNumberMemberA)
                                {
                                    this.ApplyLinkValue(UiText.LinkNumberKeyA, objectMember.Value.ToString());
                                }
                                else if (file.Contains(UiText.LinkNumberPathB) && objectMember.Name == UiText.LinkNumberMemberB)
                                {
                                    this.ApplyLinkValue(UiText.LinkNumberKeyB, objectMember.Value.ToString());
                                }
                                else if (file.Contains(UiText.LinkNumberPathC) && objectMember.Name == UiText.LinkNumberMemberC)
                                {
                                    this.ApplyLinkValue(UiText.LinkNumberKeyC, objectMember.Value.ToString());
                                }
                                else if (file.Contains(UiText.LinkNumberPathD) && objectMember.Name == UiText.LinkNumberMemberD)
                                {
                                    this.ApplyLinkValue(UiText.LinkNumberKeyD, objectMember.Value.ToString());
                                }
                                else
                                {
                                    this.ApplyLinkValue(objectMember.Name, objectMember.Value.ToString());
                                }
                            }
                            else
                            {
                                this.ApplyValue(objectMember.Name, objectMember.Value.ToString(), false);
                            }
                            break;
                        case EnumJsonValueKind.True:
                            break;
                        case EnumJsonValueKind.False:
                            break;
                    }
                }
                catch
                {
                }
            }
        }
        catch (Exception)
        {
        }
    }
    
    /// <summary>
    /// Stores in jsonPayload the JSON it finds in one page text. The accepted shapes depend on
    /// formatSelectorIndex and ExportMode. When nothing matches, jsonPayload keeps its earlier
    /// value, and every failure is swallowed.
    /// </summary>
    public void ProcessPageData(string Data)
    {
        // context carries this form and the decoded text to the thread started at the end.
        CrawlerForm.DataContext context = new CrawlerForm.DataContext();
        context.owner = this;
        try
        {
            // Debug level 2 logs any decoded text over 100 characters, while level 3 logs only
            // text that matched a pattern below.
            if (DebugLog._degbug == 2)
            {
                string str = WebUtility.HtmlDecode(Data);
                if (str.Length > 100)
                    DebugLog.WriteText(str);
            }
            // On the first event, text that starts as JSON is kept whole. Otherwise JSON is cut
            // from between a start and an end marker and given a fixed prefix.
            if (this.formatSelectorIndex == 0)
            {
                string input = WebUtility.HtmlDecode(Data).Trim();
                if (input.StartsWith(UiText.JsonStartA))
                {
                    if (DebugLog._degbug == 3)
                        DebugLog.WriteText(input);
                    this.jsonPayload = input;
                }
                else if (input.Contains(UiText.EmbeddedJsonMarkerA))
                {
                    // The slice starts just past the start token and ends before the end marker.
                    // Example: start at 50, token length 10 and end at 200 give Substring(60,
                    // 140). The start may not sit at index 0 and the slice must be non-empty. If
                    // the start is missing, IndexOf is called with -1, throws, and the outer catch
                    // drops the text.
                    int num1 = input.IndexOf(UiText.EmbeddedJsonStartA);
                    int length1 = UiText.EmbeddedJsonStartTokenA.Length;
                    int num2 = input.IndexOf(UiText.EmbeddedJsonEndA, num1);
                    if (num1 > 0 && num2 > 0 && num2 - (num1 + length1) > 0)
                    {
                        this.jsonPayload = UiText.EmbeddedJsonPrefixA + input.Substring(num1 + length1, num2 - (num1 + length1));
                        if (DebugLog._degbug == 3)
                            DebugLog.WriteText(input);
                    }
                }
                else if (input.StartsWith(UiText.JsonStartB) || input.StartsWith(UiText.JsonStartC))
                {
                    if (DebugLog._degbug == 3)
                        DebugLog.WriteText(input);
                    this.jsonPayload = input;
                }
                else if (input.Contains(UiText.EmbeddedJsonMarkerB))
                {
                    int num3 = input.IndexOf(UiText.EmbeddedJsonStartB);
                    int length2 = UiText.EmbeddedJsonStartTokenB.Length;
                    int num4 = input.IndexOf(UiText.EmbeddedJsonEndB, num3);
                    if (num3 > 0 && num4 > 0 && num4 - (num3 + length2) > 0)
                    {
                        this.jsonPayload = UiText.EmbeddedJsonPrefixB + input.Substring(num3 + length2, num4 - (num3 + length2));
                        if (DebugLog._degbug == 3)
                            DebugLog.WriteText(input);
                    }
                }
            }
            else if (ExportMode == 2 && this.formatSelectorIndex == 1)
            {
                // Search mode, second event. Known result shapes get three fixed replacements. A
                // search page instead keeps the text from SearchPageFrom up to SearchPageTo, start
                // marker included.
                string s = WebUtility.HtmlDecode(Data).Trim();
                if (s.StartsWith(UiText.SearchStartA) || s.StartsWith(UiText.SearchStartB) || s.StartsWith(UiText.SearchStartC) || s.StartsWith(UiText.SearchStartD) || s.StartsWith(UiText.SearchStartE) || s.StartsWith(UiText.SearchStartF) || (s.StartsWith(UiText.SearchStartG) && s.Contains(UiText.SearchMarkerA) && s.Contains(UiText.SearchMarkerB)))
                {
                    this.jsonPayload = s.Replace(UiText.SearchFindA, UiText.SearchReplaceA).Replace(UiText.SearchFindB, UiText.SearchReplaceB).Replace(UiText.SearchFindC, UiText.SearchReplaceC);
                    if (DebugLog._degbug == 3)
                        DebugLog.WriteText(s);
                }
                else if (s.StartsWith(UiText.SearchPageStart) && s.Contains(UiText.SearchPageMarker))
                {
                    try
                    {
                        int num5 = s.IndexOf(UiText.SearchPageFrom);
                        int num6 = s.IndexOf(UiText.SearchPageTo, num5);
                        // The start must lie past index 10 and the end after it. Example: from at
                        // 40 and to at 900 keep Substring(40, 860).
                        if (num5 > 10 && num6 > num5)
                        {
                            if (DebugLog._degbug == 3)
                                DebugLog.WriteText(s);
                            this.jsonPayload = s.Substring(num5, num6 - num5);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                // Beyond this point only profile mode on the second event is handled; every other
                // combination ends here.
                if (ExportMode != 3 || this.formatSelectorIndex != 1)
                    return;
                context.url = WebUtility.HtmlDecode(Data).Trim();
                if (DebugLog._degbug == 2 && context.url.Length > 1300)
                {
                    if (context.url.StartsWith(UiText.PayloadLogStartA) || context.url.StartsWith(UiText.PayloadLogStartB) || context.url.StartsWith(UiText.PayloadLogStartC) || context.url.StartsWith(UiText.PayloadLogStartD) || context.url.StartsWith(UiText.PayloadLogStartE))
                        DebugLog.WritePayload(context.url);
                    else
                        DebugLog.WriteText(context.url);
                }
                // Direct profile JSON is kept only when it is longer than 1300 characters. Shorter
                // matching text leaves jsonPayload unchanged.
                if (context.url.StartsWith(UiText.ProfileStartA) || context.url.StartsWith(UiText.ProfileStartB) || context.url.StartsWith(UiText.ProfileStartC) || ((context.url.StartsWith(UiText.ProfileStartD) || context.url.StartsWith(UiText.ProfileStartE)) && (context.url.Contains(UiText.ProfileMarkerA) || context.url.Contains(UiText.ProfileMarkerB) || context.url.Contains(UiText.ProfileMarkerC) || context.url.Contains(UiText.ProfileMarkerD))))
                {
                    if (context.url.Length > 1300)
                        this.jsonPayload = context.url;
                    if (DebugLog._degbug == 3)
                        DebugLog.WriteText(context.url);
                }
                else if (!context.url.StartsWith(UiText.ExcludedStart) && context.url.Contains(UiText.ProfileSectionA) && context.url.Contains(UiText.ProfileSectionB) && ((context.url.Contains(UiText.ProfileHintA) || context.url.Contains(UiText.ProfileHintB)) || context.url.Contains(UiText.ProfileHintC)))
                {
                    try
                    {
                        // The JSON is cut from just past the start token up to the end marker and
                        // prefixed. IsValidPayload then decides whether it stays, and jsonPayload
                        // is cleared when it does not.
                        int num7 = context.url.IndexOf(UiText.ProfileJsonStart) + UiText.ProfileJsonStartToken.Length;
                        int num8 = context.url.IndexOf(UiText.ProfileJsonEnd, num7);
                        if (num8 > num7)
                        {
                            this.jsonPayload = UiText.ProfileJsonPrefix + context.url.Substring(num7, num8 - num7);
                            if (!this.IsValidJson(this.jsonPayload))
                                this.jsonPayload = "";
                        }
                    }
                    catch
                    {
                    }
                }
                // Goes on only when profiles open on the search page, the text holds marker A or B
                // plus marker C, and it ends with a closing brace. NavigateToUrl then runs on a new
                // thread, so this handler returns without waiting for it.
                if (!this.openProfileOnSearchPage || (!context.url.Contains(UiText.SortedMarkerA) && !context.url.Contains(UiText.SortedMarkerB)) || (!context.url.Contains(UiText.SortedMarkerC) || !context.url.EndsWith("}")))
                    return;
                if (DebugLog._degbug == 3)
                    DebugLog.WriteText(context.url);
                new Thread(new ThreadStart(context.NavigateToUrl)).Start();
            }
        }
        catch
        {
        }
    }
    
    /// <summary>
    /// Returns true for every request, so no cookie is held back from being sent.
    /// </summary>
    public bool CanSendCookie(
      IWebBrowser chromiumWebBrowser,
      IBrowser browser,
      IFrame frame,
      IRequest request)
    {
        return true;
    }

    /// <summary>
    /// Likewise allows every cookie to be stored.
    /// </summary>
    public bool CanSaveCookie(
      IWebBrowser chromiumWebBrowser,
      IBrowser browser,
      IFrame frame,
      IRequest request,
      CefSharp.Cookie cookie)
    {
        return true;
    }
    
    /// <summary>
    /// Wraps the form and the text in a SetAddressBarText object so its ApplyAddressBarText can run
    /// on the UI thread.
    /// </summary>
    public void UpdateAddressBarText(string txt)
    {
        CrawlerForm.SetAddressBarText updater = new CrawlerForm.SetAddressBarText();
        updater.owner = this;
        updater.text = txt;
        try
        {
            if (!this.statsLabel.InvokeRequired)
                return;
            // Invoke blocks until the UI thread has run the update.
            this.statsLabel.Invoke(new MethodInvoker(updater.ApplyAddressBarText));
        }
        catch
        {
        }
    }
        
    /// <summary>
    /// Maps the mode text to ExportMode 1, 2 or 3. Null, empty or unknown text leaves the current
    /// mode unchanged, and ProcessPageData reads modes 2 and 3.
    /// </summary>
    private void SetExportMode(string data)
    {
        try
        {
            if (!string.IsNullOrEmpty(data) && data == UiText.ModeOne)
            {
                ExportMode = 1;
            }
            else if (!string.IsNullOrEmpty(data) && data == UiText.ModeTwo)
            {
                ExportMode = 2;
            }
            else
            {
                if (string.IsNullOrEmpty(data) || !(data == UiText.ModeThree))
                    return;
                ExportMode = 3;
            }
        }
        catch
        {
        }
    }
    
    /// <summary>
    /// Reads the stored page source through GetFirstTagText and HTML-decodes it. Returns each
    /// distinct regex hit that starts with LinkPrefix and contains LinkMarker, one per line with a
    /// trailing newline, or "" when there is no source or no hit.
    /// </summary>
    public string CollectMatchedLinks()
    {
        string input = WebUtility.HtmlDecode(this.GetFirstTagText(UiText.PageSourceKey));
        if (string.IsNullOrEmpty(input))
            return "";
        Regex regex = new Regex(UiText.LinkPattern, RegexOptions.IgnoreCase);
        string str1 = "";
        List<string> stringList = new List<string>();
        for (Match match = regex.Match(input); match.Success; match = match.NextMatch())
        {
            // Every group is checked, group 0 (the whole match) included, and each one is also
            // written to the console. The regex ignores case, but the prefix and marker checks do
            // not.
            foreach (Group group in match.Groups)
            {
                Console.WriteLine(UiText.MatchLogFormat, group);
                if (group.Value.ToString().StartsWith(UiText.LinkPrefix) && group.Value.ToString().Contains(UiText.LinkMarker) && !stringList.Contains(group.Value.ToString().Trim()))
                {
                    // Values are trimmed before the duplicate check, so copies that differ only in
                    // surrounding spaces are kept once.
                    str1 = str1 + group.Value.ToString().Trim() + Environment.NewLine;
                    stringList.Add(group.Value.ToString().Trim());
                }
            }
        }
        return str1;
    }
}
