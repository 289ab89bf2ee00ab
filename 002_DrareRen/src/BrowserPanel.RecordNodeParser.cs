/*
 * Walks a parsed JSON tree of profile data and copies selected values into fields of the panel.
 * ParseArrayNode, ParseObjectNode and ParseRecordNode recurse through arrays and objects and send
 * each leaf to an assign method, chosen by the member's own key and by the key of its parent or
 * grandparent. Three counters are shared across the walk: PrimaryLevel picks which of three
 * columns an indexed value fills, PrimaryIndex picks which of three slots a slot value fills, and
 * IsFlaggedRecord is set by the flag scans to steer that choice. Each record between the row-start
 * and row-end keys appends one line to outputBuffer, built from parts that AssignLinkedValue
 * stores. Every method except ScanObjectForFlag catches and drops all exceptions, so a bad node
 * only ends the loop it occurs in.
 */
using System;
using System.Windows.Forms;
using JsonTool;

public partial class BrowserPanel : UserControl
{
    /// <summary>
    /// Routes one scalar to a panel field by its key. It first switches on key.Length and, for
    /// length 8, on key[2], so the full string comparison only runs when the length and character
    /// match the case. In dotted mode the key is ignored and only Authors can change. Some fields
    /// keep the first value seen (set only while empty), some keep the last, and some collect every
    /// value behind a separator.
    /// </summary>
    private void AssignScalarField(string key, string value, bool dotted = false)
    {
        try
        {
            // Dotted mode is only turned on by ParseArrayNode, for string items of the array named
            // UiText.DottedArrayKey.
            if (dotted)
            {
                // Only values containing a period are collected. A null value throws here, and the
                // catch below drops it.
                if (value.Contains("."))
                {
                    // Authors gets no duplicate check on this path. For example, "a.b", then "c",
                    // then "a.b" gives "a.b" + separator + "a.b", because "c" is skipped.
                    Authors += ((Authors == "") ? value : (UiText.AuthorSeparator + value));
                }
            }
            else
            {
                if (key == null)
                {
                    return;
                }
                // A key whose length has no case below is ignored without any string comparison.
                switch (key.Length)
                {
                    // ══════════════════════════════════════════════
                    // LENGTH 8
                    // ══════════════════════════════════════════════
                    case 8:
                        switch (key[2])
                        {
                            case 's':
                                if (key == UiText.ErrorKey)
                                {
                                    ErrorMarker = value;
                                }
                                break;
                            case 'c':
                                if (key == UiText.CanonicalUrlKey)
                                {
                                    // First value wins, so later occurrences of the same key
                                    // further on in the tree are ignored until the field is
                                    // cleared to "".
                                    if (CanonicalUrl == "")
                                        CanonicalUrl = value;
                                }
                                break;
                            case 'd':
                                if (key == UiText.BannerKey)
                                {
                                    Banner = value;
                                }
                                break;
                            case 'a':
                                if (key == UiText.AuthorEmailKey)
                                {
                                    AuthorEmail = value;
                                }
                                break;
                            case 't':
                                if (key == UiText.ProfileKindKey)
                                {
                                    ProfileKind = value;
                                }
                                break;
                            case 'm':
                                if (key == UiText.CleanedCodeKey)
                                {
                                    if (CleanedCode == "")
                                        CleanedCode = value;
                                }
                                break;
                        }
                        break;

                    // ══════════════════════════════════════════════
                    // LENGTH 6
                    // ══════════════════════════════════════════════
                    case 6:
                        switch (key[0])
                        {
                            case 'd':
                                if (key == UiText.EditionKey)
                                {
                                    if (Edition == "")
                                        Edition = value;
                                }
                                break;
                            case 'e':
                                if (key == UiText.KeywordsKey)
                                {
                                    // The duplicate check is a substring test. After "Java" is
                                    // stored, "Java" is skipped, and so is any other value that
                                    // occurs inside the text already stored.
                                    if (!Keywords.Contains(value))
                                        Keywords += ((Keywords == "") ? value : (UiText.KeywordsSeparator + value));
                                }
                                break;
                            case 'p':
                                if (key == UiText.Categories2Key)
                                {
                                    Categories2 = value;
                                }
                                break;
                            case 's':
                                if (key == UiText.AuthorTextKey)
                                {
                                    // AuthorText appends every occurrence, including repeats.
                                    AuthorText += ((AuthorText == "") ? value : (UiText.AuthorTextSeparator + value));
                                }
                                break;
                        }
                        break;

                    // ══════════════════════════════════════════════
                    // LENGTH 16
                    // ══════════════════════════════════════════════
                    case 16:
                        if (key == UiText.ContactKey)
                        {
                            // ContactKey only fills an empty ProfileLink. ContactAltKey below
                            // overwrites it every time, so the alternate value wins whichever of
                            // the two keys arrives first.
                            if (ProfileLink == "")
                                ProfileLink = value;
                        }
                        break;

                    // ══════════════════════════════════════════════
                    // LENGTH 11
                    // ══════════════════════════════════════════════
                    case 11:
                        if (key == UiText.ContactAltKey)
                        {
                            ProfileLink = value;
                        }
                        break;

                    // ══════════════════════════════════════════════
                    // LENGTH 9
                    // ══════════════════════════════════════════════
                    case 9:
                        if (key == UiText.CompletionKey)
                        {
                            // Last value wins for CompletionMarker, and the same holds for
                            // ErrorMarker, Banner, AuthorEmail, ProfileKind, Categories2, Aliases
                            // and CompanyName here.
                            CompletionMarker = value;
                        }
                        break;

                    // ══════════════════════════════════════════════
                    // LENGTH 13
                    // ══════════════════════════════════════════════
                    case 13:
                        if (key == UiText.ProjectKey)
                        {
                            ProjectText = value;
                        }
                        break;

                    // ══════════════════════════════════════════════
                    // LENGTH 14
                    // ══════════════════════════════════════════════
                    case 14:
                        if (key == UiText.DateKey)
                        {
                            if (DateText == "")
                                DateText = value;
                        }
                        break;

                    // ══════════════════════════════════════════════
                    // LENGTH 20
                    // ══════════════════════════════════════════════
                    case 20:
                        if (key == UiText.GenreKey)
                        {
                            if (Genre == "")
                                Genre = value;
                        }
                        break;

                    // ══════════════════════════════════════════════
                    // LENGTH 15
                    // ══════════════════════════════════════════════
                    case 15:
                        if (key == UiText.AliasesKey)
                        {
                            Aliases = value;
                        }
                        break;

                    // ══════════════════════════════════════════════
                    // LENGTH 7
                    // ══════════════════════════════════════════════
                    case 7:
                        if (key == UiText.CompanyKey)
                        {
                            CompanyName = value;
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
    /// Stores a value in one of three slots chosen by PrimaryIndex, which ParseArrayNode raises
    /// from 1 to 3 as it meets records. When PrimaryIndex is 0 or above 3, no case matches and the
    /// value is dropped.
    /// </summary>
    private void AssignSlotValue(string key, string value)
    {
        try
        {
            if (key == null)
            {
                return;
            }
            switch (key.Length)
            {
                case 5:
                    if (key == UiText.SlotAddressKey)
                    {
                        // Each slot key maps slot 1, 2 and 3 to three distinct fields. Apart from
                        // the name key, a slot field keeps its first value.
                        switch (PrimaryIndex)
                        {
                            case 1:
                                if (Slot1Headline == "")
                                {
                                    Slot1Headline = value;
                                }

                                break;
                            case 2:
                                if (Slot2Headline == "")
                                {
                                    Slot2Headline = value;
                                }

                                break;
                            case 3:
                                if (Slot3Headline == "")
                                {
                                    Slot3Headline = value;
                                }

                                break;
                        }
                    }

                    break;
                case 11:
                    if (key == UiText.SlotCityKey)
                    {
                        switch (PrimaryIndex)
                        {
                            case 1:
                                if (Slot1Summary == "")
                                {
                                    Slot1Summary = value;
                                }

                                break;
                            case 2:
                                if (Slot2Summary == "")
                                {
                                    Slot2Summary = value;
                                }

                                break;
                            case 3:
                                if (Slot3Summary == "")
                                {
                                    Slot3Summary = value;
                                }

                                break;
                        }
                    }

                    break;
                case 10:
                    if (key == UiText.SlotNameKey)
                    {
                        // The name key is the only slot key that overwrites, so the last name seen
                        // for a slot is kept.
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
                case 7:
                    if (key == UiText.SlotPostalKey)
                    {
                        switch (PrimaryIndex)
                        {
                            case 1:
                                if (Slot1Location == "")
                                {
                                    Slot1Location = value;
                                }

                                break;
                            case 2:
                                if (Slot2Location == "")
                                {
                                    Slot2Location = value;
                                }

                                break;
                            case 3:
                                if (Slot3Location == "")
                                {
                                    Slot3Location = value;
                                }

                                break;
                        }
                    }

                    break;
                case 8:
                    // Like the other slot keys, this one keeps the first value seen for the
                    // current slot.
                    if (key == UiText.SlotPriceKey)
                    {
                        switch (PrimaryIndex)
                        {
                            case 1:
                                if (Slot1Company == "")
                                {
                                    Slot1Company = value;
                                }

                                break;
                            case 2:
                                if (Slot2Company == "")
                                {
                                    Slot2Company = value;
                                }

                                break;
                            case 3:
                                if (Slot3Company == "")
                                {
                                    Slot3Company = value;
                                }

                                break;
                        }
                    }

                    break;
                case 23:
                    if (key == UiText.SlotLabelKey)
                    {
                        switch (PrimaryIndex)
                        {
                            case 1:
                                if (Slot1Dates == "")
                                {
                                    Slot1Dates = value;
                                }

                                break;
                            case 2:
                                if (Slot2Dates == "")
                                {
                                    Slot2Dates = value;
                                }

                                break;
                            case 3:
                                if (Slot3Dates == "")
                                {
                                    Slot3Dates = value;
                                }

                                break;
                        }
                    }

                    break;
                case 17:
                    if (key == UiText.SlotPlanKey)
                    {
                        switch (PrimaryIndex)
                        {
                            case 1:
                                if (Slot1Duration == "")
                                {
                                    Slot1Duration = value;
                                }

                                break;
                            case 2:
                                if (Slot2Duration == "")
                                {
                                    Slot2Duration = value;
                                }

                                break;
                            case 3:
                                if (Slot3Duration == "")
                                {
                                    Slot3Duration = value;
                                }

                                break;
                        }
                    }

                    break;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Fills the column fields for PrimaryLevel 1 to 3. ParseArrayNode raises the level once per
    /// record of the grouped section that carries no flag. Values arriving while the level is 0 are
    /// dropped.
    /// </summary>
    private void AssignIndexedValue(string key, string value)
    {
        try
        {
            if (key != null)
            {
                switch (key.Length)
                {
                    case 5:
                        if (key == UiText.ColumnTitleKey)
                        {
                            // Most keys overwrite, so within one column the last value seen is
                            // kept.
                            switch (PrimaryLevel)
                            {
                                case 1:
                                    Column1Title = value;
                                    break;
                                case 2:
                                    Column2Title = value;
                                    break;
                                case 3:
                                    Column3Title = value;
                                    break;
                            }
                        }

                        break;
                    case 11:
                        if (key == UiText.ColumnSubtitleKey)
                        {
                            switch (PrimaryLevel)
                            {
                                case 1:
                                    Column1Subtitle = value;
                                    break;
                                case 2:
                                    Column2Subtitle = value;
                                    break;
                                case 3:
                                    Column3Subtitle = value;
                                    break;
                            }
                        }

                        break;
                    case 10:
                        if (key == UiText.ColumnNoteKey)
                        {
                            switch (PrimaryLevel)
                            {
                                case 1:
                                    Column1Note = value;
                                    break;
                                case 2:
                                    Column2Note = value;
                                    break;
                                case 3:
                                    Column3Note = value;
                                    break;
                            }
                        }

                        break;
                    case 8:
                        if (key == UiText.ColumnLocationKey)
                        {
                            switch (PrimaryLevel)
                            {
                                case 1:
                                    Column1Company = value;
                                    break;
                                case 2:
                                    Column2Company = value;
                                    break;
                                case 3:
                                    Column3Company = value;
                                    break;
                            }
                        }

                        break;
                    case 23:
                        if (key == UiText.ColumnLabelPrefixKey)
                        {
                            // The prefix key puts the value in front of any existing label. For
                            // example, with Column1Label "X", prefix "P" gives "P" + separator1 +
                            // "X". A following suffix "S" then gives "P" + separator1 + "X" +
                            // suffix separator1 + "S".
                            switch (PrimaryLevel)
                            {
                                case 1:
                                    Column1Label = (Column1Label != "") ? (value + UiText.ColumnLabelPrefixSeparator1 + Column1Label) : value;
                                    break;
                                case 2:
                                    Column2Label = (Column2Label != "") ? (value + UiText.ColumnLabelPrefixSeparator2 + Column2Label) : value;
                                    break;
                                case 3:
                                    Column3Label = (Column3Label != "") ? (value + UiText.ColumnLabelPrefixSeparator3 + Column3Label) : value;
                                    break;
                            }
                        }

                        break;
                    case 21:
                        if (key == UiText.ColumnLabelSuffixKey)
                        {
                            // The suffix key appends after any existing label, and each column
                            // uses its own separator constant.
                            switch (PrimaryLevel)
                            {
                                case 1:
                                    Column1Label = (Column1Label != "") ? (Column1Label + UiText.ColumnLabelSuffixSeparator1 + value) : value;
                                    break;
                                case 2:
                                    Column2Label = (Column2Label != "") ? (Column2Label + UiText.ColumnLabelSuffixSeparator2 + value) : value;
                                    break;
                                case 3:
                                    Column3Label = (Column3Label != "") ? (Column3Label + UiText.ColumnLabelSuffixSeparator3 + value) : value;
                                    break;
                            }
                        }

                        break;
                    case 17:
                        if (key == UiText.ColumnDatesKey)
                        {
                            switch (PrimaryLevel)
                            {
                                case 1:
                                    Column1Duration = value;
                                    break;
                                case 2:
                                    Column2Duration = value;
                                    break;
                                case 3:
                                    Column3Duration = value;
                                    break;
                            }
                        }

                        break;
                    case 7:
                        if (key == UiText.ColumnCodeKey)
                        {
                            switch (PrimaryLevel)
                            {
                                case 1:
                                    Column1Location = value;
                                    break;
                                case 2:
                                    Column2Location = value;
                                    break;
                                case 3:
                                    Column3Location = value;
                                    break;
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
    /// Wraps one value in a fixed prefix and suffix and stores it as one part of the current output
    /// row. The first matching key wins, and the stored parts are joined at the row end in
    /// ParseArrayNode.
    /// </summary>
    private void AssignLinkedValue(string key, string value)
    {
        try
        {
            if (key == UiText.FormatKey)
            {
                // Each part is overwritten rather than appended, so if a key repeats within one
                // row, only its last value reaches the row.
                ExportFormat = UiText.FormatPrefix + value + UiText.FormatSuffix;
            }
            else if (key == UiText.LinkKey)
            {
                linkOne = UiText.LinkPrefix + value + UiText.LinkSuffix;
            }
            else if (key == UiText.Footer2Key)
            {
                FooterText2 = UiText.Footer2Prefix + value + UiText.Footer2Suffix;
            }
            else if (key == UiText.FooterKey)
            {
                FooterText = UiText.FooterPrefix + value + UiText.FooterSuffix;
            }
            else if (key == UiText.FieldSixKey)
            {
                // This part gets only a suffix and no prefix.
                ParsedFieldSix = value + UiText.FieldSixSuffix;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Sets IsFlaggedRecord when the array holds a boolean whose lowercased text equals
    /// UiText.FlagArrayValue, but only when the array's name is UiText.FlagArrayName. It never
    /// clears the flag, which is the caller's job.
    /// </summary>
    private void ScanArrayForFlag(JsonArray array, string key)
    {
        try
        {
            for (int i = 0; i < array.Count; i++)
            {
                object item = array[i];
                // The key test does not depend on the item, so for any other array name no item
                // can match.
                if (JsonHelper.GetValueKind(item) == EnumJsonValueKind.JsonBoolean && key == UiText.FlagArrayName && item.ToString().ToLower() == UiText.FlagArrayValue)
                {
                    IsFlaggedRecord = true;
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Recursively searches one record for the flag that marks it as a nested entry rather than a
    /// new column. It has no catch of its own, so an exception ends the whole scan and goes to
    /// ParseArrayNode's catch.
    /// </summary>
    private void ScanObjectForFlag(JsonObject node, string key)
    {
        foreach (JsonObjectMember member in node)
        {
            switch (member.ValueKind)
            {
                case EnumJsonValueKind.JsonObject:
                    // The child's own member name becomes its key, so the array test below looks
                    // at the name of the directly enclosing object.
                    ScanObjectForFlag(member.Value as JsonObject, member.Name);
                    break;
                case EnumJsonValueKind.JsonArray:
                    // Arrays are scanned only when they sit directly inside the object named
                    // UiText.FlagContainerName.
                    if (key == UiText.FlagContainerName)
                    {
                        ScanArrayForFlag(member.Value as JsonArray, member.Name);
                    }
                    break;
                case EnumJsonValueKind.JsonBoolean:
                    // A boolean member matches by both its name and its lowercased text.
                    if (member.Name == UiText.FlagMemberName && member.Value.ToString().ToLower() == UiText.FlagMemberValue)
                    {
                        IsFlaggedRecord = true;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Walks an array and handles each item by kind. Objects become records, nested arrays recurse,
    /// and scalars go to AssignScalarField under the array's key. The section argument switches on
    /// the column and slot counting for grouped and indexed sections. Because the try wraps the
    /// whole loop, one failing item skips the rest of the array.
    /// </summary>
    private void ParseArrayNode(JsonArray array, string key, bool dotted = false, string section = "")
    {
        try
        {
            for (int i = 0; i < array.Count; i++)
            {
                object item = array[i];
                switch (JsonHelper.GetValueKind(item))
                {
                    case EnumJsonValueKind.JsonNull:
                        break;
                    case EnumJsonValueKind.JsonObject:
                        {
                            // Starting a row writes the start marker and clears the five linked
                            // parts, so values from the previous row cannot leak into this one.
                            if (key == UiText.RowStartKey)
                            {
                                outputBuffer += UiText.RowStartMarker;
                                linkOne = "";
                                ExportFormat = "";
                                FooterText = "";
                                ParsedFieldSix = "";
                                FooterText2 = "";
                            }

                            // For the grouped section, each record either opens the next column
                            // or, if it carries the flag, fills the next slot.
                            if (section != "" && section == UiText.GroupedSectionKey)
                            {
                                // The flag is cleared per item because ScanObjectForFlag only ever
                                // sets it.
                                IsFlaggedRecord = false;
                                // At most three columns are opened. Once PrimaryLevel reaches 3,
                                // every further record of the section is skipped, even flagged
                                // ones. Nothing in these methods resets PrimaryLevel or
                                // PrimaryIndex.
                                if (PrimaryLevel < 3)
                                {
                                    ScanObjectForFlag(item as JsonObject, section);
                                    if (!IsFlaggedRecord)
                                    {
                                        // The level is raised before parsing, so values in the
                                        // record land in the new column. For example, the first
                                        // unflagged record makes PrimaryLevel 1 and fills the
                                        // Column1 fields.
                                        PrimaryLevel++;
                                        ParseRecordNode(item as JsonObject, section);
                                    }
                                    else if (IsFlaggedRecord && PrimaryIndex < 3)
                                    {
                                        PrimaryIndex++;
                                        // Flagged records are parsed under UiText.NestedSectionKey
                                        // instead of the section key, so ParseRecordNode routes
                                        // their strings by that key.
                                        ParseRecordNode(item as JsonObject, UiText.NestedSectionKey);
                                    }
                                }
                            }
                            else if (section != "" && section == UiText.IndexedSectionKey)
                            {
                                // Indexed sections always fill slots, with no flag scan, and stop
                                // after the third.
                                if (PrimaryIndex < 3)
                                {
                                    PrimaryIndex++;
                                    ParseRecordNode(item as JsonObject, section);
                                }
                            }
                            else
                            {
                                // Records outside both sections are parsed under the array's own
                                // key, with no counters changed.
                                ParseRecordNode(item as JsonObject, key);
                            }

                            if (key == UiText.RowEndKey)
                            {
                                // Finishing a row appends the linked parts in this fixed order,
                                // even if some are empty, followed by the end marker.
                                outputBuffer = outputBuffer + ExportFormat + linkOne + FooterText2 + FooterText + ParsedFieldSix + UiText.RowEndMarker;
                            }

                            break;
                        }
                    case EnumJsonValueKind.JsonArray:
                        // A nested array is keyed by its position, such as "0" or "1", and loses
                        // the section, so its items almost never match a field key.
                        ParseArrayNode(item as JsonArray, i.ToString(), dotted, "");
                        break;
                    case EnumJsonValueKind.JsonString:
                        // Only string items can use dotted mode. Numbers and booleans are always
                        // passed as plain scalars.
                        AssignScalarField(key, item.ToString(), dotted);
                        break;
                    case EnumJsonValueKind.JsonNumber:
                        AssignScalarField(key, item.ToString(), false);
                        break;
                    case EnumJsonValueKind.JsonBoolean:
                        AssignScalarField(key, item.ToString(), false);
                        break;
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Recursively routes an object's members. The key of the object being read and the key of its
    /// parent select which assign method gets each leaf, and otherwise AssignScalarField is used.
    /// </summary>
    private void ParseObjectNode(JsonObject node, string key, string parentKey = "")
    {
        try
        {
            foreach (JsonObjectMember member in node)
            {
                switch (member.ValueKind)
                {
                    case EnumJsonValueKind.JsonObject:
                        // The current key becomes the child's parentKey, which lets string members
                        // be matched by their grandparent's name.
                        ParseObjectNode(member.Value as JsonObject, member.Name, key);
                        break;
                    case EnumJsonValueKind.JsonArray:
                        // The dotted array name is checked first, so it takes priority over the
                        // parent-key cases below.
                        if (member.Name == UiText.DottedArrayKey)
                        {
                            ParseArrayNode(member.Value as JsonArray, member.Name, true, "");
                        }
                        else if (key == UiText.GroupedArrayParentKey)
                        {
                            ParseArrayNode(member.Value as JsonArray, member.Name, false, key);
                        }
                        else if (key == UiText.SlotArrayParentKey)
                        {
                            // Under the slot array parent, the whole array goes to the slot as its
                            // JSON text, with no walk through its items.
                            AssignSlotValue(member.Name, member.Value.ToString());
                        }
                        else
                        {
                            ParseArrayNode(member.Value as JsonArray, member.Name, false, "");
                        }

                        break;
                    case EnumJsonValueKind.JsonString:
                        if (key == UiText.IndexedStringParentKey)
                        {
                            AssignIndexedValue(member.Name, member.Value.ToString());
                        }
                        else if (key == UiText.SlotStringParentKey || parentKey == UiText.SlotStringGrandparentKey)
                        {
                            AssignSlotValue(member.Name, member.Value.ToString());
                        }
                        else
                        {
                            AssignScalarField(member.Name, member.Value.ToString(), false);
                        }

                        break;
                    case EnumJsonValueKind.JsonNumber:
                        // Numbers ignore the parent keys and always go to AssignScalarField.
                        AssignScalarField(member.Name, member.Value.ToString(), false);
                        break;
                    case EnumJsonValueKind.JsonBoolean:
                        if (key == UiText.IndexedBooleanParentKey)
                        {
                            AssignIndexedValue(member.Name, member.Value.ToString());
                        }
                        else if (key == UiText.SlotBooleanParentKey)
                        {
                            AssignSlotValue(member.Name, member.Value.ToString());
                        }
                        else
                        {
                            AssignScalarField(member.Name, member.Value.ToString(), false);
                        }

                        break;
                    case EnumJsonValueKind.JsonNull:
                        break;
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Parses one array record. Only child objects with one of six names, or any child object when
    /// the record's key is one of two parent keys, are walked further. Strings go to the linked,
    /// indexed or slot assigners by the record's key, numbers go only to the linked assigner, and
    /// booleans and nulls are dropped.
    /// </summary>
    private void ParseRecordNode(JsonObject node, string key)
    {
        try
        {
            foreach (JsonObjectMember member in node)
            {
                switch (member.ValueKind)
                {
                    case EnumJsonValueKind.JsonObject:
                        if (member.Name == UiText.RecordObjectKey1 || member.Name == UiText.RecordObjectKey2 || member.Name == UiText.RecordObjectKey3 || member.Name == UiText.RecordObjectKey4 || member.Name == UiText.RecordObjectKey5 || member.Name == UiText.RecordObjectKey6)
                        {
                            // Named child objects are walked under their own name and start with
                            // an empty parentKey.
                            ParseObjectNode(member.Value as JsonObject, member.Name, "");
                        }
                        else if (key == UiText.RecordParentKey1 || key == UiText.RecordParentKey2)
                        {
                            // Under a record parent key, the child is walked under that parent key
                            // rather than its own name, so its string members match on the parent
                            // key in ParseObjectNode.
                            ParseObjectNode(member.Value as JsonObject, key, "");
                        }

                        break;
                    case EnumJsonValueKind.JsonArray:
                        // Arrays inside a record are parsed without a section, so they never
                        // change PrimaryLevel or PrimaryIndex.
                        ParseArrayNode(member.Value as JsonArray, member.Name, false, "");
                        break;
                    case EnumJsonValueKind.JsonString:
                        if (key == UiText.LinkedStringParentKey)
                        {
                            // Strings under the linked parent key fill the current output row's
                            // parts.
                            AssignLinkedValue(member.Name, member.Value.ToString());
                        }
                        else if (key == UiText.IndexedRecordParentKey)
                        {
                            AssignIndexedValue(member.Name, member.Value.ToString());
                        }
                        else if (key == UiText.SlotRecordParentKey)
                        {
                            AssignSlotValue(member.Name, member.Value.ToString());
                        }
                        else
                        {
                            AssignScalarField(member.Name, member.Value.ToString(), false);
                        }

                        break;
                    case EnumJsonValueKind.JsonNumber:
                        // Numbers are used only for the linked parts. Elsewhere in a record they
                        // are dropped, unlike in ParseObjectNode.
                        if (key == UiText.LinkedNumberParentKey)
                        {
                            AssignLinkedValue(member.Name, member.Value.ToString());
                        }

                        break;
                    case EnumJsonValueKind.JsonBoolean:
                        break;
                    case EnumJsonValueKind.JsonNull:
                        break;
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Turns a millisecond count since 1 January 1970 into month-name, day and year text in
    /// ReportDate. No time-zone conversion is applied.
    /// </summary>
    private void FormatUnixDate(string milliseconds)
    {
        try
        {
            // For example, "86400000" is one day and gives 2 January 1970. A null string converts
            // to 0 and gives 1 January 1970. Text that does not parse throws, and the catch leaves
            // ReportDate unchanged. Parsing uses the current culture.
            DateTime date = new DateTime(1970, 1, 1).AddMilliseconds(Convert.ToDouble(milliseconds));
            // Months run 1 to 12, so monthNames is indexed from 0 and needs twelve entries. The
            // day is not zero-padded, so the example above yields monthNames[0] + " 2 1970".
            ReportDate = monthNames[date.Month - 1] + " " + date.Day.ToString() + " " + date.Year.ToString();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Routes a text value by key through an if-else chain, in the same way as AssignScalarField.
    /// The rules differ for some fields: Categories2 and Aliases collect distinct values here
    /// instead of being overwritten, Authors is deduplicated here, and the code and project texts
    /// are trimmed first.
    /// </summary>
    private void AssignTextValue(string key, string value, bool dotted = false)
    {
        try
        {
            if (key == null)
            {
                return;
            }

            if (key == UiText.CodeTextKey)
            {
                if (CleanedCode == "")
                {
                    // The noise text is removed before storing, and only while CleanedCode is
                    // still empty.
                    CleanedCode = value.Replace(UiText.CodeTextNoise, "");
                }
            }
            else if (key == UiText.ProjectTextKey)
            {
                // Values containing the exclusion text are skipped, and ProjectText is set only
                // once.
                if (ProjectText == "" && !value.Contains(UiText.ProjectTextExclusion))
                {
                    string cleaned = value.Replace(UiText.ProjectTextNoise, "");
                    // Keeps the text before the first comma, trimmed. For example, "Acme Ltd,
                    // London" gives "Acme Ltd". Without a comma, the whole text is kept, trimmed.
                    int comma = cleaned.IndexOf(',');
                    ProjectText = ((comma >= 0) ? cleaned.Substring(0, comma) : cleaned).Trim();
                }
            }
            else if (key == UiText.CompletionTextKey)
            {
                CompletionMarker = value;
            }
            else if (key == UiText.ContactTextKey || key == UiText.ContactTextAltKey)
            {
                // Either contact key fills ProfileLink only while it is empty. There is no
                // overriding alternate key as in AssignScalarField.
                if (ProfileLink == "")
                {
                    ProfileLink = value;
                }
            }
            else if (key == UiText.DateTextKey)
            {
                if (DateText == "")
                {
                    DateText = value;
                }
            }
            else if (key == UiText.ErrorTextKey)
            {
                ErrorMarker = value;
            }
            else if (key == UiText.CanonicalUrlTextKey)
            {
                if (CanonicalUrl == "")
                {
                    CanonicalUrl = value;
                }
            }
            else if (key == UiText.BannerTextKey)
            {
                Banner = value;
            }
            else if (key == UiText.AuthorEmailTextKey)
            {
                AuthorEmail = value;
            }
            else if (key == UiText.AuthorsTextKey)
            {
                // Unlike the dotted path, this path skips a value that already occurs as a
                // substring of Authors.
                if (!Authors.Contains(value))
                {
                    Authors += ((Authors == "") ? value : (UiText.AuthorsTextSeparator + value));
                }
            }
            else if (key == UiText.ProfileKindTextKey)
            {
                ProfileKind = value;
            }
            else if (key == UiText.CleanedCodeTextKey)
            {
                if (CleanedCode == "")
                {
                    CleanedCode = value;
                }
            }
            else if (key == UiText.KeywordsTextKey)
            {
                if (!Keywords.Contains(value))
                {
                    Keywords += ((Keywords == "") ? value : (UiText.KeywordsTextSeparator + value));
                }
            }
            else if (key == UiText.Categories2TextKey)
            {
                // Categories2 collects distinct values here, while AssignScalarField replaces it
                // outright.
                if (!Categories2.Contains(value))
                {
                    Categories2 += ((Categories2 == "") ? value : (UiText.Categories2TextSeparator + value));
                }
            }
            else if (key == UiText.EditionTextKey)
            {
                if (Edition == "")
                {
                    Edition = value;
                }
            }
            else if (key == UiText.AuthorTextTextKey)
            {
                AuthorText += ((AuthorText == "") ? value : (UiText.AuthorTextTextSeparator + value));
            }
            else if (key == UiText.AliasesTextKey)
            {
                if (!Aliases.Contains(value))
                {
                    Aliases += ((Aliases == "") ? value : (UiText.AliasesTextSeparator + value));
                }
            }
            else if (key == UiText.CompanyTextKey)
            {
                CompanyName = value;
            }
            else if (key == UiText.GenreTextKey || key == UiText.GenreTextAltKey)
            {
                // Either genre key sets Genre only once. The first value seen by this method or by
                // AssignScalarField is kept.
                if (Genre == "")
                {
                    Genre = value;
                }
            }
            else if (key == UiText.CategoriesTextKey)
            {
                // Categories is filled only from this method and uses the same substring-based
                // duplicate check as Keywords.
                if (!Categories.Contains(value))
                {
                    Categories += ((Categories == "") ? value : (UiText.CategoriesTextSeparator + value));
                }
            }
        }
        catch (Exception)
        {
        }
    }
}
