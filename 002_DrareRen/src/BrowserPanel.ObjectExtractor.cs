/*
 * Walks parsed JSON profile objects recursively and routes each scalar member, by its own name and
 * by the name of the object that holds it, into store methods and setters that fill the control's
 * text fields. xtractor and _LIXtractor recurse through nested objects and pass arrays to
 * ProcessArrayValues. SkipJsonObject advances PrimaryIndex, which selects which of three position
 * slots Set_ConvertParamX writes, and captures FilterText for those slots. Start and end month and
 * year values from a walk go into shared fields. Get_Convert_RangeParam turns them into date text
 * and a Duraçao duration, then resets them to -1, so it has to run after each position's fields
 * are collected and before the next position's arrive.
 */
using CefSharp;
using CefSharp.Handler;
using CefSharp.WinForms;
using JsonTool;
using Microsoft.Win32;
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;

public partial class BrowserPanel : UserControl
{
    /// <summary>
    /// Recursive walk over one object's members. keyName is the member name under which this object
    /// was found, and it decides where string and number values are sent. keyName1 is read only for
    /// strings and defaults to empty. The recursive calls below never pass it, so it affects only
    /// the outermost call.
    /// </summary>
    private void xtractor(JsonObject json, string keyName, string keyName1 = "")
    {
        // Any exception ends the walk of this object with no report, and members already processed
        // keep their stored values. One example is a Value that is not a JsonObject, which reaches
        // the nested foreach as null.
        try
        {
            foreach (JsonObjectMember member in json)
            {
                switch (member.ValueKind)
                {
                    case EnumJsonValueKind.Object:
                        // Most nested objects are walked again with their own name as the new
                        // keyName. Only two member names take the else branch, which is further
                        // gated by keyName.
                        if (member.Name != UiText.ᢦᙄ && member.Name != UiText.ᢨᙄ)
                            xtractor(member.Value as JsonObject, member.Name);
                        else if ((keyName != UiText.ᢪᙄ) && (keyName != UiText.wp) && keyName == UiText.wr)
                        {
                            // Clearing these five fields before the nested walk means that a
                            // record appended afterwards holds only values found inside this
                            // object, not leftovers from an earlier one.
                            if (keyName == UiText.ᢰᙄ || keyName == UiText.ᢲᙄ)
                            {
                                linkOne = ExportFormat = FooterText = ParsedFieldSix = FooterText2 = "";
                            }
                            // The child is walked under the parent's keyName rather than its own
                            // name, so its values are routed as if they belonged to the enclosing
                            // object.
                            xtractor(member.Value as JsonObject, keyName);
                            if (keyName == UiText.ᣂᙄ || keyName == UiText.ᣄᙄ)
                            {
                                // A record is appended only when ExportFormat received a value and
                                // outputBuffer does not already contain linkOne, so the same link
                                // is written once. An empty linkOne counts as contained, because
                                // every string contains the empty string.
                                if (ExportFormat != "" && !outputBuffer.Contains(linkOne))
                                {
                                    outputBuffer += UiText.ᣆᙄ + ExportFormat + linkOne + FooterText2 + FooterText + ParsedFieldSix + UiText.ᣈᙄ;
                                }
                            }
                        }

                        break;
                    // Arrays always go to ProcessArrayValues. One name passes true as the flag,
                    // one name is replaced by another UiText constant, and every other array
                    // passes its own name with false.
                    case EnumJsonValueKind.Array:
                        if (member.Name == UiText.ᣊᙄ)
                            ProcessArrayValues(member.Value as JsonArray, member.Name, true);
                        else if (member.Name == UiText.ᣘᙄ)
                            ProcessArrayValues(member.Value as JsonArray, UiText.ᣎᙄ, false);
                        else
                            ProcessArrayValues(member.Value as JsonArray, member.Name, false);
                        break;
                    case EnumJsonValueKind.String:
                        // Strings are routed by the enclosing key. One key goes to
                        // ApplyPrefixedValue2, and another key, or a keyName1 match from the top
                        // call, goes to StorePrimaryIndexedValue. Everything else is stored under
                        // the member's own name.
                        if (keyName == UiText.ws)
                        {
                            ApplyPrefixedValue2(member.Name, member.Value.ToString());
                        }
                        else if (keyName == UiText.ᣒᙄ || keyName1 == UiText.ᣔᙄ)
                        {
                            StorePrimaryIndexedValue(member.Name, member.Value.ToString());
                        }
                        else
                        {
                            StoreFieldValue(member.Name, member.Value.ToString(), false);
                        }
                        break;
                    case EnumJsonValueKind.Number:
                        // Numbers follow the same three-way routing as strings, but against
                        // different constants and without the keyName1 check. The value travels as
                        // its ToString text.
                        if (keyName == UiText.ᣖᙄ)
                        {
                            ApplyPrefixedValue2(member.Name, member.Value.ToString());
                        }
                        else if (keyName == UiText.ᣀᙄ)
                        {
                            StorePrimaryIndexedValue(member.Name, member.Value.ToString());
                        }
                        else
                        {
                            StoreFieldValue(member.Name, member.Value.ToString(), false);
                        }
                        break;
                    case EnumJsonValueKind.Boolean:
                        // Booleans are stored as text under their own name, whatever the enclosing
                        // key.
                        StoreFieldValue(member.Name, member.Value.ToString(), false);
                        break;
                    case EnumJsonValueKind.Null:
                        // Null members are skipped, so the matching field keeps whatever it held
                        // before.
                        break;
                }
            }
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Walk used for an outer object. It descends into xtractor only for four named children, and
    /// into itself only for one child name under one parent key. Every other nested object is
    /// ignored, unlike xtractor, which descends into nearly all of them. Booleans are dropped here.
    /// </summary>
    private void _LIXtractor(JsonObject json, string keyName)
    {
        try
        {
            foreach (JsonObjectMember member in json)
            {
                switch (member.ValueKind)
                {
                    case EnumJsonValueKind.Object:
                        // In the self-recursive branch, HasTrueFlag checks the child itself and
                        // picks one of two constants as the child's keyName. The same shape of
                        // object is therefore routed in two ways, depending on a flag inside it.
                        if (member.Name == UiText.ᣚᙄ || member.Name == UiText.ᣙᙄ || member.Name == UiText.ᣞᙄ || member.Name == UiText.ᣠᙄ)
                            xtractor(member.Value as JsonObject, member.Name);
                        else if (keyName == UiText.ᣢᙄ && member.Name == UiText.ᣤᙄ)
                            _LIXtractor(member.Value as JsonObject,
                                HasTrueFlag(member.Value as JsonObject, keyName)
                                    ? UiText.ᣨᙄ
                                    : UiText.ᣦᙄ);
                        break;
                    case EnumJsonValueKind.Array:
                        // Every array is passed on with its own name and a false flag, with no
                        // renaming.
                        ProcessArrayValues(member.Value as JsonArray, member.Name, false);
                        break;
                    case EnumJsonValueKind.String:
                        // Three member names are stored directly under any enclosing key. Other
                        // strings are kept only when keyName matches one of four constants; under
                        // any other key they are dropped.
                        if (member.Name == UiText.ᣪᙄ || member.Name == UiText.ᣬᙄ || member.Name == UiText.ᣮᙄ)
                        {
                            StoreFieldValue(member.Name, member.Value.ToString(), false);
                        }
                        else if (keyName == UiText.ᣰᙄ)
                        {
                            StoreSecondaryIndexedValue(member.Name, member.Value.ToString());
                        }
                        else if (keyName == UiText.ᣲᙄ)
                        {
                            StorePrimaryIndexedValue(member.Name, member.Value.ToString());
                        }
                        else if (keyName == UiText.ᤂᙄ)
                        {
                            ApplyPrefixedValue2(member.Name, member.Value.ToString());
                        }
                        else if (keyName == UiText.ᤄᙄ)
                        {
                            // Here the enclosing keyName, not the member name, is passed as the
                            // field name together with the true flag. Every string inside such an
                            // object is therefore stored under that single name.
                            StoreFieldValue(keyName, member.Value.ToString(), true);
                        }
                        break;
                    case EnumJsonValueKind.Number:
                        // Numbers are kept only under two enclosing keys, which send them to the
                        // secondary or the primary indexed store. Any other number is discarded.
                        if (keyName == UiText.ᤆᙄ)
                        {
                            StoreSecondaryIndexedValue(member.Name, member.Value.ToString());
                        }
                        else if (keyName == UiText.ᤈᙄ)
                        {
                            StorePrimaryIndexedValue(member.Name, member.Value.ToString());
                        }
                        break;
                    case EnumJsonValueKind.Boolean:
                        break;
                    case EnumJsonValueKind.Null:
                        break;
                }
            }
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Converts startMonth, startYear, endMonth and endYear, where -1 means not set, into date text
    /// and a duration. When IsFlaggedRecord is false, it sends start, end and duration through
    /// StoreSecondaryIndexedValue. When it is true, it sends only the start date, plus a duration up to
    /// the current UTC month, through Set_ConvertParamX, and the end fields are never read.
    /// </summary>
    void Get_Convert_RangeParam()
    {
        try
        {
            if (!IsFlaggedRecord)
            {
                if (!IsFlaggedRecord && startMonth > -1 && startYear > -1)
                {
                    // Months are one-based, so startMonth 3 picks monthNames[2], and a month of 0
                    // is clamped to index 0 instead of -1. For example, startMonth 3 and startYear
                    // Y give monthNames[2] + " " + Y.
                    StoreSecondaryIndexedValue(UiText.ᤊᙄ, monthNames[startMonth > 0 ? startMonth - 1 : 0] + " " + startYear.ToString());
                }
                else if (!IsFlaggedRecord && startMonth == -1 && startYear > -1)
                {
                    // When a year is known but the month is not, only the year text is sent, under
                    // a different key.
                    StoreSecondaryIndexedValue(UiText.ᤘᙄ, startYear.ToString());
                }
                if (!IsFlaggedRecord && endMonth > -1 && endYear > -1)
                {
                    StoreSecondaryIndexedValue(UiText.ᤎᙄ, monthNames[endMonth > 0 ? endMonth - 1 : 0] + " " + endYear.ToString());
                }
                else if (!IsFlaggedRecord && endMonth == -1 && endYear > -1)
                {
                    StoreSecondaryIndexedValue(UiText.wu, endYear.ToString() ?? "");
                }

                if (!IsFlaggedRecord && startMonth > -1 && startYear > -1 && endMonth > -1 && endYear > -1)
                {
                    // The full duration goes out under this key only when all four parts are set.
                    // Otherwise each missing part becomes 0 and the result goes under another key.
                    // For example, start year Y with no month and no end gives Duraçao(Y, 0, 0,
                    // 0). Years is then negative and months are 0, so it returns an empty string.
                    StoreSecondaryIndexedValue(UiText.ᤒᙄ, Duraçao(startYear, startMonth, endYear, endMonth));
                }
                else
                {
                    StoreSecondaryIndexedValue(UiText.ᤔᙄ, Duraçao(startYear > -1 ? startYear : 0, startMonth > -1 ? startMonth : 0, endYear > -1 ? endYear : 0, endMonth > -1 ? endMonth : 0));
                }
            }
            else if (startMonth > -1 && startYear > -1)
            {
                // For a flagged record, the start text gets a UiText suffix and the duration runs to
                // today's UTC year and month, so the position is treated as ongoing.
                Set_ConvertParamX(UiText.ᤖᙄ, monthNames[startMonth > 0 ? startMonth - 1 : 0] + " " + startYear.ToString() + UiText.ᤀᙄ);
                DateTime now = DateTime.UtcNow.Date;
                Set_ConvertParamX(UiText.ᤚᙄ, Duraçao(startYear, startMonth, now.Year, now.Month));

            }
            else if (startMonth == -1 && startYear > -1)
            {
                // For a start known only by year, the start month is passed as 0, so Duraçao
                // counts just the current month number for the month part.
                Set_ConvertParamX(UiText.ᤙᙄ, startYear.ToString() + UiText.ᤞᙄ);
                DateTime now = DateTime.UtcNow.Date;
                Set_ConvertParamX(UiText.wy, Duraçao(startYear, 0, now.Year, now.Month));
            }
        }
        catch
        {
            startMonth = -1;
            startYear = -1;
            endMonth = -1;
            endYear = -1;
        }

        // These resets run after every call, including after the catch has already reset them.
        // Dates from one position therefore never carry into the next.
        startMonth = -1;
        startYear = -1;
        endMonth = -1;
        endYear = -1;
    }
    /// <summary>
    /// Builds years-and-months text for an inclusive span between two one-based year and month
    /// pairs, where month 0 means unknown. Each part is emitted only when it is positive. The text
    /// for each part uses one of two UiText constants, chosen by whether the count exceeds 1.
    /// </summary>
    private string Duraçao(int startyear, int startmonth, int endyear, int endmonth)
    {
        int years = endyear - startyear;
        // Borrows a year when the end month is earlier than the start month. For example, month 11
        // of Y to month 2 of Y+1 sets endmonth to 14 and years to 0.
        if (endmonth < startmonth)
        {
            endmonth += 12;
            years--;
        }

        int date;
        // Counting is inclusive, so the same start and end month gives 1, and 11 to 14 gives 4.
        // With a known end month and an unknown start month, the count is just the end month.
        if (endmonth > 0 && startmonth > 0)
        {
            date = endmonth - startmonth + 1;
        }
        else if (endmonth > 0 && startmonth == 0)
        {
            date = endmonth;
        }
        else if (endmonth == 0 && startmonth == 0)
        {
            date = 0;
        }
        else
        {
            date = 0;
        }

        // An inclusive span can reach 12. For example, 1 to 12 in one year gives 12, which becomes
        // one more year and 0 months. For months 1 to 12 the span never exceeds 12, so a single
        // fold is enough.
        if (date >= 12)
        {
            years++;
            date -= 12;
        }

        string result = "";
        // Two-part example: month 2 of Y to month 5 of Y+1 gives years 1 and months 4, joined by a
        // UiText separator.
        if (years > 0 && date > 0)
        {
            result = years + (years > 1 ? UiText.xc : UiText.xa) + UiText.xe + date + (date > 1 ? UiText.xi : UiText.xg);
        }
        else if (years > 0)
        {
            result = years + (years > 1 ? UiText.xm : UiText.xk);
        }
        else if (date > 0)
        {
            result = date + (date > 1 ? UiText.xq : UiText.xo);
        }
        return result;
    }

    /// <summary>
    /// Returns true, meaning skip, unless a member with one object name appears while keyname is
    /// not one excluded constant. Each such member raises PrimaryLevel. A true result under any
    /// keyname other than one constant raises PrimaryIndex, which moves Set_ConvertParamX to its
    /// next slot. One string member is also copied into FilterText, which Set_ConvertParamX later
    /// places into the name and region slots.
    /// </summary>
    private bool SkipJsonObject(JsonObject json, string keyname)
    {
        bool SKIP_SKIP = true;
        try
        {
            foreach (JsonObjectMember member in json)
            {
                switch (member.ValueKind)
                {
                    case EnumJsonValueKind.Object:
                        if (keyname != UiText.xs && member.Name == UiText.xu)
                        {
                            SKIP_SKIP = false;
                            // The loop keeps going after a match, so two matching members add 2 to
                            // PrimaryLevel while the result is still just false.
                            PrimaryLevel++;
                        }
                        else if (keyname == UiText.xw && member.Name == UiText.xy)
                        {
                            // The recursive result is discarded. The call runs only for its
                            // effects on FilterText, PrimaryLevel and, by the rule below,
                            // PrimaryIndex.
                            SkipJsonObject(member.Value as JsonObject, UiText.ya);
                        }

                        break;
                    case EnumJsonValueKind.String:
                        if (member.Name == UiText.ᥘᙄ && keyname == UiText.yd)
                        {
                            FilterText = member.Value.ToString();
                        }
                        break;
                }
            }
        }
        catch (Exception ex)
        {
            // After an exception the method returns early, so PrimaryIndex is not advanced for
            // this object.
            return SKIP_SKIP;
        }

        // PrimaryIndex rises once per skipped object. Slot 1 is used after the first, slot 2 after
        // the second, and once it reaches 4, Set_ConvertParamX writes nothing more.
        if (keyname != UiText.ye & SKIP_SKIP)
        {
            PrimaryIndex++;
        }

        return SKIP_SKIP;
    }

    /// <summary>
    /// Sends one name and value to a profile field. It dispatches first on the name's length, then
    /// on one character, then on a full string compare, so a name with any other length or
    /// character is ignored. Some fields keep their first value, some take the latest, and list
    /// fields are appended with separators. When wholeValue is true, a value containing a dot goes
    /// to Authors and skips the name dispatch.
    /// </summary>
    private void Set_ConvertParam(string v, string value, bool wholeValue = false)
    {
        // Appends text to Keywords with a separator unless it is already a substring, and stores
        // the first value bare. Empty text on a non-empty list is skipped, because every string
        // contains the empty string.
        void AddKeyword(string text)
        {
            if (Keywords != "" && !Keywords.Contains(text))
            {
                Keywords = Keywords + UiText.ᙰᙅ + text;
            }
            else if (Keywords == "")
            {
                Keywords = text;
            }
        }

        // Removes spaces and hyphens before the duplicate check, so "ab-c d" and "abcd" count as
        // one entry. Text that contains the whole current Categories2 is also skipped. For
        // example, with Categories2 "abc", the text "abcd" is not added.
        void AddCategory(string text)
        {
            if (text == "")
            {
                return;
            }
            text = text.Replace(" ", "").Replace("-", "");
            if (Categories2 != "" && !Categories2.Contains(text) && !text.Contains(Categories2))
            {
                Categories2 += UiText.ᝂᙅ + text;
            }
            else if (Categories2 == "")
            {
                Categories2 = text;
            }
        }

        try
        {
            if (wholeValue && value.Contains("."))
            {
                Authors += Authors == "" ? value : UiText.ᥒᙄ + value;
            }
            else if (v != null)
            {
                // The character position depends on the length: index 1 for lengths 11 and 10,
                // index 2 for length 8, and index 0 otherwise. The full compare still guards every
                // case.
                switch (v.Length)
                {
                    case 11:
                        switch (v[1])
                        {
                            case 'h':
                                if (v == UiText.yf)
                                {
                                    AddCategory(value);
                                }
                                break;
                            case 'r':
                                if (v == UiText.ᥖᙄ)
                                {
                                    ProfileLink = value;
                                }
                                break;
                        }
                        break;
                    case 9:
                        switch (v[0])
                        {
                            case 'e':
                                if (v == UiText.ᥙᙄ)
                                {
                                    // ProjectText takes only its first value. If the value
                                    // contains one marker, that marker is removed. Otherwise, if
                                    // it contains another marker, the text between the first '('
                                    // and the first ',' is taken. CleanedCode is set to the same
                                    // text and overrides any earlier value.
                                    if (ProjectText == "" && value.Contains(UiText.ᙠᙅ))
                                    {
                                        CleanedCode = ProjectText = value.Replace(UiText.ᙢᙅ, "");
                                    }
                                    else if (ProjectText == "" && value.Contains(UiText.ᙤᙅ))
                                    {
                                        // Example: "x(abc,def)" has '(' at 1 and ',' at 5, so
                                        // Substring(2, 3) gives "abc". If no comma follows the
                                        // parenthesis, Substring throws, and the catch leaves both
                                        // fields unchanged.
                                        CleanedCode = ProjectText = value.Substring(value.IndexOf('(') + 1, value.IndexOf(',') - value.IndexOf('(') - 1);
                                    }
                                }
                                break;
                            case 'f':
                                if (v == UiText.ᥚᙄ)
                                {
                                    // CompletionMarker, like AuthorEmail, ErrorMarker,
                                    // ProfileKind, Aliases and CompanyName, is overwritten on each
                                    // call, so the last value seen wins.
                                    CompletionMarker = value;
                                }
                                break;
                            case 's':
                                if (v == UiText.ᥞᙄ)
                                {
                                    // AuthorText gathers values from this name and a length-6
                                    // name, each joined with its own separator constant.
                                    AuthorText += AuthorText == "" ? value : UiText.ᙪᙅ + value;
                                }
                                break;
                        }
                        break;
                    case 8:
                        switch (v[2])
                        {
                            case 'a':
                                if (v == UiText.ᥦᙄ)
                                {
                                    AuthorEmail = value;
                                }
                                break;
                            case 'c':
                                if (v == UiText.ᥢᙄ)
                                {
                                    // CanonicalUrl keeps its first value, as do CleanedCode,
                                    // Edition, DateText, Genre and ProfileLink in the length-16
                                    // case. Later values for those names are dropped.
                                    if (CanonicalUrl == "")
                                    {
                                        CanonicalUrl = value;
                                    }
                                }
                                break;
                            case 'd':
                                if (v == UiText.ᥤᙄ)
                                {
                                    // Banner is checked for duplicates by substring here, but the
                                    // length-12 case appends to it without a check.
                                    if (!Banner.Contains(value))
                                    {
                                        Banner += Banner == "" ? value : UiText.ᙨᙅ + value;
                                    }
                                }
                                break;
                            case 'm':
                                if (v == UiText.ᥪᙄ)
                                {
                                    if (CleanedCode == "")
                                    {
                                        CleanedCode = value;
                                    }
                                }
                                break;
                            case 's':
                                if (v == UiText.ᥠᙄ)
                                {
                                    ErrorMarker = value;
                                }
                                break;
                            case 't':
                                if (v == UiText.ᥨᙄ)
                                {
                                    ProfileKind = value;
                                }
                                break;
                        }

                        break;
                    case 6:
                        switch (v[0])
                        {
                            case 'd':
                                if (v == UiText.ᥲᙄ)
                                {
                                    if (Edition == "")
                                    {
                                        Edition = value;
                                    }
                                }
                                break;
                            case 'e':
                                if (v == UiText.ᥬᙄ)
                                {
                                    // Uses the same append-unless-present rule as AddKeyword, but
                                    // with its own separator constant.
                                    if (!Keywords.Contains(value))
                                    {
                                        Keywords += Keywords == "" ? value : UiText.ᙦᙅ + value;
                                    }
                                }
                                break;
                            case 'p':
                                if (v == UiText.yh)
                                {
                                    AddCategory(value);
                                }
                                break;
                            case 's':
                                if (v == UiText.ᥰᙄ)
                                {
                                    AuthorText += AuthorText == "" ? value : UiText.ᝄᙅ + value;
                                }
                                break;
                        }

                        break;
                    case 15:
                        switch (v[0])
                        {
                            case 'n':
                                if (v == UiText.ᙆᙅ)
                                {
                                    if (Edition == "")
                                    {
                                        Edition = value;
                                    }
                                }
                                break;
                            case 't':
                                if (v == UiText.ᙈᙅ)
                                {
                                    Aliases = value;
                                }
                                break;
                        }
                        break;
                    case 10:
                        switch (v[1])
                        {
                            case 'u':
                                if (v == UiText.ᙘᙅ)
                                {
                                    // ProfileLink is overwritten here. If the lower-cased value
                                    // lacks a marker substring, a UiText prefix is placed in front
                                    // of it.
                                    ProfileLink = value.ToLower().Contains(UiText.ᙬᙅ) ? value : UiText.yj + value;
                                }
                                break;
                            case 'r':
                                if (v == UiText.ᙾᙅ)
                                {
                                    if (CleanedCode == "")
                                    {
                                        CleanedCode = value;
                                    }
                                }
                                break;
                        }
                        break;
                    case 12:
                        switch (v[0])
                        {
                            case 'i':
                                if (v == UiText.ᙖᙅ)
                                {
                                    Banner += Banner == "" ? value : UiText.ᝆᙅ + value;
                                }
                                break;
                            case 'p':
                                if (v == UiText.ᙒᙅ)
                                {
                                    AddKeyword(value);
                                }
                                break;
                            case 'u':
                                if (v == UiText.ᙔᙅ)
                                {
                                    AddKeyword(value);
                                }
                                break;
                        }
                        break;
                    case 5:
                        switch (v[0])
                        {
                            case 'S':
                                if (v == UiText.ᙚᙅ)
                                {
                                    // Categories is written once, with a UiText prefix before the
                                    // value, and never appended to.
                                    if (Categories == "")
                                    {
                                        Categories = UiText.ᙲᙅ + value;
                                    }
                                }
                                break;
                            case 'e':
                                if (v == UiText.ᙀᙅ)
                                {
                                    AddKeyword(value);
                                }
                                break;
                            case 'p':
                                if (v == UiText.ᙙᙅ)
                                {
                                    AddCategory(value);
                                }
                                break;
                        }
                        break;
                    case 16:
                        if (v == UiText.ᥔᙄ)
                        {
                            if (ProfileLink == "")
                            {
                                ProfileLink = value;
                            }
                        }
                        break;
                    case 14:
                        if (v == UiText.ᙂᙅ)
                        {
                            if (DateText == "")
                            {
                                DateText = value;
                            }
                        }
                        break;
                    case 20:
                        if (v == UiText.ᙄᙅ)
                        {
                            if (Genre == "")
                            {
                                Genre = value;
                            }
                        }
                        break;
                    case 7:
                        if (v == UiText.ᙊᙅ)
                        {
                            CompanyName = value;
                        }
                        break;
                    case 17:
                        if (v == UiText.ᙞᙅ)
                        {
                            AddCategory(value);
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Writes one name and value into one of three position slots chosen by PrimaryIndex, using the
    /// same length-then-character dispatch as Set_ConvertParam. The year and month names fill the
    /// shared date fields that Get_Convert_RangeParam reads. A non-numeric value there makes
    /// Convert.ToInt32 throw, and the catch leaves that field as it was.
    /// </summary>
    private void Set_ConvertParamX(string v, string value)
    {
        try
        {
            // PrimaryIndex below 4 is the only gate here. An index of 0 or less passes it but
            // matches no case label in the per-slot switches, so nothing is written.
            if (PrimaryIndex < 4 && v != null)
            {
                switch (v.Length)
                {
                    case 11:
                        switch (v[1])
                        {
                            case 'e':
                                if (v == UiText.ᝎᙅ)
                                {
                                    switch (PrimaryIndex)
                                    {
                                        case 1:
                                            Slot1Location = value;
                                            break;
                                        case 2:
                                            Slot2Location = value;
                                            break;
                                        case 3:
                                            Slot3Location = value;
                                            break;
                                    }
                                }
                                break;
                            case 'i':
                                // This name and a length-18 name below write the same three
                                // fields, so whichever arrives last for a position is kept.
                                if (v == UiText.yl)
                                {
                                    switch (PrimaryIndex)
                                    {
                                        case 1:
                                            Slot1Company = value;
                                            break;
                                        case 2:
                                            Slot2Company = value;
                                            break;
                                        case 3:
                                            Slot3Company = value;
                                            break;
                                    }
                                }
                                break;
                            case 'o':
                                if (v == UiText.ᝊᙅ)
                                {
                                    switch (PrimaryIndex)
                                    {
                                        case 1:
                                            Slot1Summary = value;
                                            // The name-like slot of each position is copied from
                                            // FilterText. For that text to belong to this object,
                                            // SkipJsonObject has to have read it first.
                                            Slot1Industry = FilterText;
                                            break;
                                        case 2:
                                            Slot2Summary = value;
                                            Slot2Industry = FilterText;
                                            break;
                                        case 3:
                                            Slot3Summary = value;
                                            Slot3Industry = FilterText;
                                            break;
                                    }
                                }
                                break;
                        }
                        break;
                    case 5:
                        if (v == UiText.ᝈᙅ)
                        {
                            // This name ignores PrimaryIndex. Successive values fill Slot1Headline,
                            // then Slot2Headline, then Slot3Headline, each only while it is
                            // empty. A fourth value sets PrimaryIndex to 4 and stops all later
                            // writes here. For example, values a, b, c, d leave the fields a, b, c
                            // and PrimaryIndex 4.
                            if (Slot1Headline == "")
                            {
                                Slot1Headline = value;
                                break;
                            }
                            if (Slot2Headline == "")
                            {
                                Slot2Headline = value;
                                break;
                            }
                            if (Slot3Headline == "")
                            {
                                Slot3Headline = value;
                                break;
                            }
                            PrimaryIndex = 4;
                        }
                        break;
                    case 3:
                        if (v == UiText.ym)
                        {
                            // These slots can also be filled from FilterText in the length-11
                            // case, and whichever write comes last is kept.
                            switch (PrimaryIndex)
                            {
                                case 1:
                                    Slot1Industry = value;
                                    break;
                                case 2:
                                    Slot2Industry = value;
                                    break;
                                case 3:
                                    Slot3Industry = value;
                                    break;
                            }
                        }
                        break;
                    case 18:
                        if (v == UiText.yo)
                        {
                            switch (PrimaryIndex)
                            {
                                case 1:
                                    Slot1Company = value;
                                    break;
                                case 2:
                                    Slot2Company = value;
                                    break;
                                case 3:
                                    Slot3Company = value;
                                    break;
                            }
                        }
                        break;
                    case 9:
                        if (v == UiText.yq)
                        {
                            // All three positions share one set of date fields, so each position's
                            // dates must be consumed by Get_Convert_RangeParam before the next
                            // position overwrites them.
                            if (PrimaryIndex >= 1 && PrimaryIndex <= 3)
                            {
                                startYear = Convert.ToInt32(value);
                            }
                        }
                        break;
                    case 7:
                        if (v == UiText.ys)
                        {
                            if (PrimaryIndex >= 1 && PrimaryIndex <= 3)
                            {
                                endYear = Convert.ToInt32(value);
                            }
                        }
                        break;
                    case 10:
                        if (v == UiText.ᝀᙅ)
                        {
                            if (PrimaryIndex >= 1 && PrimaryIndex <= 3)
                            {
                                startMonth = Convert.ToInt32(value);
                            }
                        }
                        break;
                    case 8:
                        if (v == UiText.yv)
                        {
                            if (PrimaryIndex >= 1 && PrimaryIndex <= 3)
                            {
                                endMonth = Convert.ToInt32(value);
                            }
                        }
                        break;
                    case 15:
                        if (v == UiText.yx)
                        {
                            // Shares Slot1Location, Slot2Location and Slot3Location with a length-11 name
                            // above, and the last value wins.
                            switch (PrimaryIndex)
                            {
                                case 1:
                                    Slot1Location = value;
                                    break;
                                case 2:
                                    Slot2Location = value;
                                    break;
                                case 3:
                                    Slot3Location = value;
                                    break;
                            }
                        }
                        break;
                    case 23:
                        if (v == UiText.yz)
                        {
                            switch (PrimaryIndex)
                            {
                                // The when guards make these three slots keep their first value,
                                // so later values for the same position are ignored.
                                case 1 when string.IsNullOrEmpty(Slot1Dates):
                                    Slot1Dates = value;
                                    break;
                                case 2 when string.IsNullOrEmpty(Slot2Dates):
                                    Slot2Dates = value;
                                    break;
                                case 3 when string.IsNullOrEmpty(Slot3Dates):
                                    Slot3Dates = value;
                                    break;
                            }
                        }
                        break;
                    case 17:
                        if (v == UiText.ᝠᙅ)
                        {
                            switch (PrimaryIndex)
                            {
                                // The same keep-the-first rule applies to a second set of three
                                // slots.
                                case 1 when string.IsNullOrEmpty(Slot1Duration):
                                    Slot1Duration = value;
                                    break;
                                case 2 when string.IsNullOrEmpty(Slot2Duration):
                                    Slot2Duration = value;
                                    break;
                                case 3 when string.IsNullOrEmpty(Slot3Duration):
                                    Slot3Duration = value;
                                    break;
                            }
                        }
                        break;
                }
            }
        }
        catch (Exception ex)
        {
        }
    }
}
