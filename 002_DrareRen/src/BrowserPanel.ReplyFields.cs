/*
 * Turns labelled values from the site's JSON replies into the panel's profile fields, and sorts
 * each reply into a numbered kind. ProcessJsonNode walks the top-level string members of one reply
 * object and sets the shared IsLoaded, MatchKind, HasKeywordMatch and CountKind fields. It then
 * hands the value it extracted to one of the panel's group, link, summary, tag, index or name
 * helpers. ApplyField stores one label and value pair into the matching field: some fields keep
 * their first value, some collect values, and some are overwritten. ContainsKeywordData reports
 * whether an object's marker member mentions the current Keyword. All three rely on Keyword being
 * set beforehand and swallow any exception they meet.
 */
using JsonTool;
using System;
using System.Windows.Forms;

public partial class BrowserPanel : UserControl
{
    /// <summary>
    /// Routes value v to a panel field chosen by label t, compared against UiText constants. Only
    /// the first matching branch runs, and a label that matches no branch is ignored. The edu
    /// argument is not read.
    /// </summary>
    private void ApplyField(string t, string v, bool edu = false)
    {
        try
        {
            // An empty or null value never changes a field, so a blank member cannot erase data
            // already gathered.
            if (String.IsNullOrEmpty(v))
                return;
            // Nothing is stored until a Keyword is set, so fields stay empty for replies seen
            // before a search term exists.
            if (Keyword == "")
                return;
            // Authors collects every value for this label, joined with the UiText.ᥰᙇ separator.
            // There is no duplicate check, so the same name sent twice appears twice.
            if (t == UiText.aoo)
            {
                Authors += Authors == "" ? v : UiText.ᥰᙇ + v;
            }
            else if (t == UiText.aoq)
            {
                // If the lower-cased value already holds UiText.ᥲᙇ it is kept as is; otherwise
                // UiText.ᙂᙈ is put in front of it.
                ProfileLink = v.ToLower().Contains(UiText.ᥲᙇ) ? v : UiText.ᙂᙈ + v;
                // CleanedCode takes the raw value here on every call. The aow label below only
                // fills CleanedCode when it is still empty, so a value stored here is never
                // replaced by that label.
                CleanedCode = v;
            }
            else if (t == UiText.aou)
            {
                // A fallback for Authors that is used only while no author value has been stored
                // yet.
                if (Authors == "")
                    Authors = v;
            }
            else if (t == UiText.aoy)
            {
                if (CompletionMarker == "")
                    CompletionMarker = v;
            }
            else if (t == UiText.apc)
            {
                if (ErrorMarker == "")
                    ErrorMarker = v;
            }
            else if (t == UiText.apm)
            {
                // Adds each new value to Keywords once, using the UiText.ᙄᙈ separator. The apo and
                // ᥖᙇ labels do the same with their own separators. The Contains test is a
                // substring test, so "ab" is skipped when "abc" is already present.
                if (Keywords != "" && !Keywords.Contains(v))
                    Keywords = Keywords + UiText.ᙄᙈ + v;
                else if (Keywords == "")
                    Keywords = v;
            }
            else if (t == UiText.ᥒᙇ)
            {
                // Always overwritten, and trimmed, so the last canonical link seen wins.
                CanonicalUrl = v.Trim();
            }
            else if (t == UiText.ᥖᙇ)
            {
                if (Keywords != "" && !Keywords.Contains(v))
                    Keywords = Keywords + UiText.ᙆᙈ + v;
                else if (Keywords == "")
                    Keywords = v;
            }
            else if (t == UiText.apo)
            {
                if (Keywords != "" && !Keywords.Contains(v))
                    Keywords = Keywords + UiText.ᙈᙈ + v;
                else if (Keywords == "")
                    Keywords = v;
            }
            else if (t == UiText.ᥘᙇ)
            {
                // Keeps the longest value seen. With "12" stored, "1234" replaces it and "99" does
                // not.
                if (AccountNumber == "" || AccountNumber.Length < v.Length)
                    AccountNumber = v;
            }
            else if (t == UiText.aps)
            {
                Banner = v;
            }
            else if (t == UiText.ape)
            {
                if (AuthorEmail == "")
                    AuthorEmail = v;
            }
            else if (t == UiText.aos)
            {
                if (DateText == "")
                    DateText = v;
            }
            else if (t == UiText.ᥠᙇ)
            {
                if (Aliases == "")
                    Aliases = v;
            }
            else if (t == UiText.ᥢᙇ)
            {
                // When Categories2 is empty, v.Contains("") is true, so this test fails and the
                // line below fills the field instead. Once the field is filled, a value is added
                // only if neither string contains the other: "Java" is skipped when "Java, SQL" is
                // stored.
                if (!Categories2.Contains(v) && !v.Contains(Categories2))
                    Categories2 += Categories2 == "" ? v : UiText.ᙊᙈ + v;
                // Handles the first value for this label, which the containment test above always
                // turns away.
                if (Categories2 == "")
                    Categories2 = v;
            }
            else if (t == UiText.apu)
            {
                if (!Categories2.Contains(v) && !v.Contains(Categories2))
                    Categories2 += Categories2 == "" ? v : UiText.ᙘᙈ + v;
                if (Categories2 == "")
                    Categories2 = v;
            }
            else if (t == UiText.ᥦᙇ)
            {
                if (!Categories2.Contains(v) && !v.Contains(Categories2))
                    Categories2 += Categories2 == "" ? v : UiText.ᙎᙈ + v;
                if (Categories2 == "")
                    Categories2 = v;
            }
            else if (t == UiText.ᥨᙇ)
            {
                if (!Categories2.Contains(v) && !v.Contains(Categories2))
                    Categories2 += Categories2 == "" ? v : UiText.ᙾᙈ + v;
                if (Categories2 == "")
                    Categories2 = v;
            }
            else if (t == UiText.ᥚᙇ)
            {
                if (!Categories2.Contains(v) && !v.Contains(Categories2))
                    Categories2 += Categories2 == "" ? v : UiText.ᙒᙈ + v;
                if (Categories2 == "")
                    Categories2 = v;
            }
            else if (t == UiText.ᥙᙇ)
            {
                // Appends every value with its separator and does no duplicate check.
                AuthorText += AuthorText == "" ? v : UiText.ᙔᙈ + v;
            }
            else if (t == UiText.apa)
            {
                // Appends with no separator at all. A value already present as a substring is
                // dropped.
                if (!Categories.Contains(v))
                    Categories += v;
            }
            else if (t == UiText.ᥪᙇ)
            {
                // Wraps the value between UiText.ᙖᙈ and UiText.ᙀᙈ and appends it with no duplicate
                // check, so repeated calls repeat the entry.
                Categories = Categories + UiText.ᙖᙈ + v + UiText.ᙀᙈ;
            }
            else if (t == UiText.aow)
            {
                if (CleanedCode == "")
                    CleanedCode = v;
            }
            else if (t == UiText.apg)
            {
                if (Banner == "")
                    Banner = v;
            }
            else if (t == UiText.api)
            {
                ProfileKind = v;
            }
            else if (t == UiText.ᥬᙇ)
            {
                if (Genre == "")
                    Genre = v;
            }
            else if (t == UiText.ᥞᙇ)
            {
                if (Edition == "")
                    Edition = v;
            }
            else if (t == UiText.apw)
            {
                // The value is read as a 1-based index into KnownHosts: "3" picks KnownHosts[2]. A
                // non-numeric or out-of-range value throws, and the catch below leaves OriginUrl
                // as it was. New hosts are added after the existing ones, separated by a space.
                if (OriginUrl == "")
                    OriginUrl = KnownHosts[Convert.ToInt32(v) - 1];
                else if (!OriginUrl.Contains(KnownHosts[Convert.ToInt32(v) - 1]))
                    OriginUrl = OriginUrl + " " + KnownHosts[Convert.ToInt32(v) - 1];
            }
            else if (t == UiText.ᥤᙇ)
            {
                // Unlike the index-based label above, a literal host is put in front of the hosts
                // already stored, unless it is already contained there.
                if (OriginUrl == "")
                    OriginUrl = v;
                else if (!OriginUrl.Contains(v))
                    OriginUrl = v + " " + OriginUrl;
            }
            else if (t == UiText.apt)
            {
                // Only values containing a dot are treated as author entries; others are dropped.
                if (v.Contains("."))
                    Authors += Authors == "" ? v : UiText.ᙚᙈ + v;
            }
            else if (t == UiText.ᥔᙇ)
            {
                // First value wins. Any exception in the branches above is caught and discarded,
                // so one bad value never stops the caller.
                if (CompanyName == "")
                    CompanyName = v;
            }
        }
        catch (Exception ex) { ex.ToString(); }
    }

    /// <summary>
    /// Returns true as soon as a string member named UiText.ᙙᙈ contains Keyword. Members of other
    /// kinds are skipped, and nested objects are not searched. Any exception yields false.
    /// </summary>
    private bool ContainsKeywordData(JsonObject root)
    {
        try
        {
            foreach (JsonObjectMember child2 in root)
            {
                if (child2.ValueKind == EnumJsonValueKind.String)
                {
                    // With an empty Keyword, Contains("") is true, so any such member matches.
                    if (child2.Name == UiText.ᙙᙈ && child2.Value.ToString().Contains(Keyword))
                        return true;
                    else
                        continue;
                }
            }
        }
        catch
        {
        }

        return false;
    }

    /// <summary>
    /// Classifies one reply object and, when it is both loaded and keyword-matched, passes the
    /// value it extracted to a panel helper. It returns true when the reply was handled and false
    /// otherwise. IsLoaded, MatchKind and HasKeywordMatch are not reset here, so values left from
    /// an earlier call still count in the second phase.
    /// </summary>
    private bool ProcessJsonNode(JsonObject root)
    {
        // Holds the value pulled out of a recognised member. When several members match, the last
        // one wins.
        string mapped_value = "";
        // Records how mapped_value was pulled out (1, 2 or 16). Only the value 1 is acted on, and
        // only for MatchKind 3, 4 and 6.
        int isValue = -1;
        try
        {
            // CountKind is the only state cleared on every call. It is set again only when a
            // member's value contains Keyword.
            CountKind = 0;
            foreach (JsonObjectMember child in root)
            {
                // Only string-valued members count. Numbers, arrays and nested objects are passed
                // over.
                if (child.ValueKind == EnumJsonValueKind.String)
                {
                    // Every check below sits inside this name filter, so members with any other
                    // name are never classified.
                    if (child.Name == UiText.amh || child.Name == UiText.amj || child.Name == UiText.aml)
                    {
                        if (child.Name == UiText.amn && child.Value.ToString().Contains(UiText.amp) && child.Value.ToString().Contains(UiText.amr))
                        {
                            // Kinds 500 to 508 need both marker substrings in the value. They
                            // return true at once, skipping the rest of the members and the
                            // dispatch phase.
                            IsLoaded = true;
                            MatchKind = 500;
                            return true;
                        }
                        if (child.Name == UiText.ams && child.Value.ToString().Contains(UiText.amu) && child.Value.ToString().Contains(UiText.amw))
                        {
                            IsLoaded = true;
                            MatchKind = 501;
                            return true;
                        }
                        if (child.Name == UiText.amy && child.Value.ToString().Contains(UiText.ana) && child.Value.ToString().Contains(UiText.ane))
                        {
                            IsLoaded = true;
                            MatchKind = 502;
                            return true;
                        }
                        if (child.Name == UiText.ang && child.Value.ToString().Contains(UiText.ani) && child.Value.ToString().Contains(UiText.ᠾᙇ))
                        {
                            IsLoaded = true;
                            MatchKind = 503;
                            return true;
                        }
                        if (child.Name == UiText.anl && child.Value.ToString().Contains(UiText.ann) && child.Value.ToString().Contains(UiText.anp))
                        {
                            IsLoaded = true;
                            MatchKind = 504;
                            return true;
                        }
                        if (child.Name == UiText.anq && child.Value.ToString().Contains(UiText.ans) && child.Value.ToString().Contains(UiText.anu))
                        {
                            IsLoaded = true;
                            MatchKind = 505;
                            return true;
                        }
                        if (child.Name == UiText.anw && child.Value.ToString().Contains(UiText.ᠠᙇ) && child.Value.ToString().Contains(UiText.ᠢᙇ))
                        {
                            IsLoaded = true;
                            MatchKind = 506;
                            return true;
                        }
                        if (child.Name == UiText.ᠤᙇ && child.Value.ToString().Contains(UiText.ᠦᙇ) && child.Value.ToString().Contains(UiText.ᠨᙇ))
                        {
                            IsLoaded = true;
                            MatchKind = 507;
                            return true;
                        }
                        if (child.Name == UiText.ᠪᙇ && child.Value.ToString().Contains(UiText.ᠬᙇ) && child.Value.ToString().Contains(UiText.ᠮᙇ))
                        {
                            IsLoaded = true;
                            MatchKind = 508;
                            return true;
                        }
                        // Kinds 1, 70 and 71 do not end the loop. A later member can still
                        // overwrite MatchKind, so the last match decides which helper runs.
                        if (child.Name == UiText.ᠰᙇ)
                        {
                            if (child.Value.ToString() == UiText.ᠲᙇ || child.Value.ToString() == UiText.ᡂᙇ)
                            {
                                IsLoaded = true;
                                MatchKind = 1;
                            }
                        }
                        if (child.Name == UiText.ᡄᙇ)
                        {
                            if (child.Value.ToString() == UiText.ᡆᙇ || child.Value.ToString() == UiText.ᡈᙇ)
                            {
                                IsLoaded = true;
                                MatchKind = 70;
                            }
                        }
                        if (child.Name == UiText.ᡊᙇ)
                        {
                            if (child.Value.ToString() == UiText.ᡘᙇ || child.Value.ToString() == UiText.ᡎᙇ)
                            {
                                IsLoaded = true;
                                MatchKind = 71;
                            }
                        }
                        // Kinds 72 and 73 return true at once, before any value is extracted and
                        // without regard to HasKeywordMatch.
                        if (child.Name == UiText.anx)
                        {
                            if (child.Value.ToString() == UiText.ᡒᙇ || child.Value.ToString() == UiText.ᡔᙇ)
                            {
                                IsLoaded = true;
                                MatchKind = 72;
                                return true;
                            }
                        }
                        if (child.Name == UiText.ᡖᙇ)
                        {
                            if (child.Value.ToString() == UiText.ᡀᙇ || child.Value.ToString() == UiText.ᡚᙇ)
                            {
                                IsLoaded = true;
                                MatchKind = 73;
                                return true;
                            }
                        }
                        // For kinds 2, 3, 33, 13, 4, 14 and 5, continue moves to the next member,
                        // so the value-extraction checks further down are skipped for this member.
                        if (child.Name == UiText.ᡙᙇ)
                        {
                            if (child.Value.ToString() == UiText.ᡞᙇ || child.Value.ToString() == UiText.ᡠᙇ)
                            {
                                IsLoaded = true;
                                MatchKind = 2;
                                continue;
                            }
                        }
                        if (child.Name == UiText.ᡢᙇ)
                        {
                            if (child.Value.ToString() == UiText.ᡤᙇ || child.Value.ToString() == UiText.ᡦᙇ)
                            {
                                IsLoaded = true;
                                MatchKind = 3;
                                continue;
                            }
                        }
                        if (child.Name == UiText.ᡨᙇ)
                        {
                            if (child.Value.ToString() == UiText.ᡪᙇ || child.Value.ToString() == UiText.ᡬᙇ)
                            {
                                IsLoaded = true;
                                MatchKind = 33;
                                continue;
                            }
                        }
                        if (child.Name == UiText.ᡮᙇ)
                        {
                            if (child.Value.ToString() == UiText.ᡰᙇ || child.Value.ToString() == UiText.ᡲᙇ)
                            {
                                IsLoaded = true;
                                MatchKind = 13;
                                continue;
                            }
                        }
                        if (child.Name == UiText.ᢂᙇ)
                        {
                            if (child.Value.ToString() == UiText.ᢄᙇ || child.Value.ToString() == UiText.anz)
                            {
                                IsLoaded = true;
                                MatchKind = 4;
                                continue;
                            }
                        }
                        if (child.Name == UiText.ᢈᙇ)
                        {
                            if (child.Value.ToString() == UiText.ᢊᙇ || child.Value.ToString() == UiText.ᢘᙇ)
                            {
                                IsLoaded = true;
                                MatchKind = 14;
                                continue;
                            }
                        }
                        if (child.Name == UiText.ᢎᙇ)
                        {
                            if (child.Value.ToString() == UiText.ᢾᙇ || child.Value.ToString() == UiText.ᢒᙇ)
                            {
                                IsLoaded = true;
                                MatchKind = 5;
                                continue;
                            }
                        }
                        // These four cases form one if/else chain with the block below. When a
                        // member sets kind 6, 66 or 16, the kind 7 to 12 checks and value
                        // extraction are skipped for that member.
                        if (child.Name == UiText.ᢔᙇ && child.Value.ToString() == UiText.ᢖᙇ)
                        {
                            IsLoaded = true;
                            MatchKind = 6;
                        }
                        else if (child.Name == UiText.ᢀᙇ && child.Value.ToString() == UiText.ᢚᙇ)
                        {
                            // Kind 66 is the only kind that also marks the reply as
                            // keyword-matched on its own.
                            IsLoaded = true;
                            MatchKind = 66;
                            HasKeywordMatch = true;
                        }
                        else if (child.Name == UiText.ᢙᙇ && child.Value.ToString() == UiText.ᢞᙇ)
                        {
                            IsLoaded = true;
                            MatchKind = 66;
                            HasKeywordMatch = true;
                        }
                        else if (child.Name == UiText.ᢠᙇ && child.Value.ToString() == UiText.ᢢᙇ)
                        {
                            IsLoaded = true;
                            MatchKind = 16;
                        }
                        else
                        {
                            // Kinds 7 to 12 only record the kind. Nothing in the dispatch phase
                            // handles them, so they end in the cleared CurrentIndexText branch.
                            if (child.Name == UiText.ᢤᙇ)
                            {
                                if (child.Value.ToString() == UiText.ᢦᙇ || child.Value.ToString() == UiText.ᢨᙇ)
                                {
                                    IsLoaded = true;
                                    MatchKind = 7;
                                    continue;
                                }
                            }
                            if (child.Name == UiText.ᢪᙇ)
                            {
                                if (child.Value.ToString() == UiText.aod || child.Value.ToString() == UiText.aof)
                                {
                                    IsLoaded = true;
                                    MatchKind = 8;
                                    continue;
                                }
                            }
                            if (child.Name == UiText.ᢰᙇ)
                            {
                                if (child.Value.ToString() == UiText.ᢲᙇ || child.Value.ToString() == UiText.ᣂᙇ)
                                {
                                    IsLoaded = true;
                                    MatchKind = 9;
                                    continue;
                                }
                            }
                            if (child.Name == UiText.ᣄᙇ)
                            {
                                if (child.Value.ToString() == UiText.ᣆᙇ || child.Value.ToString() == UiText.ᣈᙇ)
                                {
                                    IsLoaded = true;
                                    MatchKind = 10;
                                    continue;
                                }
                            }
                            if (child.Name == UiText.ᣊᙇ)
                            {
                                if (child.Value.ToString() == UiText.ᣘᙇ || child.Value.ToString() == UiText.ᣎᙇ)
                                {
                                    IsLoaded = true;
                                    MatchKind = 11;
                                    continue;
                                }
                            }
                            if (child.Name == UiText.aog)
                            {
                                if (child.Value.ToString() == UiText.ᣒᙇ || child.Value.ToString() == UiText.ᣔᙇ)
                                {
                                    IsLoaded = true;
                                    MatchKind = 12;
                                    continue;
                                }
                            }
                            // Extraction branches: each one removes its UiText prefix and marks a
                            // keyword match. isValue records which form was found.
                            if (child.Name == UiText.ᣖᙇ && child.Value.ToString().Contains(UiText.ᣀᙇ))
                            {
                                mapped_value = child.Value.ToString().Replace(UiText.ᣚᙇ, "");
                                isValue = 1;
                                HasKeywordMatch = true;
                            }
                            else if (child.Name == UiText.ᣙᙇ && child.Value.ToString().Contains(UiText.ᣞᙇ))
                            {
                                // After the prefix and the parentheses are removed, the second
                                // comma-separated item is kept: "(12,34)" gives "34". A value with
                                // no comma throws here, which ends the member loop, though the
                                // dispatch phase still runs.
                                mapped_value = child.Value.ToString().Replace(UiText.ᣠᙇ, "").Replace("(", "").Replace(")", "").Split(',')[1];
                                isValue = 1;
                                HasKeywordMatch = true;
                            }
                            else if (child.Name == UiText.ᣢᙇ && child.Value.ToString().Contains(UiText.ᣤᙇ))
                            {
                                mapped_value = child.Value.ToString().Replace(UiText.ᣦᙇ, "").Replace("(", "").Replace(")", "").Split(',')[1];
                                isValue = 1;
                                HasKeywordMatch = true;
                            }
                            else if (child.Name == UiText.ᣨᙇ && child.Value.ToString().Contains(UiText.ᣪᙇ))
                            {
                                // isValue 16 and 2 are recorded, but the dispatch phase passes
                                // values on only for isValue 1. Kinds 14, 70, 71, 16 and 33 do not
                                // check isValue at all.
                                isValue = 16;
                                mapped_value = child.Value.ToString().Replace(UiText.ᣬᙇ, "");
                                HasKeywordMatch = true;
                            }
                            else if (child.Name == UiText.ᣮᙇ && child.Value.ToString().Contains(UiText.ᣰᙇ))
                            {
                                isValue = 2;
                                mapped_value = child.Value.ToString().Replace(UiText.ᣲᙇ, "").Replace("(", "").Replace(")", "").Split(',')[1];
                                HasKeywordMatch = true;
                            }
                            else if (child.Name == UiText.ᤂᙇ && child.Value.ToString().Contains(UiText.ᤄᙇ))
                            {
                                isValue = 1;
                                mapped_value = child.Value.ToString().Replace(UiText.ᤆᙇ, "").Replace("(", "").Replace(")", "").Split(',')[1];
                                HasKeywordMatch = true;
                            }
                            else if (child.Name == UiText.ᤈᙇ && child.Value.ToString().Contains(UiText.ᤊᙇ))
                            {
                                isValue = 2;
                                mapped_value = child.Value.ToString().Replace(UiText.ᤘᙇ, "");
                                HasKeywordMatch = true;
                            }
                            else if (child.Name == UiText.ᤎᙇ || child.Name == UiText.aoi)
                            {
                                // A member with this name counts as a keyword match only if its
                                // value contains Keyword. It may also set CountKind to 1, 2, 3 or
                                // 4 depending on which marker substring the value holds.
                                if (child.Value.ToString().Contains(Keyword))
                                {
                                    if (child.Name == UiText.ᤒᙇ && child.Value.ToString().Contains(UiText.ᤔᙇ))
                                    {
                                        // The first marker takes precedence, so a value holding
                                        // both markers gets CountKind 1, not 2.
                                        if (child.Value.ToString().Contains(UiText.ᤖᙇ))
                                            CountKind = 1;
                                        else if (child.Value.ToString().Contains(UiText.ᤀᙇ))
                                            CountKind = 2;
                                    }
                                    else if (child.Name == UiText.ᤚᙇ && child.Value.ToString().Contains(UiText.ᤙᙇ))
                                    {
                                        if (child.Value.ToString().Contains(UiText.ᤞᙇ))
                                            CountKind = 3;
                                        else if (child.Value.ToString().Contains(UiText.aom))
                                            CountKind = 4;
                                    }
                                    HasKeywordMatch = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex) { ex.ToString(); }
        // The dispatch phase runs even after the loop above threw, using whatever kind and value
        // were gathered up to that point.
        try
        {
            // Both flags must be set. A reply that only sets a kind, with no keyword evidence from
            // this or an earlier call, returns false.
            if (IsLoaded && HasKeywordMatch)
            {
                // Kinds 3, 4 and 6 add a group only when isValue is 1. Any other form falls
                // through to the checks below and ends with CurrentIndexText cleared and true
                // returned.
                if (MatchKind == 3 || MatchKind == 6 || MatchKind == 4)
                {
                    if (mapped_value != "")
                    {
                        CurrentIndexText = "";
                        if (isValue == 1)
                        {
                            // The assignment inside the argument leaves CurrentIndexText holding
                            // the value that was passed to AddGroup.
                            AddGroup(CurrentIndexText = mapped_value);
                            return true;
                        }
                    }
                }
                // Each of the following kinds hands mapped_value to its own Ensure helper and
                // returns true. An empty mapped_value skips them all.
                if (MatchKind == 14 && mapped_value != "")
                {
                    CurrentIndexText = "";
                    EnsureLinkEntry(CurrentIndexText = mapped_value);
                    return true;
                }
                if (MatchKind == 70 && mapped_value != "")
                {
                    CurrentIndexText = "";
                    EnsureSummaryEntry(CurrentIndexText = mapped_value);
                    return true;
                }
                if (MatchKind == 71 && mapped_value != "")
                {
                    CurrentIndexText = "";
                    EnsureTagEntry(CurrentIndexText = mapped_value);
                    return true;
                }
                // Kind 16 needs a numeric value.
                if (MatchKind == 16 && mapped_value != "")
                {
                    CurrentIndexText = "";
                    // CurrentIndexText is assigned before Convert.ToInt32 runs. For "abc" the
                    // conversion throws, the catch returns false, and CurrentIndexText keeps
                    // "abc".
                    AddIndexName(Convert.ToInt32(CurrentIndexText = mapped_value));
                    return true;
                }
                // The else below belongs only to this test. Every loaded, keyword-matched reply
                // that no branch above handled reaches it.
                if (MatchKind == 33 && mapped_value != "")
                {
                    CurrentIndexText = "";
                    EnsureNameEntry(CurrentIndexText = mapped_value);
                    return true;
                }
                else
                    CurrentIndexText = "";
                // Returns true even though no helper ran, so callers cannot tell a handled reply
                // from an unhandled one of a matched kind.
                return true;
            }
        }
        catch { }
        // Reached when the reply is not both loaded and keyword-matched, or when a helper or
        // conversion in the dispatch phase threw.
        return false;
    }
}
