/*
 * Collects the fields of one scraped profile into the form's shared string state and handles the
 * page zoom, the interface font and the output folders. StoreField routes each key/value pair to a
 * field, while StoreEducation and StoreExperience fill numbered slots chosen by EducationIndex and
 * CurrentIndex, so the values for an entry must arrive after the index for that entry is set.
 * FormatMonths and FormatSpan turn month counts or date ranges into duration text. Zoom, font and
 * folder handlers are UI event handlers. Most methods swallow every exception, so a failure leaves
 * earlier fields unchanged and shows nothing.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CefSharp;

public partial class CrawlerForm : Form
{
    /// <summary>
    /// Maps one extracted key/value pair to a profile field. The switch needs the UiText keys to be
    /// compile-time constants. Most single-valued fields are first-wins and are only set while
    /// still empty. Multi-valued fields such as Skills and Experience are appended with a separator
    /// and deduplicated by substring. Any exception, including a null value reaching Contains, is
    /// caught and dropped.
    /// </summary>
    private void StoreField(string key, string value, bool sponsorOnly = false)
    {
        try
        {
            // The sponsor path ignores the key and runs before the empty-value check. It keeps
            // only values containing a dot and skips any value already present as a substring of
            // Sponsor.
            if (sponsorOnly)
            {
                if (value.Contains(".") && !Sponsor.Contains(value))
                {
                    Sponsor += Sponsor == "" ? value : UiText.dgp + value;
                }
                return;
            }
            // Null or empty values never overwrite or append to a field, so a later empty read
            // cannot clear earlier data.
            if (string.IsNullOrEmpty(value)) return;
            switch (key)
            {
                case UiText.dgr:
                    {
                        // Only the first accepted value fills CompanySlug, and values containing
                        // UiText.ᥲᙓ are never taken. After two substrings are stripped, the slug
                        // is cut at its first comma, so a cleaned value "abc,def" gives slug
                        // "abc".
                        if (CompanySlug == "" && !value.Contains(UiText.ᥲᙓ))
                        {
                            CompanySlug = value.Replace(UiText.ᙂᙔ, "").Replace(UiText.ᙄᙔ, "");
                            if (CompanySlug.Contains(","))
                            {
                                CompanySlug = CompanySlug.Substring(0, CompanySlug.IndexOf(','));
                            }
                            // ProfileUrl is derived from the slug, so it is written together with
                            // CompanySlug and is never updated on its own.
                            ProfileUrl = UiText.ᙆᙔ + CompanySlug + "/";
                            // The duplicate test is by substring: any existing entry containing the
                            // slug blocks the add. If the slug is empty, Contains("") matches every
                            // entry, so the add then happens only when collectedProfileLinks is
                            // empty.
                            if (collectedProfileLinks.FirstOrDefault(stringToCheck => stringToCheck.Contains(CompanySlug)) == null)
                            {
                                collectedProfileLinks.Add(UiText.ᙈᙔ + value.Replace(UiText.ᙊᙔ, "").Replace(")", ""));
                            }
                        }
                    } break;
                case UiText.dgt:
                    {
                        if (CurrentTitle == "")
                        {
                            CurrentTitle = value;
                        }
                    }
                    break;
                // Both keys set About, and later calls overwrite it. When the marker UiText.ᙢᙔ is
                // present, the text UiText.ᙤᙔ is stripped and the result trimmed. Otherwise the
                // value is kept as it is.
                case UiText.dgv:
                case UiText.dhm:
                    { About = value.Contains(UiText.ᙢᙔ) ? value.Replace(UiText.ᙤᙔ, "").Trim() : value; }
                    break;
                case UiText.dgx:
                    {
                        Abstract = value;
                    }
                    break;
                // These keys are recognised and deliberately ignored, so they do not fall through
                // to any other field.
                case UiText.dgz:
                case UiText.dhb:
                case UiText.ᥔᙓ:
                case UiText.ᥰᙓ:
                    break;
                case UiText.dhd:
                    {
                        if (CurrentCompany == "") { CurrentCompany = value; }
                    }
                    break;
                case UiText.dhf:
                    {
                        // Abstract and Excerpt are filled together only while Abstract is empty.
                        // The unconditional key UiText.dgx above can still overwrite Abstract
                        // later, but it never touches Excerpt.
                        if (Abstract == "")
                        {
                            Abstract = Excerpt = value;
                        }
                    }
                    break;
                case UiText.dhh:
                    {
                        Connections = value;
                    }
                    break;
                case UiText.dhj:
                    {
                        // The first birthday value wins. Text matching the UiText.ᙔᙔ pattern is
                        // removed before it is stored.
                        if (Birthday == "")
                        {
                            Birthday = Regex.Replace(value, UiText.ᙔᙔ, string.Empty);
                        }
                    }
                    break;
                case UiText.ᥤᙓ:
                    {
                        Edition = value;
                    }
                    break;
                case UiText.ᥘᙓ:
                    { Archive = value; } break;
                // Skills is built from several keys that differ only in their separator. The
                // substring test skips any value already contained in Skills, so Skills already
                // holding "JavaScript" skips a later "Java".
                case UiText.dhn:
                    {
                        if (Skills != "" && !Skills.Contains(value))
                        {
                            Skills = Skills + UiText.ᙘᙔ + value;
                        }
                        else if (Skills == "")
                        {
                            Skills = value;
                        }
                    }
                    break;
                case UiText.ᥖᙓ:
                    {
                        if (Skills != "" && !Skills.Contains(value))
                        {
                            Skills = Skills + UiText.ᙎᙔ + value;
                        }
                        else if (Skills == "")
                        {
                            Skills = value;
                        }
                    }
                    break;
                case UiText.ᥚᙓ:
                    {
                        if (Skills != "" && !Skills.Contains(value))
                        {
                            Skills = Skills + UiText.ᙾᙔ + value;
                        }
                        else if (Skills == "")
                        {
                            Skills = value;
                        }
                    }
                    break;
                case UiText.ᥒᙓ:
                    {
                        if (Skills != "" && !Skills.Contains(value))
                        {
                            Skills = Skills + UiText.ᙒᙔ + value;
                        }
                        else if (Skills == "")
                        {
                            Skills = value;
                        }
                    }
                    break;
                case UiText.ᥦᙓ:
                    {
                        if (Education == "") { Education = value; }
                    }
                    break;
                // Experience entries are appended only if the new value is not inside Experience
                // and Experience is not inside the new value. Here Experience is already
                // non-empty, so the ternary always picks the separator branch. The four cases
                // below follow the same rule with their own separators.
                case UiText.ᥪᙓ:
                    {
                        if (Experience != "" && !Experience.Contains(value) && !value.Contains(Experience))
                        {
                            Experience += Experience == "" ? value : UiText.ᙖᙔ + value;
                        }
                        else if (Experience == "")
                        {
                            Experience = value;
                        }
                    }
                    break;
                case UiText.ᥙᙓ:
                    {
                        if (Experience != "" && !Experience.Contains(value) && !value.Contains(Experience))
                        {
                            Experience += Experience == "" ? value : UiText.ᙀᙔ + value;
                        }
                        else if (Experience == "")
                        {
                            Experience = value;
                        }
                    }
                    break;
                case UiText.dho:
                    {
                        if (Experience != "" && !Experience.Contains(value) && !value.Contains(Experience))
                        {
                            Experience += Experience == "" ? value : UiText.ᙚᙔ + value;
                        }
                        else if (Experience == "")
                        {
                            Experience = value;
                        }
                    }
                    break;
                case UiText.ᥬᙓ:
                    {
                        if (Experience != "" && !Experience.Contains(value) && !value.Contains(Experience))
                        {
                            Experience += Experience == "" ? value : UiText.ᙙᙔ + value;
                        }
                        else if (Experience == "")
                        {
                            Experience = value;
                        }
                    }
                    break;
                case UiText.ᥞᙓ:
                    {
                        if (Experience != "" && !Experience.Contains(value) && !value.Contains(Experience))
                        {
                            Experience += Experience == "" ? value : UiText.ᙞᙔ + value;
                        }
                        else if (Experience == "")
                        {
                            Experience = value;
                        }
                    }
                    break;
                // Contributors is appended with no duplicate check, so repeated calls with the
                // same value repeat it.
                case UiText.ᥠᙓ:
                    { Contributors += Contributors == "" ? value : UiText.ᙠᙔ + value; } break;
                case UiText.dhq:
                    { if (Identifier == "") { Identifier = value; } }
                    break;
                // Two different keys feed Email, and whichever arrives first wins.
                case UiText.ᥢᙓ:
                    { if (Email == "") { Email = value; } }
                    break;
                case UiText.ᥨᙓ:
                    { if (Email == "") { Email = value; } }
                    break;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Turns a month count given as text into duration text. Counts under 12 use only a month
    /// suffix, with the singular form for 1 and also for 0 or negative counts. From 12 up, the
    /// count is split into years and leftover months: 14 gives years 1 and remainder 2, producing
    /// "1" + UiText.ᙪᙔ + " 2" + UiText.ᙰᙔ, while 24 gives "2" + UiText.ᙬᙔ with no month part.
    /// Non-numeric or overflowing text throws inside Convert.ToInt32 and yields "".
    /// </summary>
    string FormatMonths(string monthsText)
    {
        try
        {
            if (string.IsNullOrEmpty(monthsText))
            {
                return "";
            }
            else
            {
                int months = Convert.ToInt32(monthsText);
                if (months < 12)
                {
                    return months > 1 ? months.ToString() + UiText.ᙨᙔ : months.ToString() + UiText.ᙦᙔ;
                }
                else
                {
                    int years = months / 12;
                    int remainder = months % 12;
                    string text = "";
                    if (years > 0)
                    {
                        text = years > 1 ? years.ToString() + UiText.ᙬᙔ : years.ToString() + UiText.ᙪᙔ;
                    }
                    // At this point months is at least 12, so years is at least 1 and text is
                    // never empty, which makes the non-empty test always true.
                    if (remainder > 0 && text != "")
                    {
                        text += " " + (remainder > 1 ? remainder.ToString() + UiText.ᙰᙔ : remainder.ToString() + UiText.dhs);
                    }
                    return text;
                }
            }
        }
        catch
        {
        }
        return "";
    }
    /// <summary>
    /// Raises ZoomLevel by 20 and sends a script built from it to the embedded browser. This
    /// happens only when CheckDocumentState returns true and ZoomLevel is above -1. The script is
    /// fire-and-forget: its task is discarded, so script errors are not observed here.
    /// </summary>
    private void ZoomIn(object sender, EventArgs e)
    {
        try
        {
            if (CheckDocumentState() && ZoomLevel > -1)
            {
                ZoomLevel += 20;
                // string.Format gets the already-concatenated script as its format string, so any
                // braces in the UiText pieces would be read as format items and throw, and that
                // exception is swallowed.
                string script = string.Format(@UiText.ᙲᙔ + ZoomLevel.ToString() + @UiText.ᝂᙔ);
                _ = browser.EvaluateScriptAsync(script);
            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Lowers ZoomLevel by 20 and clamps it to a minimum of 1. Starting from 30 the steps are 10
    /// and then 1. Starting from 10 the step gives -10, which is clamped to 1. Starting from 0 the
    /// value is left unchanged and then raised to 1.
    /// </summary>
    private void ZoomOut(object sender, EventArgs e)
    {
        try
        {
            if (CheckDocumentState())
            {
                if (ZoomLevel > 0)
                {
                    ZoomLevel -= 20;
                }
                if (ZoomLevel < 1)
                {
                    ZoomLevel = 1;
                }
                string script = string.Format(@UiText.ᝄᙔ + ZoomLevel.ToString() + @UiText.ᝆᙔ);
                _ = browser.EvaluateScriptAsync(script);
            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Stores education details into one of three numbered slots. The value is first cleaned of
    /// four substrings. The first key fills EducationOne, Two and Three in turn, and a fourth
    /// arrival sets EducationIndex to 4, after which the outer guard ignores every key. All other
    /// keys write the slot picked by the current EducationIndex, and indexes outside 1 to 3 are
    /// dropped. A null value makes Regex.Replace throw, and that exception is swallowed.
    /// </summary>
    private void StoreEducation(string key, string value)
    {
        try
        {
            if (!string.IsNullOrEmpty(value))
            {
                value = value.Replace(UiText.ᝈᙔ, "").Replace(UiText.ᝊᙔ, "").Replace(UiText.dhu, "").Replace(UiText.ᝎᙔ, "");
            }
            if (EducationIndex < 4)
            {
                switch (key)
                {
                    case UiText.dhv:
                        {
                            if (EducationOne == "")
                            {
                                EducationOne = Regex.Replace(value, UiText.ᝠᙔ, string.Empty);
                            }
                            else if (EducationTwo == "")
                            {
                                EducationTwo = Regex.Replace(value, UiText.ᝢᙔ, string.Empty);
                            }
                            else if (EducationThree == "")
                            {
                                EducationThree = Regex.Replace(value, UiText.ᝤᙔ, string.Empty);
                            }
                            else
                            {
                                EducationIndex = 4;
                            }
                        }
                        break;
                    // Unlike the name slots, the degree slots are chosen by EducationIndex
                    // rather than by which slot is empty, so a later call at the same index
                    // overwrites the earlier value.
                    case UiText.dhx:
                        {
                            switch (EducationIndex)
                            {
                                case 1:
                                    {
                                        EducationDegreeOne = Regex.Replace(value, UiText.ᝦᙔ, string.Empty);
                                    }
                                    break;
                                case 2:
                                    {
                                        EducationDegreeTwo = Regex.Replace(value, UiText.ᝨᙔ, string.Empty);
                                    }
                                    break;
                                case 3:
                                    {
                                        EducationDegreeThree = Regex.Replace(value, UiText.ᝪᙔ, string.Empty);
                                    }
                                    break;
                                default: break;
                            }
                        }
                        break;
                    case UiText.dhz:
                        {
                            switch (EducationIndex)
                            {
                                case 1:
                                    {
                                        EducationStartOne = value;
                                    }
                                    break;
                                case 2:
                                    {
                                        EducationStartTwo = value;
                                    }
                                    break;
                                case 3:
                                    {
                                        EducationStartThree = value;
                                    }
                                    break;
                                default: break;
                            }
                        }
                        break;
                    case UiText.dib:
                        {
                            switch (EducationIndex)
                            {
                                case 1:
                                    {
                                        EducationStartMonthOne = value;
                                    }
                                    break;
                                case 2:
                                    {
                                        EducationStartMonthTwo = value;
                                    }
                                    break;
                                case 3:
                                    {
                                        EducationStartMonthThree = value;
                                    }
                                    break;
                                default: break;
                            }
                        }
                        break;
                    case UiText.ᝀᙔ:
                        {
                            switch (EducationIndex)
                            {
                                case 1:
                                    {
                                        EducationYearsOne = value;
                                    }
                                    break;
                                case 2:
                                    {
                                        EducationYearsTwo = value;
                                    }
                                    break;
                                case 3:
                                    {
                                        EducationYearsThree = value;
                                    }
                                    break;
                                default: break;
                            }
                        }
                        break;
                    case UiText.die:
                        {
                            switch (EducationIndex)
                            {
                                case 1:
                                    {
                                        EducationSpanOne = value;
                                    }
                                    break;
                                case 2:
                                    {
                                        EducationSpanTwo = value;
                                    }
                                    break;
                                case 3:
                                    {
                                        EducationSpanThree = value;
                                    }
                                    break;
                                default: break;
                            }
                        }
                        break;
                    // This key also writes the shared Connections field that StoreField sets.
                    // Index 1 overwrites Connections, while indexes 2 and 3 append with their own
                    // separator, or set it when it is empty.
                    case UiText.dig:
                        {
                            switch (EducationIndex)
                            {
                                case 1:
                                    {
                                        Connections = value;
                                    }
                                    break;
                                case 2:
                                    {
                                        if (string.IsNullOrEmpty(Connections))
                                        {
                                            Connections = value;
                                        }
                                        else
                                        {
                                            Connections = Connections + UiText.ᝬᙔ + value;
                                        }
                                    }
                                    break;
                                case 3:
                                    {
                                        if (string.IsNullOrEmpty(Connections))
                                        {
                                            Connections = value;
                                        }
                                        else
                                        {
                                            Connections = Connections + UiText.ᝮᙔ + value;
                                        }
                                    }
                                    break;
                                default: break;
                            }
                        }
                        break;
                    case UiText.dii:
                        {
                            switch (EducationIndex)
                            {
                                case 1:
                                    {
                                        Bibliography = value;
                                    }
                                    break;
                                case 2:
                                    {
                                        CitationText = value;
                                    }
                                    break;
                                case 3:
                                    {
                                        Keyword = value;
                                    }
                                    break;
                                default: break;
                            }
                        }
                        break;
                }
            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Mirrors StoreEducation for experience entries. After four substrings are removed from the
    /// value, the first key fills ExperienceCompanyOne, ExperienceCompanyTwo and then
    /// ExperienceCompanyThree. A further arrival sets CurrentIndex to 4, and from then on the outer
    /// guard ignores every key. The other keys write the field for the current CurrentIndex (1 to
    /// 3), overwriting any earlier value at that index.
    /// </summary>
    private void StoreExperience(string key, string value)
    {
        try
        {
            if (!string.IsNullOrEmpty(value))
            {
                value = value.Replace(UiText.ᝰᙔ, "").Replace(UiText.dim, "").Replace(UiText.គᙔ, "").Replace(UiText.ងᙔ, "");
            }
            // The guard is checked on entry, so the call that sets CurrentIndex to 4 stores
            // nothing, and every call after it stores nothing either.
            if (CurrentIndex < 4)
            {
                switch (key)
                {
                    case UiText.ឆᙔ:
                        {
                            if (ExperienceCompanyOne == "")
                            {
                                ExperienceCompanyOne = value;
                            }
                            else if (ExperienceCompanyTwo == "")
                            {
                                ExperienceCompanyTwo = value;
                            }
                            else if (ExperienceCompanyThree == "")
                            {
                                ExperienceCompanyThree = value;
                            }
                            else
                            {
                                CurrentIndex = 4;
                            }
                        }
                        break;
                    case UiText.ឈᙔ:
                        {
                            switch (CurrentIndex)
                            {
                                case 1:
                                    {
                                        ExperienceTitleOne = value;
                                    }
                                    break;
                                case 2:
                                    {
                                        ExperienceTitleTwo = value;
                                    }
                                    break;
                                case 3:
                                    {
                                        ExperienceTitleThree = value;
                                    }
                                    break;
                                default: break;
                            }
                        }
                        break;
                    case UiText.ដᙔ:
                        {
                            switch (CurrentIndex)
                            {
                                case 1:
                                    {
                                        ExperienceDatesOne = value;
                                    }
                                    break;
                                case 2:
                                    {
                                        ExperienceDatesTwo = value;
                                    }
                                    break;
                                case 3:
                                    {
                                        ExperienceDatesThree = value;
                                    }
                                    break;
                                default: break;
                            }
                        }
                        break;
                    case UiText.ណᙔ:
                        {
                            switch (CurrentIndex)
                            {
                                case 1:
                                    {
                                        ExperienceRangeOne = value;
                                    }
                                    break;
                                case 2:
                                    {
                                        ExperienceRangeTwo = value;
                                    }
                                    break;
                                case 3:
                                    {
                                        ExperienceRangeThree = value;
                                    }
                                    break;
                                default: break;
                            }
                        }
                        break;
                    case UiText.din:
                        {
                            switch (CurrentIndex)
                            {
                                case 1:
                                    {
                                        ExperienceEndYearOne = value;
                                    }
                                    break;
                                case 2:
                                    {
                                        ExperienceEndYearTwo = value;
                                    }
                                    break;
                                case 3:
                                    {
                                        ExperienceEndYearThree = value;
                                    }
                                    break;
                                default: break;
                            }
                        }
                        break;
                    case UiText.មᙔ:
                        {
                            switch (CurrentIndex)
                            {
                                case 1:
                                    {
                                        ExperienceStartMonthOne = value;
                                    }
                                    break;
                                case 2:
                                    {
                                        ExperienceStartMonthTwo = value;
                                    }
                                    break;
                                case 3:
                                    {
                                        ExperienceStartMonthThree = value;
                                    }
                                    break;
                                default: break;
                            }
                        }
                        break;
                    case UiText.បᙔ:
                        {
                            switch (CurrentIndex)
                            {
                                case 1:
                                    {
                                        ExperienceEndMonthOne = value;
                                    }
                                    break;
                                case 2:
                                    {
                                        ExperienceEndMonthTwo = value;
                                    }
                                    break;
                                case 3:
                                    {
                                        ExperienceEndMonthThree = value;
                                    }
                                    break;
                                default: break;
                            }
                        }
                        break;
                    case UiText.ធᙔ:
                        {
                            switch (CurrentIndex)
                            {
                                case 1:
                                    {
                                        Copyright = value;
                                    }
                                    break;
                                case 2:
                                    {
                                        Reference = value;
                                    }
                                    break;
                                case 3:
                                    {
                                        Review = value;
                                    }
                                    break;
                                default: break;
                            }
                        }
                        break;
                    case UiText.ពᙔ:
                        {
                            switch (CurrentIndex)
                            {
                                case 1:
                                    {
                                        Appendix = value;
                                    }
                                    break;
                                case 2:
                                    {
                                        Glossary = value;
                                    }
                                    break;
                                case 3:
                                    {
                                        Preface = value;
                                    }
                                    break;
                                default: break;
                            }
                        }
                        break;
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Opens a folder under the user temp path, named by ExportMode and, for modes 2 and 3, by
    /// whether FormatSelector index 1 is selected. Any other ExportMode leaves the name empty, so
    /// the temp folder itself is opened. All errors are swallowed.
    /// </summary>
    private void OpenTempFolder(object sender, EventArgs e)
    {
        try
        {
            var folderName = "";
            switch (ExportMode)
            {
                case 1:
                    folderName = UiText.កᙔ;
                    break;
                case 2:
                    if (FormatSelector.SelectedIndex == 1)
                    {
                        folderName = UiText.រᙔ;
                    }
                    else
                    {
                        folderName = UiText.យᙔ;
                    }
                    break;
                case 3:
                    if (FormatSelector.SelectedIndex == 1)
                    {
                        folderName = UiText.ឞᙔ;
                    }
                    else
                    {
                        folderName = UiText.ហᙔ;
                    }
                    break;
            }
            string path = Path.Combine(Path.GetTempPath(), folderName);

            // CreateDirectory does nothing when the folder exists, so it is called before
            // Process.Start to make sure the shell has a folder to open.
            Directory.CreateDirectory(path);
            Process.Start(path);
        }
        catch
        {
        }
    }

    #region UI Font Settings
    /// <summary>
    /// Sets the given font name and size on every control in the collection and all its
    /// descendants. Each control keeps its own style. Children are processed before their parent.
    /// Because every recursive call has its own try block, an exception inside a nested collection
    /// shows a message box with the stack trace and source, and then the outer loop carries on with
    /// the next sibling.
    /// </summary>
    public static void ApplyFontRecursive(Control.ControlCollection ctrls, string fontName, float fontSize)
    {
        try
        {
            foreach (Control ctrl in ctrls)
            {
                if (ctrl.Controls != null)
                {
                    ApplyFontRecursive(ctrl.Controls, fontName, fontSize);
                }
                if (ctrl != null)
                {
                    ctrl.Font = new Font(fontName, fontSize, ctrl.Font.Style);
                }
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(UiText.អᙔ + ex.StackTrace + UiText.ឤᙔ + ex.Source);
        }
    }
    /// <summary>
    /// Walks the control tree depth-first and brings every TextBox, RichTextBox and ComboBox to the
    /// front of its parent's z-order, so input fields are drawn above overlapping controls. It has
    /// no exception handling.
    /// </summary>
    private void BringInputsToFront(Control.ControlCollection controls)
    {
        foreach (Control ctrl in controls)
        {
            if (ctrl.Controls != null)
            {
                BringInputsToFront(ctrl.Controls);
            }
            if (ctrl != null)
            {
                if (ctrl is TextBox || ctrl is RichTextBox || ctrl is ComboBox)
                {
                    ctrl.BringToFront();
                }
            }
        }
    }
    /// <summary>
    /// Opens a font dialog preset from the saved configuration, applies the user's choice to the
    /// whole form and saves it back.
    /// </summary>
    private void ChooseFont(object sender, EventArgs e)
    {
        FontDialog dialog = new FontDialog();
        string fontName = crawler.ReadConfig(UiText.ឦᙔ, UiText.ឨᙔ, "", 200, GetDataFilePath(UiText.ឪᙔ));

        // An empty saved font name means no font was stored, so the dialog keeps its default font
        // and the saved size and style are not read.
        if (fontName != "")
        {
            // The saved size defaults to "8" and is parsed with the invariant culture. It is
            // written back with the invariant culture too, so the value reads back the same on
            // machines with different decimal separators.
            string fontSize = crawler.ReadConfig(UiText.ឬᙔ, UiText.ឮᙔ, "8", 100, GetDataFilePath(UiText.ឰᙔ));
            string styleText = crawler.ReadConfig(UiText.ឲᙔ, UiText.diq, UiText.dit, 100, GetDataFilePath(UiText.div));
            // The tests run in order and the first match wins. A style text that matches an
            // earlier test never reaches the combined Bold | Italic test, and text matching none
            // of them falls back to Regular.
            FontStyle style = styleText.Contains(UiText.dix) ? FontStyle.Regular : styleText.Contains(UiText.diz) ? FontStyle.Italic : styleText.Contains(UiText.djb) ? FontStyle.Bold : styleText.Contains(UiText.djd) && styleText.Contains(UiText.djf) ? FontStyle.Bold | FontStyle.Italic : FontStyle.Regular;

            dialog.Font = new Font(fontName, float.Parse(fontSize, CultureInfo.InvariantCulture.NumberFormat), style);
        }

        if (dialog.ShowDialog() == DialogResult.OK)
        {
            // The font goes to the form's controls first. The three settings are saved only after
            // the user confirms, so a cancelled dialog changes nothing. OnGridRefresh is then called with
            // null arguments.
            ApplyFontRecursive(Controls, dialog.Font.Name, dialog.Font.Size);

            crawler.WriteConfig(UiText.djh, UiText.djj, dialog.Font.Name, GetDataFilePath(UiText.djk));
            crawler.WriteConfig(UiText.djm, UiText.djo, dialog.Font.Size.ToString(CultureInfo.InvariantCulture), GetDataFilePath(UiText.djq));
            crawler.WriteConfig(UiText.djs, UiText.dju, dialog.Font.Style.ToString(), GetDataFilePath(UiText.djw));
            OnGridRefresh(null, null);
        }
    }
    #endregion

    /// <summary>
    /// Returns the duration between two year/month pairs, counting both end months, so the same
    /// month gives 1 month. For example, 2019-03 to 2021-01: years=2, the end month is smaller, so
    /// endMonth becomes 13 and years becomes 1, giving months 13-3+1=11, which produces one year
    /// and 11 months. Another example, 2020-01 to 2020-12: months=12 rolls over to years 1, months
    /// 0. An end before the start leaves years and months not positive and returns "".
    /// </summary>
    string FormatSpan(int startYear, int startMonth, int endYear, int endMonth)
    {
        // 計算年的差異  

        int years = endYear - startYear;

        // 如果結束月份小於起始月份，減少一年  

        if (endMonth < startMonth)
        {
            endMonth += 12;

            years--;

        }

        // 計算月的差異  

        int months = endMonth - startMonth + 1;

        // 如果月份差異大於等於 12，增加一年  

        if (months >= 12)
        {

            years++;

            months -= 12;

        }

        // 生成人類語言格式的年差異和月差異  

        string text = "";

        if (years > 0 && months > 0)
        {
            text = years.ToString() + (years > 1 ? UiText.dka : UiText.djy) + UiText.dkc + months.ToString() + (months > 1 ? UiText.dkg : UiText.dke);
        }
        else if (years > 0)
        {
            text = years.ToString() + (years > 1 ? UiText.dkk : UiText.dki); 
        }
        else if (months > 0)
        {

            text = months.ToString() + (months > 1 ? UiText.dkn : UiText.dkl);

        }

        return text;
    }
    /// <summary>
    /// Opens a per-mode folder under the machine-wide common application data folder, creating it
    /// first. An ExportMode outside 1 to 3 falls back to the app domain's friendly name as the
    /// folder name. Unlike OpenTempFolder, failures here are passed to LogException rather than
    /// dropped silently.
    /// </summary>
    private void OpenCommonDataFolder(object sender, EventArgs e)
    {

        try
        {
            string folderName = AppDomain.CurrentDomain.FriendlyName;
            switch (ExportMode)
            {
                case 1:
                    folderName = UiText.dkp;
                    break;
                case 2:
                    folderName = UiText.dkr;
                    break;
                case 3:
                    folderName = UiText.dkt;
                    break;
            }
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), folderName);
            Directory.CreateDirectory(path);
            Process.Start(path);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }
}
