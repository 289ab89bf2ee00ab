/*
 * Turns the nested JSON behind a profile page into field values on BrowserPanel by walking objects
 * and arrays recursively. Each leaf string or number is routed to one of four setters by its key
 * and by the names of its enclosing objects. When ProcessObject2 meets a record object, ScanFlags
 * decides whether the record is flagged (IsFlaggedRecord); ProcessObject2 then advances PrimaryIndex
 * or PrimaryLevel and hands the record to ProcessRecord. ApplyIndexedField writes to the entry
 * chosen by PrimaryLevel and ApplyGroupedField to the one chosen by PrimaryIndex, so both counters
 * and IsFlaggedRecord must be set before a record's fields are applied. Year and month numbers wait
 * in four buffers until FlushPendingRange turns them into text, and ApplyPrefixedValue fills
 * pieces that ProcessArray2 joins into outputBuffer. Every method swallows its own exceptions, so
 * a malformed value drops only the work of that call.
 */
using JsonTool;
using System;
using System.Linq;
using System.Windows.Forms;


public partial class BrowserPanel : UserControl
{
    /// <summary>
    /// Compares the key against UiText keys in order; the first match wins and unknown keys are
    /// ignored. Three write rules apply: fields behind an empty check keep the first value seen,
    /// plain assignments keep the last one, and the list fields append distinct values with a
    /// separator. Any exception, such as one from a value without the expected comma, is swallowed
    /// and leaves the field unchanged.
    /// </summary>
    private void ApplyScalarField(string key, string value, bool isList = false)
    {
        try
        {
            if (key == UiText.ᠪᙃ)
            {
                if (CleanedCode == "")
                    CleanedCode = value.Replace(UiText.ᡦᙃ, "");
            }
            else if (key == UiText.ᠬᙃ)
            {
                // Values containing the excluded fragment are skipped, and because the field is
                // still empty afterwards, a later value under the same key can fill it.
                if (ProjectText == "" && !value.Contains(UiText.ᡨᙃ))
                {
                    string text = value.Replace(UiText.ᡪᙃ, "");
                    // Keeps only the text before the first comma, trimmed: "abc , def" gives
                    // "abc". With no comma the whole text is kept, trimmed.
                    int comma = text.IndexOf(',');
                    ProjectText = ((comma >= 0) ? text.Substring(0, comma) : text).Trim();
                }
            }
            else if (key == UiText.ᠰᙃ)
            {
                // This key and the next one both feed ProfileLink; whichever arrives first is
                // kept.
                if (ProfileLink == "")
                    ProfileLink = value;
            }
            else if (key == UiText.ᠲᙃ)
            {
                if (ProfileLink == "")
                    ProfileLink = value;
            }
            else if (key == UiText.ᠮᙃ)
            {
                CompletionMarker = value;
            }
            else if (key == UiText.ᡄᙃ)
            {
                ErrorMarker = value;
            }
            else if (key == UiText.ᡒᙃ)
            {
                // Contains is a substring test on the joined string, so a value already present
                // inside a longer entry is also dropped: with Keywords holding "abcd", a new value
                // "bc" is not added. The first value is stored bare and later ones are preceded by
                // the separator.
                if (!Keywords.Contains(value))
                    Keywords += Keywords == "" ? value : UiText.ᡬᙃ + value;
            }
            else if (key == UiText.ᡔᙃ)
            {
                // Feeds the same Keywords list through its own separator constant; the substring
                // check is shared, so a value already added under either key is not repeated.
                if (!Keywords.Contains(value))
                    Keywords += Keywords == "" ? value : UiText.ᡮᙃ + value;
            }
            else if (key == UiText.ᡆᙃ)
            {
                if (CanonicalUrl == "")
                    CanonicalUrl = value;
            }
            else if (key == UiText.ᡈᙃ)
            {
                Banner = value;
            }
            else if (key == UiText.ᡊᙃ)
            {
                AuthorEmail = value;
            }
            else if (key == UiText.ᡂᙃ)
            {
                if (DateText == "")
                    DateText = value;
            }
            else if (key == UiText.ᡀᙃ)
            {
                if (Genre == "")
                    Genre = value;
            }
            else if (key == UiText.ᡚᙃ)
            {
                if (Genre == "")
                    Genre = value;
            }
            else if (key == UiText.ᡙᙃ)
            {
                if (Edition == "")
                    Edition = value;
            }
            else if (key == UiText.ᡠᙃ)
            {
                // Aliases, Categories, Authors and Categories2 follow the same distinct-append
                // rule as Keywords, each with its own separator.
                if (!Aliases.Contains(value))
                    Aliases += Aliases == "" ? value : UiText.ᡰᙃ + value;
            }
            else if (key == UiText.ᡤᙃ)
            {
                if (!Categories.Contains(value))
                    Categories += Categories == "" ? value : UiText.ᡲᙃ + value;
            }
            else if (key == UiText.ᡘᙃ)
            {
                if (!Authors.Contains(value))
                    Authors += Authors == "" ? value : UiText.ᢂᙃ + value;
            }
            else if (key == UiText.ᡖᙃ)
            {
                if (!Categories2.Contains(value))
                    Categories2 += Categories2 == "" ? value : UiText.ᢄᙃ + value;
            }
            else if (key == UiText.ᡞᙃ)
            {
                // Unlike the lists above, AuthorText appends every value, duplicates included.
                AuthorText += AuthorText == "" ? value : UiText.qq + value;
            }
            else if (key == UiText.ᡎᙃ)
            {
                ProfileKind = value;
            }
            else if (key == UiText.ᡢᙃ)
            {
                CompanyName = value;
            }
            else if (key == UiText.qo)
            {
                // Second key that fills CleanedCode; here the value is stored unchanged, while the
                // first key removes a fragment before storing.
                if (CleanedCode == "")
                    CleanedCode = value;
            }
        }
        catch (Exception) { }
    }

    /// <summary>
    /// Stores a value into one of three entries chosen by PrimaryIndex, the counter ProcessObject2
    /// advances for flagged records, so PrimaryIndex must be set before this is called; for any
    /// index outside 1–3 the value is dropped. Most targets keep their first value, while the key
    /// handled with Replace overwrites on every call. FlushPendingRange also feeds it derived date
    /// text.
    /// </summary>
    private void ApplyGroupedField(string key, string value)
    {
        try
        {
            if (key == UiText.ᢈᙃ)
            {
                // Each key maps to a fixed trio of fields, one per entry; with PrimaryIndex 2, for
                // example, this key fills Slot2Headline only if it is still empty.
                switch (PrimaryIndex)
                {
                    case 1:
                        if (Slot1Headline == "")
                            Slot1Headline = value;
                        break;
                    case 2:
                        if (Slot2Headline == "")
                            Slot2Headline = value;
                        break;
                    case 3:
                        if (Slot3Headline == "")
                            Slot3Headline = value;
                        break;
                    default:
                        break;
                }
            }
            else if (key == UiText.ᢊᙃ)
            {
                switch (PrimaryIndex)
                {
                    case 1:
                        if (Slot1Summary == "")
                            Slot1Summary = value;
                        break;
                    case 2:
                        if (Slot2Summary == "")
                            Slot2Summary = value;
                        break;
                    case 3:
                        if (Slot3Summary == "")
                            Slot3Summary = value;
                        break;
                    default:
                        break;
                }
            }
            else if (key == UiText.ᢎᙃ)
            {
                // A fragment is replaced before storing, and the result overwrites the slot
                // instead of keeping the first value, so the last value seen for an entry wins.
                string date = value.Replace(UiText.ᢖᙃ, UiText.ᢀᙃ);
                switch (PrimaryIndex)
                {
                    case 1:
                        Slot1Industry = date;
                        break;
                    case 2:
                        Slot2Industry = date;
                        break;
                    case 3:
                        Slot3Industry = date;
                        break;
                    default:
                        break;
                }
            }
            else if (key == UiText.ᢘᙃ)
            {
                switch (PrimaryIndex)
                {
                    case 1:
                        if (Slot1Location == "")
                            Slot1Location = value;
                        break;
                    case 2:
                        if (Slot2Location == "")
                            Slot2Location = value;
                        break;
                    case 3:
                        if (Slot3Location == "")
                            Slot3Location = value;
                        break;
                    default:
                        break;
                }
            }
            else if (key == UiText.ᢾᙃ)
            {
                switch (PrimaryIndex)
                {
                    case 1:
                        if (Slot1Company == "")
                            Slot1Company = value;
                        break;
                    case 2:
                        if (Slot2Company == "")
                            Slot2Company = value;
                        break;
                    case 3:
                        if (Slot3Company == "")
                            Slot3Company = value;
                        break;
                    default:
                        break;
                }
            }
            else if (key == UiText.ᢒᙃ)
            {
                switch (PrimaryIndex)
                {
                    case 1:
                        if (Slot1Dates == "")
                            Slot1Dates = value;
                        break;
                    case 2:
                        if (Slot2Dates == "")
                            Slot2Dates = value;
                        break;
                    case 3:
                        if (Slot3Dates == "")
                            Slot3Dates = value;
                        break;
                    default:
                        break;
                }
            }
            else if (key == UiText.ᢔᙃ)
            {
                switch (PrimaryIndex)
                {
                    case 1:
                        if (Slot1Duration == "")
                            Slot1Duration = value;
                        break;
                    case 2:
                        if (Slot2Duration == "")
                            Slot2Duration = value;
                        break;
                    case 3:
                        if (Slot3Duration == "")
                            Slot3Duration = value;
                        break;
                    default:
                        break;
                }
            }

        }
        catch (Exception) { }
    }

    /// <summary>
    /// Counterpart of ApplyGroupedField for unflagged records: PrimaryLevel (1–3), set by
    /// ProcessObject2 before the record is walked, picks the entry. Values overwrite earlier ones,
    /// except for the two label keys, which combine; values for levels outside 1–3 are dropped.
    /// </summary>
    private void ApplyIndexedField(string key, string value)
    {
        try
        {
            if (key == UiText.ᢚᙃ)
            {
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
                    default:
                        break;
                }
            }
            else if (key == UiText.ᢙᙃ)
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
                    default:
                        break;
                }
            }
            else if (key == UiText.ᢠᙃ)
            {
                // A fragment is swapped for another before the note is stored.
                string date = value.Replace(UiText.ᢪᙃ, UiText.qu);
                switch (PrimaryLevel)
                {
                    case 1:
                        Column1Note = date;
                        break;
                    case 2:
                        Column2Note = date;
                        break;
                    case 3:
                        Column3Note = date;
                        break;
                    default:
                        break;
                }
            }
            else if (key == UiText.ᢢᙃ)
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
                    default:
                        break;
                }
            }
            else if (key == UiText.ᢤᙃ)
            {
                // This key puts its value in front of any label already stored, with a separator,
                // while the next key appends after it, so the two parts come out in the same order
                // whichever arrives first. For example, appended part "B" first and prefix "A"
                // second gives "A" + separator + "B", and the reverse arrival gives the same.
                switch (PrimaryLevel)
                {
                    case 1:
                        if (Column1Label != "")
                        {
                            Column1Label = value + UiText.qw + Column1Label;
                        }
                        else { Column1Label = value; }
                        break;
                    case 2:
                        if (Column2Label != "")
                        {
                            Column2Label = value + UiText.ᢰᙃ + Column2Label;
                        }
                        else { Column2Label = value; }
                        break;
                    case 3:
                        if (Column3Label != "")
                        {
                            Column3Label = value + UiText.ᢲᙃ + Column3Label;
                        }
                        else { Column3Label = value; }
                        break;
                    default:
                        break;
                }
            }
            else if (key == UiText.ᢦᙃ)
            {
                // Appending half of the label pair; an empty label takes the value alone.
                switch (PrimaryLevel)
                {
                    case 1:
                        if (Column1Label != "")
                        {
                            Column1Label = Column1Label + UiText.ᣂᙃ + value;
                        }
                        else { Column1Label = value; }
                        break;
                    case 2:
                        if (Column2Label != "")
                        {
                            Column2Label = Column2Label + UiText.ᣄᙃ + value;
                        }
                        else { Column2Label = value; }
                        break;
                    case 3:
                        if (Column3Label != "")
                        {
                            Column3Label = Column3Label + UiText.ᣆᙃ + value;
                        }
                        else { Column3Label = value; }
                        break;
                    default:
                        break;
                }
            }
            else if (key == UiText.ᢨᙃ)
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
                    default:
                        break;
                }
            }
            else if (key == UiText.ᢞᙃ)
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
                    default:
                        break;
                }
            }

        }
        catch (Exception) { }
    }

    /// <summary>
    /// Wraps a value between two UiText fragments and stores it in one of five buffers (the last
    /// only gets a suffix); each call replaces that buffer. ProcessArray2 clears these buffers
    /// before each element of one array and concatenates them into outputBuffer after elements of
    /// another, so they hold only the current element's pieces.
    /// </summary>
    private void ApplyPrefixedValue(string key, string value)
    {
        try
        {
            if (key == UiText.ᣈᙃ)
            {
                ExportFormat = UiText.ᣒᙃ + value + UiText.ᣔᙃ;
            }
            else if (key == UiText.ᣊᙃ)
            {
                linkOne = UiText.ᣖᙃ + value + UiText.ᣀᙃ;
            }
            else if (key == UiText.ᣘᙃ)
            {
                FooterText2 = UiText.ᣚᙃ + value + UiText.ᣙᙃ;
            }
            else if (key == UiText.ᣎᙃ)
            {
                FooterText = UiText.ᣞᙃ + value + UiText.ᣠᙃ;
            }
            else if (key == UiText.qx)
                ParsedFieldSix = value + UiText.ᣢᙃ;

        }
        catch (Exception) { }
    }

    /// <summary>
    /// Sets IsFlaggedRecord when the array has the expected name and holds a boolean whose lower-cased
    /// text equals the expected value. Non-boolean elements are skipped, and the flag is only ever
    /// set here, never cleared, so callers reset it first.
    /// </summary>
    private void CheckFlagArray(JsonArray array, string name)
    {
        try
        {
            for (int i = 0; i < array.Count; i++)
            {
                object value = array[i];

                EnumJsonValueKind jsonValueKind = JsonHelper.GetValueKind(value);

                if (jsonValueKind == EnumJsonValueKind.IsBoolean && name == UiText.ᣤᙃ &&
                        value.ToString().ToLower() == UiText.ᣦᙃ)
                {
                    IsFlaggedRecord = true;
                }
            }
        }
        catch (Exception) { }
    }

    /// <summary>
    /// Recursively searches a record for the markers that make it flagged, without writing any
    /// profile field. Nested objects are descended with their member name as the new name, arrays
    /// are checked only when the enclosing object has the expected name, a matching boolean member
    /// sets IsFlaggedRecord, and a matching integer member is stored in LastCheckTicks.
    /// </summary>
    private void ScanFlags(JsonObject obj, string name)
    {
        foreach (JsonObjectMember objectMember in obj)
        {
            switch (objectMember.ValueKind)
            {
                case EnumJsonValueKind.IsJsonObject:
                    ScanFlags(objectMember.Value as JsonObject, objectMember.Name);
                    break;

                case EnumJsonValueKind.IsJsonArray:
                    if (name == UiText.ᣨᙃ)
                        CheckFlagArray(objectMember.Value as JsonArray, objectMember.Name);
                    break;

                case EnumJsonValueKind.IsBoolean:

                    if (objectMember.Name == UiText.ᣪᙃ &&
                        objectMember.Value.ToString().ToLower() == UiText.ᣬᙃ)
                    {
                        IsFlaggedRecord = true;
                    }
                    break;

                case EnumJsonValueKind.IsInt:
                    if (objectMember.Name == UiText.ᣮᙃ)
                    {
                        // Convert.ToInt32 throws OverflowException for numbers beyond the Int32
                        // range; with no try block here, the scan ends and ProcessObject2's catch
                        // swallows it, skipping the rest of that object.
                        LastCheckTicks = Convert.ToInt32(objectMember.Value.ToString());
                    }

                    break;
            }


        }
    }

    /// <summary>
    /// Walks an array using the array's own name as the key for every scalar element, so each
    /// element of a list reaches ApplyScalarField separately and accumulates there. Object elements
    /// go to ProcessRecord, nested arrays recurse with the element index as their name (the third
    /// inner array is processed under the name "2"), and null elements are skipped.
    /// </summary>
    private void ProcessArray2(JsonArray array, string name, bool isList = false, string parent = "")
    {
        try
        {
            for (int i = 0; i < array.Count; i++)
            {
                object value = array[i];

                EnumJsonValueKind jsonValueKind = JsonHelper.GetValueKind(value);

                switch (jsonValueKind)
                {

                    case EnumJsonValueKind.IsNull:
                        break;
                    case EnumJsonValueKind.IsJsonObject:
                        // Before each object element of this array, a separator is appended to
                        // outputBuffer and the five ApplyPrefixedValue buffers are cleared, so
                        // pieces from the previous element cannot leak into this one.
                        if (name == UiText.ᣰᙃ)
                        {
                            outputBuffer = outputBuffer + UiText.ᣲᙃ;
                            linkOne = "";
                            ExportFormat = "";
                            FooterText = "";
                            ParsedFieldSix = "";
                            FooterText2 = "";
                        }

                        ProcessRecord(value as JsonObject, name, "");
                        // After the object is walked, elements of this array append the buffers
                        // ProcessRecord filled, in a fixed order, followed by a terminator.
                        if (name == UiText.ᤂᙃ)
                        {
                            outputBuffer = outputBuffer + ExportFormat + linkOne + FooterText2 + FooterText + ParsedFieldSix + UiText.ᤄᙃ;
                        }
                        break;
                    case EnumJsonValueKind.IsJsonArray:

                        ProcessArray2(value as JsonArray, i.ToString(), isList, "");
                        break;
                    case EnumJsonValueKind.IsString:
                        // Strings in this array all go to ApplyPrefixedValue under one fixed key,
                        // so each element replaces the previous one in that buffer.
                        if (name == UiText.ᤆᙃ)
                        {
                            ApplyPrefixedValue(UiText.ᤈᙃ, value.ToString());
                        }
                        else ApplyScalarField(name, value.ToString(), isList);

                        break;
                    case EnumJsonValueKind.IsInt:
                        // Numbers and booleans are stored through their ToString text, the same
                        // way as strings.
                        ApplyScalarField(name, value.ToString(), false);
                        break;
                    case EnumJsonValueKind.IsBoolean:
                        ApplyScalarField(name, value.ToString(), false);
                        break;
                }


            }
        }
        catch (Exception) { }
    }

    /// <summary>
    /// General walker for objects outside a record: name is the member name under which obj was
    /// found and parent is the enclosing name, and both are used to route leaves. When the name
    /// matches the record keys, the object is classified and passed to ProcessRecord, which handles
    /// the rest; otherwise its members are dispatched in the loop below.
    /// </summary>
    private void ProcessObject2(JsonObject obj, string name, string parent = "")
    {
        try
        {
            if (name == UiText.ᤊᙃ)
            {
                // IsFlaggedRecord is cleared before ScanFlags, which can only set it, so each record
                // is judged on its own markers.
                if (name == UiText.ᤘᙃ || name == UiText.ᤎᙃ)
                {
                    IsFlaggedRecord = false;
                    // Checking for a value below 3 before incrementing keeps PrimaryLevel at most
                    // 3, so unflagged records fill entries 1–3 and later ones fall through to the
                    // generic walk below. The flagged branch is nested inside this check, so once
                    // PrimaryLevel reaches 3, PrimaryIndex stops advancing here too.
                    if (PrimaryLevel < 3)
                    {
                        ScanFlags(obj, name);
                        if (!IsFlaggedRecord)
                        {
                            PrimaryLevel++;
                            ProcessRecord(obj, name, "");
                            return;

                        }
                        else if (IsFlaggedRecord && PrimaryIndex < 3)
                        {
                            PrimaryIndex++;
                            // Flagged records are walked under a different fixed name, which
                            // changes how ProcessRecord routes their members.
                            ProcessRecord(obj, UiText.qz, "");
                            return;
                        }
                    }
                }
                else if (name == UiText.ᤒᙃ && PrimaryIndex < 3)
                {
                    // This name advances PrimaryIndex without a flag scan, capped at 3 the same
                    // way.
                    PrimaryIndex++;
                    ProcessRecord(obj, name, "");
                    return;
                }
            }

            foreach (JsonObjectMember objectMember in obj)
            {
                switch (objectMember.ValueKind)
                {
                    case EnumJsonValueKind.IsJsonObject:
                        ProcessObject2(objectMember.Value as JsonObject, objectMember.Name, name);
                        break;

                    case EnumJsonValueKind.IsJsonArray:
                        if (objectMember.Name == UiText.ᤔᙃ)
                        {
                            // An array under this member name is walked as a list, whatever the
                            // enclosing name.
                            ProcessArray2(objectMember.Value as JsonArray, objectMember.Name, true, "");
                        }
                        else if (name == UiText.ᤖᙃ)
                        {
                            ProcessArray2(objectMember.Value as JsonArray, objectMember.Name, false, name);
                        }
                        else if (name == UiText.ᤀᙃ)
                        {
                            // Here the whole array is passed as its ToString text rather than
                            // walked element by element.
                            ApplyGroupedField(objectMember.Name, objectMember.Value.ToString());
                        }
                        else
                        {
                            ProcessArray2(objectMember.Value as JsonArray, objectMember.Name, false, "");
                        }

                        break;

                    case EnumJsonValueKind.IsString:
                        // Strings route by the enclosing names: to the level-indexed entry for
                        // unflagged records, to the index-grouped entry when the name or parent
                        // matches, and otherwise to the scalar fields keyed by the member name.
                        if (name == UiText.ᤚᙃ && !IsFlaggedRecord)
                        {
                            ApplyIndexedField(objectMember.Name, objectMember.Value.ToString());
                        }
                        else if (name == UiText.ᤙᙃ || parent == UiText.ᤞᙃ)
                        {
                            ApplyGroupedField(objectMember.Name, objectMember.Value.ToString());
                        }
                        else
                        {
                            ApplyScalarField(objectMember.Name, objectMember.Value.ToString(), false);
                        }
                        break;

                    case EnumJsonValueKind.IsInt:
                        ApplyScalarField(objectMember.Name, objectMember.Value.ToString(), false);
                        break;

                    case EnumJsonValueKind.IsBoolean:
                        if (name == UiText.rd)
                        {
                            ApplyIndexedField(objectMember.Name, objectMember.Value.ToString());
                        }
                        else if (name == UiText.rf)
                        {
                            ApplyGroupedField(objectMember.Name, objectMember.Value.ToString());
                        }
                        else
                        {
                            ApplyScalarField(objectMember.Name, objectMember.Value.ToString(), false);
                        }
                        break;

                    case EnumJsonValueKind.IsNull:
                        break;
                }
            }
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Converts the buffered year and month numbers into text for the current entry, then always
    /// resets all four buffers to -1, the value meaning not seen. Unflagged records get the start
    /// and end as month name plus year and, when all four numbers are known, a span from
    /// FormatSpan. Flagged records get the start with a suffix and a span measured up to today's
    /// UTC date. Calling it twice in a row writes nothing the second time.
    /// </summary>
    private void FlushPendingRange()
    {
        try
        {
            if (!IsFlaggedRecord)
            {
                if (!IsFlaggedRecord && startMonth > -1 && startYear > -1)
                {
                    // Month numbers are 1-based: month 3 reads monthNames[2], and month 0 is
                    // clamped to monthNames[0] rather than indexing -1.
                    ApplyIndexedField(UiText.rh, monthNames[startMonth > 0 ? startMonth - 1 : 0] + " " + startYear.ToString());
                }
                if (!IsFlaggedRecord && endMonth > -1 && endYear > -1)
                {
                    ApplyIndexedField(UiText.rj, monthNames[endMonth > 0 ? endMonth - 1 : 0] + " " + endYear.ToString());
                }
                if (!IsFlaggedRecord && startMonth > -1 && startYear > -1 && endMonth > -1 && endYear > -1)
                {
                    ApplyIndexedField(UiText.rl, FormatSpan(startYear, startMonth, endYear, endMonth));
                }
            }
            else if (startMonth > -1 && startYear > -1)
            {
                // A flagged record takes no end date from the buffers; its span runs from the
                // start to the current UTC month.
                ApplyGroupedField(UiText.rn, monthNames[startMonth > 0 ? startMonth - 1 : 0] + " " + startYear.ToString() + UiText.rp);
                DateTime today = DateTime.UtcNow.Date;
                ApplyGroupedField(UiText.rr, FormatSpan(startYear, startMonth, today.Year, today.Month));
            }
        }
        catch
        {
            startMonth = -1;
            startYear = -1;
            endMonth = -1;
            endYear = -1;
        }
        // The reset runs after both the normal path and the catch, so stale numbers never reach
        // the next record.
        startMonth = -1;
        startYear = -1;
        endMonth = -1;
        endYear = -1;
    }

    /// <summary>
    /// Walks one record and writes its fields into the entry selected by PrimaryLevel or
    /// PrimaryIndex, so those counters and IsFlaggedRecord must already be set by ProcessObject2.
    /// Unlike ProcessObject2, it follows nested objects only under six listed member names and
    /// passes its own name as their parent. Year and month numbers found below are buffered and
    /// later written by FlushPendingRange.
    /// </summary>
    private void ProcessRecord(JsonObject obj, string name, string parent = "")
    {
        try
        {
            // These locals pair a name member with a value member of the same object; they reset
            // on each call, so a pair split across two objects is never matched.
            string fieldValue = "";
            string fieldName = "";
            if (name == UiText.rt || name == UiText.rv)
            {
                // Any range still buffered is written with the current counters and cleared, so
                // this record starts with empty date buffers.
                FlushPendingRange();
                // Taking a snapshot of LastCheckTicks before ProcessRevisionEntry lets the check
                // below see whether it still holds the same value afterwards; a flagged record for
                // which it is unchanged is not walked further.
                LastSeenTicks = LastCheckTicks;
                // Once both counters are past 3, no entry of either kind is left, so the record is
                // not walked; the later checks stop when the counter for this record's own kind is
                // past 3.
                if (PrimaryLevel > 3 && PrimaryIndex > 3)
                    return;
                ProcessRevisionEntry(obj, name);
                if (IsFlaggedRecord && PrimaryIndex > 3)
                    return;
                if (IsFlaggedRecord && LastSeenTicks == LastCheckTicks)
                    return;
                if (!IsFlaggedRecord && PrimaryLevel > 3)
                    return;
            }

            foreach (JsonObjectMember objectMember in obj)
            {
                switch (objectMember.ValueKind)
                {
                    case EnumJsonValueKind.IsJsonObject:
                        if (objectMember.Name == UiText.rx || objectMember.Name == UiText.rz || objectMember.Name == UiText.sb ||
                            objectMember.Name == UiText.sd || objectMember.Name == UiText.sf || objectMember.Name == UiText.ᥘᙃ)
                        {
                            ProcessRecord(objectMember.Value as JsonObject, objectMember.Name, name);
                        }
                        break;

                    case EnumJsonValueKind.IsJsonArray:
                        if (objectMember.Name == UiText.si)
                        {
                            ProcessArray2(objectMember.Value as JsonArray, objectMember.Name, true, "");
                        }
                        else if (name == UiText.sj && !IsFlaggedRecord)
                        {
                            ProcessArray2(objectMember.Value as JsonArray, objectMember.Name, false, name);
                        }
                        else if ((name == UiText.ᥒᙃ && !IsFlaggedRecord) || name == UiText.ᥔᙃ)
                        {
                            ApplyGroupedField(objectMember.Name, objectMember.Value.ToString());
                        }
                        else
                        {
                            ProcessArray2(objectMember.Value as JsonArray, objectMember.Name, false, "");
                        }

                        break;

                    case EnumJsonValueKind.IsString:
                        if (name == UiText.ᥖᙃ)
                        {
                            ApplyPrefixedValue(objectMember.Name, objectMember.Value.ToString());
                        }
                        else if (name == UiText.sk && !IsFlaggedRecord)
                        {
                            ApplyIndexedField(objectMember.Name, objectMember.Value.ToString());
                        }
                        else if ((name == UiText.ᥚᙃ || name == UiText.ᥙᙃ) && IsFlaggedRecord)
                        {
                            ApplyGroupedField(objectMember.Name, objectMember.Value.ToString());
                        }
                        else if (name == UiText.ᥞᙃ)
                        {
                            // The pair is applied once both members are seen, in either order, and
                            // the lower-cased name becomes the key: members with name "AB" and
                            // value "x" call ApplyScalarField("ab", "x"). The pair is then cleared
                            // for the next one.
                            if (objectMember.Name == UiText.ᥠᙃ)
                            {
                                fieldValue = objectMember.Value.ToString();
                            }
                            if (objectMember.Name == UiText.ᥢᙃ)
                            {
                                fieldName = objectMember.Value.ToString().ToLower();
                            }
                            if (fieldValue != "" && fieldName != "")
                            {
                                ApplyScalarField(fieldName, fieldValue, false);
                                fieldName = "";
                                fieldValue = "";
                            }
                        }
                        else if (name == UiText.ᥤᙃ && objectMember.Name == UiText.ᥦᙃ)
                        {
                            // Here the enclosing object's name, not the member's, is used as the
                            // key, so only this one member of the object reaches that field.
                            ApplyScalarField(name, objectMember.Value.ToString(), false);
                        }
                        else if (name == UiText.ᥨᙃ && objectMember.Name == UiText.ᥪᙃ)
                        {
                            ApplyScalarField(name, objectMember.Value.ToString(), false);
                        }
                        else
                        {
                            ApplyScalarField(objectMember.Name, objectMember.Value.ToString(), false);
                        }
                        break;

                    case EnumJsonValueKind.IsInt:


                        if (name == UiText.ᥬᙃ && parent == UiText.sm && objectMember.Name == UiText.ᥰᙃ)
                        {
                            ApplyPrefixedValue(UiText.ᥲᙃ, objectMember.Value.ToString());
                        }
                        else if (name == UiText.ᙂᙄ && parent == UiText.ᙄᙄ && objectMember.Name == UiText.ᙆᙄ)
                        {
                            ApplyPrefixedValue(UiText.ᙈᙄ, objectMember.Value.ToString());
                        }
                        else if (objectMember.Name == UiText.ᙊᙄ || objectMember.Name == UiText.ᙘᙄ)
                        {
                            ApplyScalarField(objectMember.Name, objectMember.Value.ToString(), false);
                        }
                        else if (objectMember.Name == UiText.ᙎᙄ)
                        {
                            // This member goes to FormatUnixDate instead of a field setter.
                            FormatUnixDate(objectMember.Value.ToString());
                        }
                        else if (objectMember.Name == UiText.ᙾᙄ)
                        {
                            ApplyScalarField(objectMember.Name, objectMember.Value.ToString(), false);
                        }
                        else if (parent == UiText.ᙒᙄ && name == UiText.ᙔᙄ)
                        {
                            if (objectMember.Name == UiText.ᙖᙄ)
                            {
                                // The start year and month are only buffered here and reach a
                                // field when FlushPendingRange runs. Convert.ToInt32 throws for
                                // values beyond Int32; the catch swallows this and ends the walk
                                // of this record.
                                startYear = Convert.ToInt32(objectMember.Value.ToString());
                            }
                            else if (objectMember.Name == UiText.ᙀᙄ)
                            {
                                startMonth = Convert.ToInt32(objectMember.Value.ToString());
                            }
                        }
                        else if (parent == UiText.ᙚᙄ && objectMember.Name == UiText.ᙙᙄ)
                        {
                            ApplyGroupedField(objectMember.Name, objectMember.Value.ToString());
                        }
                        else if (parent == UiText.ᙞᙄ && objectMember.Name == UiText.ᙠᙄ)
                        {
                            ApplyIndexedField(objectMember.Name, objectMember.Value.ToString());
                        }
                        else if (parent == UiText.ᙢᙄ && name == UiText.ᙤᙄ)
                        {
                            if (objectMember.Name == UiText.ᙦᙄ)
                            {
                                startYear = Convert.ToInt32(objectMember.Value.ToString());
                            }
                            else if (objectMember.Name == UiText.ᙨᙄ)
                            {
                                startMonth = Convert.ToInt32(objectMember.Value.ToString());
                            }

                        }
                        else if (parent == UiText.ᙪᙄ && name == UiText.ᙬᙄ)
                        {
                            if (objectMember.Name == UiText.so)
                            {
                                // End year and month fill the end buffers, which FlushPendingRange
                                // reads only for unflagged records.
                                endYear = Convert.ToInt32(objectMember.Value.ToString());
                            }
                            else if (objectMember.Name == UiText.ᙰᙄ)
                            {
                                endMonth = Convert.ToInt32(objectMember.Value.ToString());
                            }
                        }
                        break;


                    case EnumJsonValueKind.IsBoolean:
                        break;

                    case EnumJsonValueKind.IsNull:
                        break;


                }
            }

            // Records under these names flush their own collected dates on exit, while the
            // counters still point at their entry.
            if (name == UiText.ᙲᙄ || name == UiText.ᝂᙄ)
            {
                FlushPendingRange();
            }
        }


        catch (Exception)
        {

        }

    }
}
