using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JsonTool;

public partial class BrowserPanel : UserControl
{
    /// <summary>
    /// Parsing JSON object data
    /// </summary>
    void ParseJsonObject(JsonObject JSONObject, string Group_Name, int Relation_Level = 0, string Relation_Parent = "", int LTRType = 0)
    {
        try
        {
            string temp_Country = "";
            string temp_Location = "";
            foreach (JsonObjectMember JSONObjectMember in JSONObject)
            {
                switch (JSONObjectMember.ValueKind)
                {
                    case EnumJsonValueKind.Object: // object
                        {
                            if (JSONObjectMember.Name == UiText.ᙘᙇ || JSONObjectMember.Name == UiText.ᙎᙇ)
                            {
                                ReadRootObject(JSONObjectMember.Value as JsonObject, JSONObjectMember.Name, "");
                            }
                            else if (JSONObjectMember.Name == UiText.ᙾᙇ || JSONObjectMember.Name == UiText.ᙒᙇ || JSONObjectMember.Name == UiText.ᙔᙇ)
                            {
                                if (JSONObjectMember.Name == UiText.ᙖᙇ)
                                { ParseJsonObject(JSONObjectMember.Value as JsonObject, JSONObjectMember.Name, Relation_Level, Relation_Parent, 2); }
                                else if (JSONObjectMember.Name == UiText.ᙀᙇ)
                                { ParseJsonObject(JSONObjectMember.Value as JsonObject, JSONObjectMember.Name, Relation_Level, Relation_Parent, 1); }
                                else
                                { ParseJsonObject(JSONObjectMember.Value as JsonObject, JSONObjectMember.Name, Relation_Level, Relation_Parent, LTRType); }
                            }
                            break;
                        }
                    case EnumJsonValueKind.Array: // array
                        { ReadArray(JSONObjectMember.Value as JsonArray, JSONObjectMember.Name, false, Relation_Level); break; }
                    case EnumJsonValueKind.String: // string
                        {
                            if (Relation_Level == 8 && JSONObjectMember.Name == UiText.ᙚᙇ) { ApplyNamedValue(JSONObjectMember.Name, ((object)JSONObjectMember.Value).ToString(), false); }
                            else if (Relation_Level == 9 && JSONObjectMember.Name == UiText.ᙙᙇ) { temp_Country = ((object)JSONObjectMember.Value).ToString(); }
                            else if (Relation_Level == 9 && JSONObjectMember.Name == UiText.ᙞᙇ) { ApplyNamedValue(UiText.ᙠᙇ, UiText.ᙢᙇ + temp_Country + UiText.ᙤᙇ + ((object)JSONObjectMember.Value)?.ToString() + UiText.ᙦᙇ, false); }
                            else if (Relation_Level == 11 && JSONObjectMember.Name == UiText.ᙨᙇ) { ApplyNamedValue(UiText.ᙪᙇ, UiText.ᙬᙇ + ((object)JSONObjectMember.Value)?.ToString() + UiText.aka, false); }
                            else if (Relation_Level == 12 && JSONObjectMember.Name == UiText.ᙰᙇ) { ApplyNamedValue(UiText.ᙲᙇ, ((object)JSONObjectMember.Value).ToString(), false); }
                            else if (Relation_Level == 10 && JSONObjectMember.Name == UiText.ᝂᙇ) { ApplyNamedValue(JSONObjectMember.Name, ((object)JSONObjectMember.Value).ToString(), false); }
                            else if (Relation_Level == 7 && JSONObjectMember.Name == UiText.ᝄᙇ) { ApplyNamedValue(UiText.ᝆᙇ, ((object)JSONObjectMember.Value).ToString(), false); }
                            else
                            {
                                if ((Relation_Level == 4 || Relation_Level == 6) && (JSONObjectMember.Name == UiText.ᝈᙇ || JSONObjectMember.Name == UiText.ᝊᙇ || JSONObjectMember.Name == UiText.akc || JSONObjectMember.Name == UiText.ᝎᙇ))
                                { ApplyEntryValue2(JSONObjectMember.Name, ((object)JSONObjectMember.Value).ToString(), Relation_Parent, LTRType); }
                                else if (Relation_Level == 1 && JSONObjectMember.Name == UiText.akd)
                                { ApplyNamedValue(JSONObjectMember.Name, ((object)JSONObjectMember.Value).ToString(), false); }
                                else if (Relation_Level == 2)
                                {
                                    ApplyNamedValue(JSONObjectMember.Name, ((object)JSONObjectMember.Value).ToString(), false);
                                }
                                else if (Relation_Level == 3 || (Relation_Level == 6 && LTRType > 0 && Relation_Parent != ""))
                                {
                                    ApplyItemField(JSONObjectMember.Name, ((object)JSONObjectMember.Value).ToString(), Relation_Parent, LTRType);
                                }
                                else if (Relation_Level == 13 && JSONObjectMember.Name == UiText.akf)
                                {
                                    var tempLocation = ((object)JSONObjectMember.Value).ToString().Replace(")","").Split(',');
                                    if(tempLocation.Length > 1)
                                    {
                                        temp_Location = tempLocation[1];
                                    }
                                }
                            }
                            break;
                        }
                    case EnumJsonValueKind.Number:
                        {
                            if (Relation_Level == 4 && LTRType > 0)
                            {
                                if (UiText.akh == Group_Name)
                                { ApplyEntryValue2(JSONObjectMember.Name, ((object)JSONObjectMember.Value).ToString(), Relation_Parent, 4); }
                                else if (UiText.akj == Group_Name)
                                { ApplyEntryValue2(JSONObjectMember.Name, ((object)JSONObjectMember.Value).ToString(), Relation_Parent, 3); }
                            }
                            else if (Relation_Level == 6 && LTRType > 0)
                            { ApplyEntryValue2(JSONObjectMember.Name, ((object)JSONObjectMember.Value).ToString(), Relation_Parent, LTRType); }
                            else if ((Relation_Level == 3 || (Relation_Level == 6 && LTRType > 0 && Relation_Parent != "")))
                            {
                                ApplyItemField(JSONObjectMember.Name, ((object)JSONObjectMember.Value).ToString(), Relation_Parent, LTRType);
                            }
                            break;
                        }
                    case EnumJsonValueKind.True:
                        {
                            break;
                        }
                    case EnumJsonValueKind.False:
                        {
                            break;
                        }
                }
            }
            if (temp_Location != "" && CurrentIndexText != "")
            {
                ApplyItemField(UiText.ᝀᙇ, temp_Location, CurrentIndexText, 0);
            }
        }
        catch (System.Exception) { }
    }

    void ApplyItemField(string PropertyName, string Value, string RelationShipID, int Level = 0, bool AppendValue = false)
    {
        try
        {
            if (RelationShipID == "" || !Entries.ContainsKey(RelationShipID)) { return; }
            Entry entry = Entries[RelationShipID];

            if (PropertyName != null)
            {
                if (PropertyName == UiText.akm)
                {
                    entry.Headline = AppendValue ? entry.Headline + "[" + Value + "]" : Value;
                }
                else if (PropertyName == UiText.ako)
                {
                    if (Level == 1)
                    { entry.Month = Convert.ToInt32(Value); }
                    else
                    { entry.EndMonth = Convert.ToInt32(Value); }
                }
                else if (PropertyName == UiText.akq)
                {
                    if (String.IsNullOrEmpty(entry.Summary)) { entry.Summary = Value; }
                }
                else if (PropertyName == UiText.ᝠᙇ)
                {
                    entry.Location = Value;
                }
                else if (PropertyName == UiText.ᝢᙇ)
                {
                    entry.SortRank = Convert.ToInt32(Value);
                }
                else if (PropertyName == UiText.ᝤᙇ)
                {
                    if (String.IsNullOrEmpty(entry.Summary)) { entry.Summary = Value; }
                }
                else if (PropertyName == UiText.ᝦᙇ)
                {
                    if (Level == 1)
                    { entry.Year = Convert.ToInt32(Value); }
                    else
                    { entry.EndYear = Convert.ToInt32(Value); }
                }
                else if (PropertyName == UiText.ᝨᙇ)
                {
                    if (entry.Industry == "")
                    { entry.Industry = UiText.ឆᙇ + Value.Replace(UiText.ឈᙇ, "").Replace(UiText.ដᙇ, ""); }
                }
                else if (PropertyName == UiText.ᝪᙇ)
                {
                    entry.Month = Convert.ToInt32(Value);
                }
                else if (PropertyName == UiText.ᝬᙇ)
                {
                    if (entry.Industry == "")
                    { entry.Industry = Value.Contains(UiText.មᙇ) ? Value : UiText.ណᙇ + Value.Replace(UiText.akv, "").Replace(UiText.ធᙇ, ""); }
                }
                else if (PropertyName == UiText.ᝮᙇ)
                {
                    if (Value.Contains(UiText.បᙇ))
                    {
                        string[] strsplit = Value.Split('·');
                        entry.DateRange = AppendValue ? entry.DateRange + "[" + strsplit[0] + "]" : strsplit[0];
                        entry.Duration = AppendValue ? entry.Duration + "[" + strsplit[1] + "]" : strsplit[1];
                    }
                    else
                    { entry.DateRange = AppendValue ? entry.DateRange + "[" + Value + "]" : Value; }
                }
                else if (PropertyName == UiText.ᝰᙇ)
                {
                    entry.Company = AppendValue ? entry.Company + "[" + Value + "]" : Value;
                }
                else if (PropertyName == UiText.aku)
                {
                    entry.Year = Convert.ToInt32(Value);
                }
                else if (PropertyName == UiText.គᙇ)
                {
                    entry.EndYear = Convert.ToInt32(Value);
                }
                else if (PropertyName == UiText.ងᙇ)
                {
                    entry.EndMonth = Convert.ToInt32(Value);
                }
            }
        }
        catch (System.Exception) { };
    }

    void ApplyNameField(string PropertyName, string Value, string RelationShipID, int Level = 0)
    {
        try
        {
            if (RelationShipID == "" || !NameMap.ContainsKey(RelationShipID)) { return; }
            var tempNameEntry = NameMap[RelationShipID];

            if (PropertyName == UiText.ពᙇ)
            {
                if (String.IsNullOrEmpty(tempNameEntry.FirstName)) { tempNameEntry.FirstName = Value; }
            }
            else if (PropertyName == UiText.កᙇ)
            {
                if (String.IsNullOrEmpty(tempNameEntry.FirstName)) { tempNameEntry.FirstName = Value; }
            }
            else if (PropertyName == UiText.រᙇ)
            {
                tempNameEntry.MiddleName = UiText.ហᙇ + Value.Replace(UiText.អᙇ, "").Replace(UiText.ឤᙇ, "");
            }
            else if (PropertyName == UiText.យᙇ)
            {
                tempNameEntry.MiddleName = Value.Contains(UiText.ឦᙇ) ? Value.Replace(UiText.ឮᙇ, "") : UiText.ឨᙇ + Value.Replace(UiText.ឪᙇ, "").Replace(UiText.ឬᙇ, "");
            }
            else if (PropertyName == UiText.ឞᙇ)
            {
                tempNameEntry.LastName = Value;
            }
        }
        catch (System.Exception) { }
    }

    void EnsureNameEntry(string PropertyName)
    {
        try
        {
            if (PropertyName == "" || NameMap.ContainsKey(PropertyName)) { return; }
            NameEntry tempNameEntry = new NameEntry();
            NameMap.TryAdd(PropertyName, tempNameEntry);
        }
        catch (System.Exception) { };
    }

    void EnsureLinkEntry(string PropertyName)
    {
        try
        {
            if (PropertyName == "" || ExtraMap.ContainsKey(PropertyName)) { return; }
            ExtraRecord tempExtraRecord = new ExtraRecord();
            ExtraMap.TryAdd(PropertyName, tempExtraRecord);
        }
        catch (System.Exception) { };
    }

    void EnsureSummaryEntry(string PropertyName)
    {
        try
        {
            if (PropertyName == "" || ContactMap.ContainsKey(PropertyName)) { return; }
            ContactRecord tempContactRecord = new ContactRecord();
            ContactMap.TryAdd(PropertyName, tempContactRecord);
        }
        catch (System.Exception) { };
    }

    void EnsureTagEntry(string PropertyName)
    {
        try
        {
            if (PropertyName == "" || LinkMap.ContainsKey(PropertyName)) { return; }
            LinkRecord tempLinkRecord = new LinkRecord();
            LinkMap.TryAdd(PropertyName, tempLinkRecord);
        }
        catch (System.Exception) { };
    }

    void AddIndexName(int iValue)
    {
        try
        {
            LineCache.TryAdd(iValue, "");
        }
        catch (System.Exception) { };
    }

    void SetIndexName(string Value, int iValue)
    {
        try
        {
            if (!LineCache.ContainsKey(iValue)) { return; }
            LineCache[iValue] = Value;
        }
        catch { }
    }

    void ApplyDetailField(string PropertyName, string Value, string RelationShipID, int Level = 0)
    {
        try
        {
            if (RelationShipID == "" || !Groups.ContainsKey(RelationShipID)) { return; }
            DetailEntry tempDetailEntry = Groups[RelationShipID];

            if (PropertyName != null)
            {
                if (PropertyName == UiText.ឰᙇ)
                {
                    if (String.IsNullOrEmpty(tempDetailEntry.JobTitle)) { tempDetailEntry.JobTitle = Value; }
                }
                else if (PropertyName == UiText.ឲᙇ)
                {
                    tempDetailEntry.FullName = Value;
                }
                else if (PropertyName == UiText.aky)
                {
                    if (String.IsNullOrEmpty(tempDetailEntry.JobTitle)) { tempDetailEntry.JobTitle = Value; }
                }
                else if (PropertyName == UiText.ala)
                {
                    if (Level == 3)
                    { tempDetailEntry.Age = Convert.ToInt32(Value); }
                    else if (Level == 4)
                    { tempDetailEntry.Connections = Convert.ToInt32(Value); }
                }
                else if (PropertyName == UiText.alg)
                {
                    tempDetailEntry.Age = Convert.ToInt32(Value);
                }
                else if (PropertyName == UiText.ale)
                {
                    tempDetailEntry.Region = Value.Replace(UiText.alm, "");
                }
                else if (PropertyName == UiText.ali)
                {
                    tempDetailEntry.Education = Value;
                }
                else if (PropertyName == UiText.alc)
                {
                    tempDetailEntry.Employer = Value;
                }
                else if (PropertyName == UiText.alk)
                {
                    tempDetailEntry.Connections = Convert.ToInt32(Value);
                }
            }
        }
        catch (System.Exception) { }
    }

    void ApplySummaryField(string PropertyName, string Value, string RelationShipID, int Level = 0)
    {
        try
        {
            if (RelationShipID == "" || !ContactMap.ContainsKey(RelationShipID)) { return; }
            ContactRecord tempContactRecord = ContactMap[RelationShipID];

            if (PropertyName == UiText.alo)
            {
                if (String.IsNullOrEmpty(tempContactRecord.Phone)) { tempContactRecord.Phone = Value; }
            }
            else if (PropertyName == UiText.alq)
            {
                if (String.IsNullOrEmpty(tempContactRecord.Email)) { tempContactRecord.Email = Value; }
            }
            else if (PropertyName == UiText.alr)
            {
                tempContactRecord.Street = Value;
            }
            else if (PropertyName == UiText.alt)
            {
                tempContactRecord.ContactWebsite = Value;
            }
        }
        catch (System.Exception) { }
    }

    void ApplyTagField(string PropertyName, string Value, string RelationShipID, int Level = 0)
    {
        try
        {
            if (RelationShipID == "" || !LinkMap.ContainsKey(RelationShipID)) { return; }
            LinkRecord tempLinkRecord = LinkMap[RelationShipID];

            if (PropertyName == UiText.alv)
            {
                if (String.IsNullOrEmpty(tempLinkRecord.Url)) { tempLinkRecord.Url = Value; }
            }
            else if (PropertyName == UiText.alx)
            {
                if (String.IsNullOrEmpty(tempLinkRecord.LinkTitle)) { tempLinkRecord.LinkTitle = Value; }
            }
            else if (PropertyName == UiText.alz)
            {
                tempLinkRecord.Description = Value;
            }
        }
        catch (System.Exception) { }
    }

    void ApplyLinkField(string PropertyName, string Value, string RelationShipID, int Level = 0)
    {
        try
        {
            if (RelationShipID == "" || !ExtraMap.ContainsKey(RelationShipID)) { return; }
            ExtraRecord tempExtraRecord = ExtraMap[RelationShipID];

            if (PropertyName == UiText.amb)
            {
                if (String.IsNullOrEmpty(tempExtraRecord.Source)) { tempExtraRecord.Source = Value; }
            }
            else if (PropertyName == UiText.amd)
            {
                if (String.IsNullOrEmpty(tempExtraRecord.Source)) { tempExtraRecord.Source = Value; }
            }
            else if (PropertyName == UiText.amf)
            {
                tempExtraRecord.Target = Value;
            }
        }
        catch (System.Exception) { }
    }

    void ResolveDetailLinks()
    {
        foreach (KeyValuePair<string, DetailEntry> detailPair in Groups)
        {
            ExtraRecord linkedRecord;
            if (!String.IsNullOrEmpty(detailPair.Value.Region) && String.IsNullOrEmpty(detailPair.Value.JobTitle) && ExtraMap.TryGetValue(detailPair.Value.Region, out linkedRecord) && linkedRecord != null)
            {
                detailPair.Value.JobTitle = linkedRecord.Source;
            }
        }
    }

    void ResolveItemNames()
    {
        foreach (KeyValuePair<string, Entry> entryPair in Entries)
        {
            if (!String.IsNullOrEmpty(entryPair.Value.Summary) && String.IsNullOrEmpty(entryPair.Value.Industry))
            {
                foreach (KeyValuePair<string, NameEntry> namePair in NameMap)
                {
                    if (namePair.Value.FirstName.Trim().ToLower() == entryPair.Value.Summary.Trim().ToLower())
                    {
                        entryPair.Value.Industry = namePair.Value.MiddleName;
                        break;
                    }
                }
            }
        }
    }
}
