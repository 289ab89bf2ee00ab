/*
 * Walks JsonTool arrays and objects recursively and routes their leaf values into this control's
 * string fields, chosen by the name of the member or array that holds each value.
 * ProcessArrayItems and ProcessObjectMembers call each other: they descend only into members whose
 * names are in fixed UiText sets, open numbered entries, and hand strings to ApplySummaryField and
 * ApplyTagField. ProcessArrayValues is a second walker that passes scalar elements to
 * StoreFieldValue and assembles output lines from fields set while each element is processed.
 * StorePrimaryIndexedValue and StoreSecondaryIndexedValue fill up to three slot groups in order,
 * steered by a counter that a start key advances. Most fields either keep their first value or
 * append with a separator, so results depend on arrival order and on fields starting as empty
 * strings; every method catches and discards exceptions, which silently ends the current walk.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using CefSharp;
using CefSharp.WinForms;
using JsonTool;

public partial class BrowserPanel : UserControl
{
    #region "FUNCTIONS"

    /// <summary>
    /// Visits each element of the array. Only object elements are used; strings, numbers and nested
    /// arrays are skipped. For two specific array names it first opens a new numbered entry. It
    /// then walks the object's members, passing the entry number as prettykey. The pretty and
    /// prettykey parameters are not read here.
    /// </summary>
    private void ProcessArrayItems(JsonArray array, string key, bool pretty = false, string prettykey = "")
    {
        try
        {
            for (int i = 0; i < array.Count; i++)
            {
                object o = array[i];
                if (JsonHelper.GetValueKind(o) == EnumJsonValueKind.Object)
                {
                    // MatchKind is post-incremented, so the entry gets the value before the
                    // increment. For example, if MatchKind is 0, CurrentIndexText becomes "0", the
                    // summary entry "0" is ensured, and MatchKind becomes 1. The next object
                    // element then uses "1".
                    if (key == UiText.ᝄᙄ)
                        EnsureSummaryEntry(CurrentIndexText = (MatchKind++).ToString());
                    else if (key == UiText.ᝆᙄ)
                        EnsureTagEntry(CurrentIndexText = (MatchKind++).ToString());
                    // CurrentIndexText is passed even when neither key matched, so objects in
                    // other arrays carry whatever index was set last.
                    ProcessObjectMembers(o as JsonObject, key, CurrentIndexText);
                }
            }
        }
        catch (Exception exc)
        {
        }
    }

    /// <summary>
    /// Walks one object's members by value kind. Nested objects and arrays are followed only when
    /// the member name is in a fixed set, and the member's name becomes the key for that deeper
    /// call. Strings are applied or accumulated depending on the key of the object being walked.
    /// </summary>
    private void ProcessObjectMembers(JsonObject obj, string key, string prettykey = "")
    {
        try
        {
            foreach (JsonObjectMember o in obj)
            {
                switch (o.ValueKind)
                {
                    case EnumJsonValueKind.Object:
                        // The UiText.st test is a substring match on the member name, unlike the
                        // exact matches before it. The recursive call passes the current key as
                        // prettykey, so a nested object receives its parent's name rather than the
                        // entry number.
                        if (o.Name == UiText.ᝈᙄ || o.Name == UiText.ᝊᙄ || o.Name == UiText.sq || o.Name == UiText.ᝎᙄ || o.Name == UiText.sr || o.Name.Contains(UiText.st))
                            ProcessObjectMembers(o.Value as JsonObject, o.Name, key);
                        break;
                    case EnumJsonValueKind.Array:
                        // Matching arrays go back through ProcessArrayItems, which may open a new
                        // numbered entry for each object element inside them.
                        if (o.Name == UiText.sv || o.Name == UiText.sx || o.Name == UiText.ᝀᙄ || o.Name == UiText.ta || o.Name == UiText.tc)
                            ProcessArrayItems(o.Value as JsonArray, o.Name, false, key);
                        break;
                    case EnumJsonValueKind.String:
                        // The te and ᝠᙄ keys send every string member, with its name and the
                        // current prettykey, to the summary or tag handlers. The other three keys
                        // only pick one named member each.
                        if (key == UiText.te)
                            ApplySummaryField(o.Name, o.Value.ToString(), prettykey, 0);
                        else if (key == UiText.ᝠᙄ)
                            ApplyTagField(o.Name, o.Value.ToString(), prettykey, 0);
                        else if (key == UiText.ᝢᙄ && o.Name == UiText.ᝤᙄ) { ParsedFieldThree = ParsedFieldThree + (ParsedFieldThree != "" ? UiText.ᝦᙄ + o.Value.ToString() : o.Value.ToString()); }
                        else if (key == UiText.ᝨᙄ && o.Name == UiText.ᝪᙄ) { CategoryName = CategoryName + (CategoryName != "" ? UiText.ᝬᙄ + o.Value.ToString() : o.Value.ToString()); }
                        else if (key == UiText.ᝮᙄ && o.Name == UiText.ᝰᙄ) { AuthorText = AuthorText +(AuthorText !=  ""? UiText.ti + o.Value.ToString(): o.Value.ToString()); }

                        break;
                    // Number and boolean members are ignored in this walk, and null members match
                    // no case.
                    case EnumJsonValueKind.Number: break;
                    case EnumJsonValueKind.True: break;
                    case EnumJsonValueKind.False: break;
                }
            }
        }
        catch (Exception exc)
        {
        }
    }
    /// <summary>
    /// Returns true if any member of the object is a JSON true whose name equals UiText.គᙄ and
    /// whose lowercased text equals UiText.ងᙄ. Otherwise it returns false, including for an empty
    /// object. The key parameter is not consulted.
    /// </summary>
    private bool HasTrueFlag(JsonObject obj, string key)
    {
        bool isEducationListPresent = false;
        try
        {
            foreach (JsonObjectMember o in obj)
            {
                // The loop does not stop at the first match, but once the result is true it stays
                // true.
                if (o.ValueKind == EnumJsonValueKind.True && o.Name == UiText.គᙄ && o.Value.ToString().ToLower() == UiText.ងᙄ)
                {
                    isEducationListPresent = true;
                }
            }
        }
        catch (Exception exc)
        {
            // If enumeration throws, the result found so far is returned, so a failure part-way
            // can still report true.
            return isEducationListPresent;
        }

        return isEducationListPresent;
    }
    /// <summary>
    /// Stores one scalar value into the field selected by key. When pretty is true, the key is
    /// ignored and only the Authors list is considered. Fields guarded by an == "" test keep their
    /// first non-empty value. Unguarded fields are overwritten by the last value. Keywords and
    /// Categories2 are built as separated lists with substring-based duplicate checks.
    /// </summary>
    private void StoreFieldValue(string key, string val, bool pretty = false)
    {
        try
        {
            if (pretty)
            {
                // Only values containing a dot are added. Duplicates are detected by substring:
                // with Authors "a.b", a new value "a.b" is skipped, and so is "b" because it has
                // no dot. Empty values are skipped too, since they contain no dot.
                if (val.Contains(".") && !Authors.Contains(val))
                {
                    Authors += Authors == "" ? val : UiText.ឆᙄ + val;
                }

            }
            else
            {
                // Null or empty values are dropped before any field is touched, so guarded fields
                // cannot be filled with "".
                if (string.IsNullOrEmpty(val))
                    return;
                switch (key)
                {
                    case UiText.ណᙄ:
                        // First-write-wins: later values for this key are ignored until
                        // CompletionMarker is cleared elsewhere.
                        if (CompletionMarker == "")
                            CompletionMarker = val;
                        break;
                    // ProjectText, Banner, DateText and ProfileKind are plain overwrites, so the
                    // last value seen wins.
                    case UiText.tj:
                        ProjectText = val;
                        break;
                    case UiText.ធᙄ:
                        if (ErrorMarker == "")
                            ErrorMarker = val;
                        break;
                    case UiText.ឞᙄ:
                        // The four keyword keys share one list and differ only in the separator
                        // they insert. Duplicates are detected by substring: with Keywords "Java",
                        // the value "Java" is skipped, and so is "av". "JavaScript" is still
                        // appended.
                        if (Keywords != "" && !Keywords.Contains(val))
                            Keywords = Keywords + UiText.ty + val;
                        else if (Keywords == "")
                            Keywords = val;
                        break;
                    case UiText.ឤᙄ:
                        if (Keywords != "" && !Keywords.Contains(val))
                            Keywords = Keywords + UiText.ua + val;
                        else if (Keywords == "")
                            Keywords = val;
                        break;
                    case UiText.ឨᙄ:
                        if (Keywords != "" && !Keywords.Contains(val))
                            Keywords = Keywords + UiText.uc + val;
                        else if (Keywords == "")
                            Keywords = val;
                        break;
                    case UiText.ហᙄ:
                        if (Keywords != "" && !Keywords.Contains(val))
                            Keywords = Keywords + UiText.ue + val;
                        else if (Keywords == "")
                            Keywords = val;
                        break;
                    case UiText.បᙄ:
                        if (CanonicalUrl == "")
                            CanonicalUrl = val;
                        break;
                    case UiText.ពᙄ:
                        Banner = val;
                        break;
                    case UiText.កᙄ:
                        if (AuthorEmail == "")
                            AuthorEmail = val;
                        break;
                    case UiText.ឰᙄ:
                        DateText = val;
                        break;
                    case UiText.ឲᙄ:
                        if (Aliases == "")
                            Aliases = val;
                        break;
                    case UiText.tm:
                        // Spaces and hyphens are removed before storing. For example, "ab-c d"
                        // becomes "abcd", so variants that differ only in those characters compare
                        // equal.
                        val = val.Replace(" ", "").Replace("-", "");
                        // A value is skipped if it already appears inside the list, or if the
                        // whole current list appears inside it. With Categories2 "abc", both "ab"
                        // and "xabcx" are skipped. Inside this branch the list is never empty, so
                        // the separator is always added.
                        if (Categories2 != "" && !Categories2.Contains(val) && !val.Contains(Categories2))
                            Categories2 += Categories2 == "" ? val : UiText.uf + val;
                        else if (Categories2 == "")
                            Categories2 = val;
                        break;
                    case UiText.ឪᙄ:
                        val = val.Replace(" ", "").Replace("-", "");
                        if (Categories2 != "" && !Categories2.Contains(val) && !val.Contains(Categories2))
                            Categories2 += Categories2 == "" ? val : UiText.uh + val;
                        else if (Categories2 == "")
                            Categories2 = val;
                        break;
                    case UiText.ឦᙄ:
                        val = val.Replace(" ", "").Replace("-", "");
                        if (Categories2 != "" && !Categories2.Contains(val) && !val.Contains(Categories2))
                            Categories2 += Categories2 == "" ? val : UiText.uj + val;
                        else if (Categories2 == "")
                            Categories2 = val;
                        break;
                    case UiText.to:
                        val = val.Replace(" ", "").Replace("-", "");
                        if (Categories2 != "" && !Categories2.Contains(val) && !val.Contains(Categories2))
                            Categories2 += Categories2 == "" ? val : UiText.ul + val;
                        else if (Categories2 == "")
                            Categories2 = val;
                        break;
                    case UiText.ឬᙄ:
                        // AuthorText is appended without any duplicate check. ProcessObjectMembers
                        // also appends to this field.
                        AuthorText += AuthorText == "" ? val : UiText.un + val;
                        break;
                    case UiText.មᙄ:
                        if (CleanedCode == "")
                            CleanedCode = val;
                        break;
                    case UiText.រᙄ:
                        ProfileKind = val;
                        break;
                    case UiText.tq:
                        if (Genre == "")
                            Genre = val;
                        break;
                    case UiText.ឮᙄ:
                        if (Edition == "")
                            Edition = val;
                        break;
                    case UiText.ts:
                        if (CompanyName == "")
                            CompanyName = val;
                        break;
                    case UiText.ឈᙄ:
                        // The UiText.tw prefix is added unless the lowercased value already
                        // contains UiText.tu. A value that already carries it is stored unchanged.
                        ProfileLink = val.ToLower().Contains(UiText.tu) ? val : UiText.tw + val;
                        break;
                }

            }
        }
        catch (Exception exc)
        {
        }
    }
    /// <summary>
    /// Turns a month count given as text into a duration string built from UiText unit suffixes.
    /// Null or empty input returns "". Text that Convert.ToInt32 cannot parse, or that overflows an
    /// int, throws inside the try, and the method returns "".
    /// </summary>
    private string FormatMonthsAsYears(string val)
    {
        try
        {
            if (string.IsNullOrEmpty(val))
                return "";
            int total_months = Convert.ToInt32(val);
            // Counts below 12 are shown as months only. 5 gives "5" + UiText.ur. 1, 0 and negative
            // counts use the singular suffix UiText.up, so 0 gives "0" + UiText.up.
            if (total_months < 12)
            {
                return (total_months > 1 ? total_months.ToString() + UiText.ur : total_months.ToString() + UiText.up);
            }
            else
            {
                // Worked example: 30 months gives year 2 and month 6. The result is "2" +
                // UiText.uv + " " + "6" + UiText.uz.
                int year = total_months / 12;
                var month = total_months % 12;
                var result = "";
                if (year > 0)
                {
                    result = (year > 1 ? year.ToString() + UiText.uv : year.ToString() + UiText.ut);
                }
                // Whole years leave month 0, so the month part is omitted: 12 gives "1" +
                // UiText.ut only. 13 gives "1" + UiText.ut + " 1" + UiText.ux.
                if (month > 0 && result != "")
                {
                    result = result + " " + (month > 1 ? month.ToString() + UiText.uz : month.ToString() + UiText.ux);
                }
                return result;
            }
        }
        catch
        {

        }
        return "";
    }

    /// <summary>
    /// Fills up to three slot groups in sequence. PrimaryIndex records which slot is current: 0
    /// means none yet, 1 to 3 is a slot number, and 4 means finished. The vb key opens the next
    /// free slot. Every other key writes into the fields of the slot opened last, so values must
    /// arrive after their group's vb value.
    /// </summary>
    private void StorePrimaryIndexedValue(string key, string val)
    {
        try
        {
            // Once PrimaryIndex reaches 4, every call does nothing until PrimaryIndex is lowered
            // elsewhere.
            if (PrimaryIndex < 4)
            {
                switch (key)
                {
                    // The first slot whose start field is still "" is taken. If a start value is
                    // itself empty, that slot stays empty and the next vb value fills it again.
                    case UiText.vb:
                        if (Slot1Headline == "")
                        {
                            Slot1Headline = val;
                            PrimaryIndex = 1;
                        }
                        else if (Slot2Headline == "")
                        {
                            Slot2Headline = val;
                            PrimaryIndex = 2;
                        }
                        else if (Slot3Headline == "")
                        {
                            Slot3Headline = val;
                            PrimaryIndex = 3;
                        }
                        else
                            PrimaryIndex = 4;

                        break;
                    // With PrimaryIndex 0, before any vb value, none of the inner cases match and
                    // the value is dropped. The same applies to the other routed keys below.
                    case UiText.vd:
                        switch (PrimaryIndex)
                        {
                            case 1:
                                Slot1Summary = val;
                                break;
                            case 2:
                                Slot2Summary = val;
                                break;
                            case 3:
                                Slot3Summary = val;
                                break;
                        }
                        break;
                    case UiText.vg:
                        switch (PrimaryIndex)
                        {
                            case 1:
                                Slot1Industry = val;
                                break;
                            case 2:
                                Slot2Industry = val;
                                break;
                            case 3:
                                Slot3Industry = val;
                                break;
                        }
                        break;
                    case UiText.vi:
                        switch (PrimaryIndex)
                        {
                            case 1:
                                Slot1Company = val;
                                break;
                            case 2:
                                Slot2Company = val;
                                break;
                            case 3:
                                Slot3Company = val;
                                break;
                        }
                        break;
                    // vk values are prepended with a separator. If vk "X" arrives after "Y" in
                    // slot 1, Slot1Dates becomes "X" + UiText.vs + "Y".
                    case UiText.vk:
                        switch (PrimaryIndex)
                        {
                            case 1:
                                if (Slot1Dates != "")
                                    Slot1Dates = val + UiText.vs + Slot1Dates;
                                else
                                    Slot1Dates = val;
                                break;
                            case 2:
                                if (Slot2Dates != "")
                                    Slot2Dates = val + UiText.vu + Slot2Dates;
                                else
                                    Slot2Dates = val;
                                break;
                            case 3:
                                if (Slot3Dates != "")
                                    Slot3Dates = val + UiText.ᠾᙄ + Slot3Dates;
                                else
                                    Slot3Dates = val;
                                break;
                        }
                        break;
                    // vf values are appended, so for the same slot the vk parts come first and the
                    // vf parts follow in arrival order.
                    case UiText.vf:
                        switch (PrimaryIndex)
                        {
                            case 1:
                                if (Slot1Dates != "")
                                    Slot1Dates = Slot1Dates + UiText.vx + val;
                                else
                                    Slot1Dates = val;
                                break;
                            case 2:
                                if (Slot2Dates != "")
                                    Slot2Dates = Slot2Dates + UiText.vz + val;
                                else
                                    Slot2Dates = val;
                                break;
                            case 3:
                                if (Slot3Dates != "")
                                    Slot3Dates = Slot3Dates + UiText.wb + val;
                                else
                                    Slot3Dates = val;
                                break;
                        }
                        break;
                    // The value is treated as a month count and stored formatted. Input
                    // FormatMonthsAsYears cannot parse stores "" and overwrites any earlier value.
                    case UiText.vm:
                        switch (PrimaryIndex)
                        {
                            case 1:
                                Slot1Duration = FormatMonthsAsYears(val);
                                break;
                            case 2:
                                Slot2Duration = FormatMonthsAsYears(val);
                                break;
                            case 3:
                                Slot3Duration = FormatMonthsAsYears(val);
                                break;
                        }
                        break;
                    // vo and vq write the same three fields, so whichever arrives later for a slot
                    // wins.
                    case UiText.vo:
                        switch (PrimaryIndex)
                        {
                            case 1:
                                Slot1Location = val;
                                break;
                            case 2:
                                Slot2Location = val;
                                break;
                            case 3:
                                Slot3Location = val;
                                break;
                        }
                        break;
                    case UiText.vq:
                        switch (PrimaryIndex)
                        {
                            case 1:
                                Slot1Location = val;
                                break;
                            case 2:
                                Slot2Location = val;
                                break;
                            case 3:
                                Slot3Location = val;
                                break;
                        }
                        break;
                }
            }
        }
        catch (Exception exc)
        {
        }
    }
    /// <summary>
    /// Same slot pattern as StorePrimaryIndexedValue, but with PrimaryLevel as the counter and the
    /// wc key opening slots in the order Column1Title, Column2Title, Column3Title. Routed keys that
    /// arrive before the first wc value are dropped. A fourth wc value sets PrimaryLevel to 4 and
    /// stops all later calls.
    /// </summary>
    private void StoreSecondaryIndexedValue(string key, string val)
    {
        try
        {
            if (PrimaryLevel < 4)
            {
                switch (key)
                {
                    // A slot is chosen only by its start field being "". An empty start value
                    // therefore leaves the slot free for the next one.
                    case UiText.wc:
                        if (Column1Title == "")
                        {
                            Column1Title = val;
                            PrimaryLevel = 1;
                        }
                        else if (Column2Title == "")
                        {
                            Column2Title = val;
                            PrimaryLevel = 2;
                        }
                        else if (Column3Title == "")
                        {
                            Column3Title = val;
                            PrimaryLevel = 3;
                        }
                        else
                            PrimaryLevel = 4;

                        break;
                    // we, wi and ᠠᙄ overwrite the field for the current slot, so the last value
                    // wins.
                    case UiText.we:
                        switch (PrimaryLevel)
                        {
                            case 1:
                                Column1Subtitle = val;
                                break;
                            case 2:
                                Column2Subtitle = val;
                                break;
                            case 3:
                                Column3Subtitle = val;
                                break;
                        }
                        break;
                    case UiText.wi:
                        switch (PrimaryLevel)
                        {
                            case 1:
                                Column1Note = val;
                                break;
                            case 2:
                                Column2Note = val;
                                break;
                            case 3:
                                Column3Note = val;
                                break;
                        }
                        break;
                    case UiText.ᠠᙄ:
                        switch (PrimaryLevel)
                        {
                            case 1:
                                Column1Company = val;
                                break;
                            case 2:
                                Column2Company = val;
                                break;
                            case 3:
                                Column3Company = val;
                                break;
                        }
                        break;
                    // ᠢᙄ prepends to the slot's label with a separator, while wg below appends.
                    // Prepended parts end up before everything already stored.
                    case UiText.ᠢᙄ:
                        switch (PrimaryLevel)
                        {
                            case 1:
                                if (Column1Label != "")
                                    Column1Label = val + UiText.ᠪᙄ + Column1Label;
                                else
                                    Column1Label = val;
                                break;
                            case 2:
                                if (Column2Label != "")
                                    Column2Label = val + UiText.ᠬᙄ + Column2Label;
                                else
                                    Column2Label = val;
                                break;
                            case 3:
                                if (Column3Label != "")
                                    Column3Label = val + UiText.ᠮᙄ + Column3Label;
                                else
                                    Column3Label = val;
                                break;
                        }
                        break;
                    case UiText.wg:
                        switch (PrimaryLevel)
                        {
                            case 1:
                                if (Column1Label != "")
                                    Column1Label = Column1Label + UiText.ᠰᙄ + val;
                                else
                                    Column1Label = val;
                                break;
                            case 2:
                                if (Column2Label != "")
                                    Column2Label = Column2Label + UiText.ᠲᙄ + val;
                                else
                                    Column2Label = val;
                                break;
                            case 3:
                                if (Column3Label != "")
                                    Column3Label = Column3Label + UiText.ᡂᙄ + val;
                                else
                                    Column3Label = val;
                                break;
                        }
                        break;
                    // Stored as a formatted duration from a month count. Unparsable input
                    // overwrites the field with "".
                    case UiText.ᠤᙄ:
                        switch (PrimaryLevel)
                        {
                            case 1:
                                Column1Duration = FormatMonthsAsYears(val);
                                break;
                            case 2:
                                Column2Duration = FormatMonthsAsYears(val);
                                break;
                            case 3:
                                Column3Duration = FormatMonthsAsYears(val);
                                break;
                        }
                        break;
                    // ᠦᙄ and ᠨᙄ write the same fields, so the later of the two wins for a slot.
                    case UiText.ᠦᙄ:
                        switch (PrimaryLevel)
                        {
                            case 1:
                                Column1Location = val;
                                break;
                            case 2:
                                Column2Location = val;
                                break;
                            case 3:
                                Column3Location = val;
                                break;
                        }
                        break;
                    case UiText.ᠨᙄ:
                        switch (PrimaryLevel)
                        {
                            case 1:
                                Column1Location = val;
                                break;
                            case 2:
                                Column2Location = val;
                                break;
                            case 3:
                                Column3Location = val;
                                break;
                        }
                        break;

                }
            }
        }
        catch (Exception exc)
        {
        }
    }
    /// <summary>
    /// Appends val to outputBuffer wrapped in a key-specific UiText prefix and suffix. Keys that
    /// match no case leave the buffer unchanged. Nothing is ever removed, so repeated calls keep
    /// growing the buffer.
    /// </summary>
    private void AppendWrappedText(string key, string val)
    {
        try
        {
            switch (key)
            {
                case UiText.ᡄᙄ:
                    // For this key the first entry, made while the buffer is still empty, uses a
                    // different prefix and suffix from every later entry.
                    if (outputBuffer == "")
                        outputBuffer = outputBuffer + UiText.ᡒᙄ + val + UiText.ᡔᙄ;
                    else
                        outputBuffer = outputBuffer + UiText.ᡎᙄ + val + UiText.wj;
                    break;
                case UiText.ᡆᙄ:
                    outputBuffer = outputBuffer + UiText.ᡖᙄ + val + UiText.ᡀᙄ;
                    break;
                case UiText.ᡈᙄ:
                    outputBuffer = outputBuffer + UiText.ᡚᙄ + val + UiText.ᡙᙄ;
                    break;
                case UiText.ᡊᙄ:
                    outputBuffer = outputBuffer + UiText.ᡞᙄ + val + UiText.ᡠᙄ;
                    break;
                case UiText.ᡘᙄ:
                    // For this key val is appended with only a trailing UiText.ᡢᙄ and no leading
                    // text.
                    outputBuffer = outputBuffer + val + UiText.ᡢᙄ;
                    break;
            }
        }
        catch (Exception exc)
        {
        }
    }
    /// <summary>
    /// Sets the parts that ProcessArrayValues joins into one output line. linkOne, ExportFormat and
    /// FooterText2 are overwritten on every call. FooterText and ParsedFieldSix can each be set by
    /// two keys, but only the first value sticks until they are cleared.
    /// </summary>
    private void ApplyPrefixedValue2(string key, string val)
    {
        try
        {
            switch (key)
            {
                case UiText.ᡦᙄ:
                    linkOne = UiText.ᢄᙄ + val + UiText.wl;
                    break;
                case UiText.ᡤᙄ:
                    ExportFormat = UiText.ᡲᙄ + val + UiText.ᢂᙄ;
                    break;
                case UiText.ᡨᙄ:
                    FooterText2 = UiText.ᢈᙄ + val + UiText.ᢊᙄ;
                    break;
                case UiText.ᡪᙄ:
                case UiText.ᡬᙄ:
                    // Whichever of the two keys arrives first sets FooterText, and the other is
                    // then ignored.
                    if (FooterText == "")
                        FooterText = UiText.ᢘᙄ + val + UiText.ᢎᙄ;
                    break;
                case UiText.ᡮᙄ:
                case UiText.ᡰᙄ:
                    if (ParsedFieldSix == "")
                        ParsedFieldSix = val + UiText.ᢾᙄ;
                    break;
            }
        }
        catch (Exception exc)
        {
        }
    }
    /// <summary>
    /// Walks an array element by element. Scalars go to StoreFieldValue under the array's key.
    /// Objects are handed to ProcessObjectValues. Nested arrays recurse. For certain keys, an
    /// output line is added to outputBuffer after each object or nested array.
    /// </summary>
    private void ProcessArrayValues(JsonArray array, string key, bool pretty = false)
    {
        try
        {
            for (int i = 0; i < array.Count; i++)
            {
                // For these keys the five line parts are cleared before every element, so one
                // element's values cannot leak into the next element's line.
                if (key == UiText.ᢒᙄ || key == UiText.ᢔᙄ)
                {
                    linkOne = "";
                    ExportFormat = "";
                    FooterText = "";
                    ParsedFieldSix = "";
                    FooterText2 = "";
                }
                object o = array[i];
                switch (JsonHelper.GetValueKind(o))
                {
                    case EnumJsonValueKind.Object:
                        xtractor(o as JsonObject, key);
                        // A line is added only when ExportFormat is set and linkOne is not already
                        // in outputBuffer, which prevents a repeat of the same link. If linkOne is
                        // "", Contains returns true and no line is added.
                        if ((key == UiText.ᢖᙄ || key == UiText.ᢀᙄ) && (ExportFormat != "" && outputBuffer.Contains(linkOne) == false))
                        {
                            // The line is built in a fixed order: prefix, ExportFormat, linkOne,
                            // FooterText2, FooterText, ParsedFieldSix, suffix.
                            outputBuffer = outputBuffer + UiText.ᢚᙄ + ExportFormat + linkOne + FooterText2 + FooterText + ParsedFieldSix + UiText.ᢙᙄ;
                        }
                        break;
                    case EnumJsonValueKind.Array:
                        // The element's position, such as "0" or "1", replaces the array's key for
                        // the nested array. Its scalars are then stored under that index string
                        // rather than under the outer key.
                        ProcessArrayValues(o as JsonArray, i.ToString(), pretty);
                        if ((key == UiText.ᢞᙄ || key == UiText.ᢠᙄ) && (ExportFormat != "" && outputBuffer.Contains(linkOne) == false))
                        {
                            outputBuffer = outputBuffer + UiText.ᢢᙄ + ExportFormat + linkOne + FooterText2 + FooterText + ParsedFieldSix + UiText.ᢤᙄ;
                        }
                        break;
                    case EnumJsonValueKind.String:
                        // Only string elements pass the caller's pretty flag through, so only they
                        // can reach the Authors branch of StoreFieldValue.
                        StoreFieldValue(key, o.ToString(), pretty);
                        break;
                    // Numbers and true are stored as text with pretty false. False and null
                    // elements match no case and are dropped.
                    case EnumJsonValueKind.Number:
                        StoreFieldValue(key, o.ToString(), false);
                        break;
                    case EnumJsonValueKind.True:
                        StoreFieldValue(key, o.ToString(), false);
                        break;
                }
            }
        }
        catch (Exception exc)
        {
        }
    }
    #endregion
}
