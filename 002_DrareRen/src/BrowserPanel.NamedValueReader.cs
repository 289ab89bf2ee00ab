using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using CefSharp;
using CefSharp.WinForms;
using System.Security.Cryptography;
using JsonTool;
using Microsoft.VisualBasic;

public partial class BrowserPanel : UserControl
{
    private void ReadSettingsObject(JsonObject json, string parentName, string prefix = "")
    {
        try
        {
            foreach (JsonObjectMember member in json)
            {
                switch (member.ValueKind)
                {
                    case EnumJsonValueKind.Array:
                        if (member.Name == "content_restrictions")
                        {
                            ReadArray((JsonArray)member.Value, member.Name, true);
                        }
                        else
                        {
                            ReadArray((JsonArray)member.Value, member.Name);
                        }
                        break;
                    case EnumJsonValueKind.String:
                        {
                            if (parentName == "metadata" && (member.Name == "targetUrl" || member.Name == "$id"))
                            {
                                AssignField(member.Name, member.Value.ToString());
                            }

                            if (parentName == "linkedInMemberResolutionResult" && member.Name == "name")
                            {
                                Keyword = member.Value.ToString().Replace("\u00A0", "").Replace("\u200B", "");
                                if (CleanedCode == "")
                                {
                                    CleanedCode = Keyword;
                                }
                                return;
                            }
                        };
                        break;
                    case EnumJsonValueKind.Integer:
                        if (parentName == "$recipeTypes" && member.Name == "$type" || member.Name == "companyResolutionResult")
                        {
                            AssignField(member.Name, member.Value.ToString());
                        }
                        break;
                    case EnumJsonValueKind.Boolean:
                        AssignField(member.Name, member.Value.ToString());
                        break;
                    default: break;
                }
            }
        }
        catch (Exception)
        {
        }
    }

    private void ReadNestedObject(JsonObject json, string parentName, int kind = 0, string entryKey = "", int count = 0)
    {
        try
        {
            if (json == null)
            {
                return;
            }
            string subLocale = "";
            foreach (JsonObjectMember member in json)
            {
                switch (member.ValueKind)
                {
                    case EnumJsonValueKind.Object:
                        if (member.Name == "*elements" || member.Name == "*miniProfile")
                        {
                            ReadSettingsObject((JsonObject)member.Value, member.Name);
                        }
                        break;
                    case EnumJsonValueKind.Array:
                        ReadArray((JsonArray)member.Value, member.Name, false, kind);
                        break;
                    case EnumJsonValueKind.String:
                        {
                            if (kind == 8 && member.Name == "title")
                            {
                                AssignField(member.Name, member.Value.ToString());
                            }
                            else if (kind == 9 && member.Name == "subLocale")
                            {
                                subLocale = member.Value.ToString();
                            }
                            else if (kind == 9 && member.Name == "language")
                            {
                                AssignField("worksAtCompanyAndOccupation", "At " + subLocale + " in " + member.Value.ToString() + " language");
                            }
                            else if (kind == 11 && member.Name == "companyName")
                            {
                                AssignField("worksAtCompanyName", "Previously at " + member.Value.ToString() + " company");
                            }
                            else if (kind == 12 && member.Name == "companyUrn")
                            {
                                AssignField("linkedInCompanyUrl", member.Value.ToString());
                            }
                            else if (kind == 10 && member.Name == "$recipeType")
                            {
                                AssignField(member.Name, member.Value.ToString());
                            }
                            else if (kind == 7 && member.Name == "trackingIdAsString")
                            {
                                AssignField("trackingId", member.Value.ToString());
                            }
                            else
                            {
                                if ((kind == 4 || kind == 6) && (member.Name == "$id" || member.Name == "locationName" || member.Name == "firstName" || member.Name == "lastName"))
                                {
                                    ApplyEntryValue2(member.Name, member.Value.ToString(), entryKey, count);
                                }
                                else if (kind == 1 && member.Name == "$anti_abuse_metadata")
                                {
                                    AssignField(member.Name, member.Value.ToString());
                                }
                                else if (kind == 2)
                                {
                                    AssignField(member.Name, member.Value.ToString());
                                }
                                else if (kind == 3 || (kind == 6 && count > 0 && entryKey != ""))
                                {
                                    ApplyItemField(member.Name, member.Value.ToString(), entryKey, count);
                                }
                            }
                        };
                        break;
                    case EnumJsonValueKind.Integer:
                        {
                            if (kind == 6 && count > 2)
                            {
                                ApplyEntryValue2(member.Name, member.Value.ToString(), entryKey, count);
                            }
                            else if (kind == 3 || (kind == 6 && count > 0 && entryKey != ""))
                            {
                                ApplyItemField(member.Name, member.Value.ToString(), entryKey, count);
                            }
                        };
                        break;
                    default: break;
                }
            }
        }
        catch (Exception)
        {
        }
    }
    private void ApplyNamedValue(String name, String value, bool restricted = false)
    {
        try
        {
            if (String.IsNullOrEmpty(value))
            {
                return;
            }
            switch (name)
            {
                case "$id":
                    {
                        ProjectText = Keyword = value.ToString().Replace("urn:li:fsd_miniProfile:", "").Replace("urn:li:fsd_profile:", "").Replace("urn:li:member:", "");
                    };
                    break;
                case "address":
                    {
                        Authors += Authors == "" ? value : ", " + value;
                    };
                    break;
                case "firstName":
                    ProfileLink = value.ToLower().Contains("redacted") ? value : "firstName" + value;
                    break;
                case "locationName":
                    {
                        if (Authors == "")
                        {
                            Authors = value;
                        }
                    };
                    break;
                case "vectorImage":
                    {
                        if (CompletionMarker == "")
                        {
                            CompletionMarker = value;
                        }
                    };
                    break;
                case "nonEntityProfilePictureUrl":
                    {
                        if (ErrorMarker == "")
                        {
                            ErrorMarker = value;
                        }
                    };
                    break;
                case "title":
                    {
                        if (Keywords != "" && !Keywords.Contains(value))
                        {
                            Keywords += ",";
                            Keywords += value;
                        }
                        else if (Keywords == "")
                        {
                            Keywords = value;
                        }
                    };
                    break;
                case "trackingId":
                    {
                        CanonicalUrl = value.Trim();
                    };
                    break;
                case "companyName":
                    {
                        if (Keywords != "" && !Keywords.Contains(value))
                        {
                            Keywords += "|";
                            Keywords += value;
                        }
                        else if (Keywords == "")
                        {
                            Keywords = value;
                        }
                    };
                    break;
                case "occupation":
                    {
                        if (Keywords != "" && !Keywords.Contains(value))
                        {
                            Keywords += "-";
                            Keywords += value;
                        }
                        else if (Keywords == "")
                        {
                            Keywords = value;
                        }
                    };
                    break;
                case "lastName":
                    {
                        if (AccountNumber == "")
                        {
                            AccountNumber = value;
                        }
                    };
                    break;
                case "$type":
                    Banner = value;
                    break;
                case "profilePicture":
                    {
                        if (AuthorEmail == "")
                        {
                            AuthorEmail = value;
                        }
                    };
                    break;
                case "industry":
                    {
                        if (DateText == "")
                        {
                            DateText = value;
                        }
                    };
                    break;
                case "$anti_abuse_metadata":
                    {
                        if (Aliases == "")
                        {
                            Aliases = value;
                        }
                    };
                    break;
                case "userAgent":
                    {
                        if (Categories2 != "" && !Categories2.Contains(value) && !value.Contains(Categories2))
                        {
                            Categories2 += Categories2 == "" ? value : ": " + value;
                        }
                        else if (Categories2 == "")
                        {
                            Categories2 = value;
                        }
                    };
                    break;
                case "remoteAddress":
                    {
                        if (Categories2 != "" && !Categories2.Contains(value) && !value.Contains(Categories2))
                        {
                            Categories2 += Categories2 == "" ? value : ", " + value;
                        }
                        else if (Categories2 == "")
                        {
                            Categories2 = value;
                        }
                    };
                    break;
                case "xRealIp":
                    {
                        if (Categories2 != "" && !Categories2.Contains(value) && !value.Contains(Categories2))
                        {
                            Categories2 += Categories2 == "" ? value : ", " + value;
                        }
                        else if (Categories2 == "")
                        {
                            Categories2 = value;
                        }
                    };
                    break;
                case "xClientIp":
                    {
                        if (Categories2 != "" && !Categories2.Contains(value) && !value.Contains(Categories2))
                        {
                            Categories2 += Categories2 == "" ? value : ", " + value;
                        }
                        else if (Categories2 == "")
                        {
                            Categories2 = value;
                        }
                    };
                    break;
                case "$recipeType":
                    {
                        if (Categories2 != "" && !Categories2.Contains(value) && !value.Contains(Categories2))
                        {
                            Categories2 += Categories2 == "" ? value : ", " + value;
                        }
                        else if (Categories2 == "")
                        {
                            Categories2 = value;
                        }
                    };
                    break;
                case "language":
                    {
                        AuthorText += AuthorText == "" ? value : " language: " + value;
                    };
                    break;
                case "$recipeTypes":
                    {
                        if (!Categories.Contains(value))
                        {
                            Categories += value;
                        }
                    };
                    break;
                case "companyResolutionResult":
                    {
                        if (CleanedCode == "")
                        {
                            CleanedCode = value;
                        }
                    };
                    break;
                case "subLocale":
                    ProfileKind = value;
                    break;
                case "regionCode":
                    {
                        if (Genre == "")
                        {
                            Genre = value;
                        }
                    };
                    break;
                case "header":
                    {
                        if (Edition == "")
                        {
                            Edition = value;
                        }
                    };
                    break;
                case "lastUpdated":
                    {
                        if (value.Contains("."))
                        {
                            Authors += Authors == "" ? value : ". " + value;
                        }
                    };
                    break;
                case "degree":
                    {
                        if (CompanyName == "")
                        {
                            CompanyName = value;
                        }
                    };
                    break;
            }
        }
        catch (Exception)
        {
        }
    }

    private void ApplyEntryValue2(String name, String value, string entryKey, int position = 0)
    {
        try
        {
            if (entryKey == "" || !Groups.ContainsKey(entryKey))
            {
                return;
            }
            DetailEntry entry = Groups[entryKey];
            switch (name)
            {
                case "worksAtCompanyAndOccupation":
                    {
                        entry.JobTitle = value;
                    };
                    break;
                case "worksAtCompanyName":
                    {
                        entry.FullName = value;
                    };
                    break;
                case "linkedInCompanyUrl":
                    {
                        entry.Employer = value;
                    };
                    break;
                case "month":
                    {
                        switch (position)
                        {
                            case 3:
                                entry.Age = Convert.ToInt32(value);
                                break;
                            case 4:
                                entry.Connections = Convert.ToInt32(value);
                                break;
                            default: break;
                        }
                    };
                    break;
            }
        }
        catch (Exception) { }
    }

    private bool TryReadKind(JsonObject json)
    {
        try
        {
            CountKind = 0;
            foreach (JsonObjectMember member in json)
            {
                switch (member.ValueKind)
                {
                    case EnumJsonValueKind.String:
                        {
                            if (member.Name == "$type" && member.Value.ToString() == "com.linkedin.voyager.dash.deco.search.SearchClusterCollection")
                            {
                                IsLoaded = true;
                                MatchKind = 1;
                            }
                            else if (member.Name == "$type" && member.Value.ToString() == "com.linkedin.voyager.dash.search.SearchDynamicFilter")
                            {
                                IsLoaded = true;
                                MatchKind = 2;
                            }
                            else if (member.Name == "$type" && member.Value.ToString() == "com.linkedin.voyager.dash.search.SearchFilterCluster")
                            {
                                IsLoaded = true;
                                MatchKind = 3;
                            }
                            else if (member.Name == "$type" && member.Value.ToString() == "com.linkedin.voyager.identity.shared.MiniCompanyUrn")
                            {
                                IsLoaded = true;
                                MatchKind = 13;
                            }
                            else if (member.Name == "$recipeType" && member.Value.ToString() == "com.linkedin.voyager.dash.deco.identity.profile.FullProfile-76")
                            {
                                IsLoaded = true;
                                MatchKind = 4;
                            }
                            else if (member.Name == "$type" && member.Value.ToString() == "com.linkedin.voyager.dash.search.SearchFilterValue")
                            {
                                IsLoaded = true;
                                MatchKind = 5;
                            }
                            else if (member.Name == "$type" && member.Value.ToString() == "com.linkedin.gem.entities.MemberDevice")
                            {
                                IsLoaded = true;
                                MatchKind = 6;
                            }
                            else if (member.Name == "$type" && member.Value.ToString() == "com.linkedin.restli.common.CollectionResponse")
                            {
                                IsLoaded = true;
                                MatchKind = 7;
                            }
                            else if (member.Name == "$recipeType" && member.Value.ToString() == "com.linkedin.voyager.dash.deco.organization.company.CompanyHovercard-11")
                            {
                                IsLoaded = true;
                                MatchKind = 8;
                            }
                            else if (member.Name == "$type" && member.Value.ToString() == "com.linkedin.voyager.dash.search.ConversationHubItemText")
                            {
                                IsLoaded = true;
                                MatchKind = 9;
                            }
                            else if (member.Name == "$type" && member.Value.ToString() == "com.linkedin.voyager.dash.deco.search.ConversationHubItemText")
                            {
                                IsLoaded = true;
                                MatchKind = 10;
                            }
                            else if (member.Name == "$type" && member.Value.ToString() == "com.linkedin.voyager.dash.identity.profile.PositionGroup")
                            {
                                IsLoaded = true;
                                MatchKind = 11;
                            }
                            else if (member.Name == "$type" && member.Value.ToString() == "com.linkedin.voyager.identity.shared.MiniCompany")
                            {
                                IsLoaded = true;
                                MatchKind = 12;
                            }
                            else if (member.Name == "key" || member.Name == "value")
                            {
                                if (member.Value.ToString().Contains(Keyword))
                                {
                                    if (member.Name == "key" && member.Value.ToString().Contains("urn:li:fsd_miniProfile"))
                                    {
                                        if (member.Value.ToString().Contains("urn:li:fsd_miniProfile:"))
                                        {
                                            CountKind = 1;
                                        }
                                        else if (member.Value.ToString().Contains("urn:li:fsd_miniProfile%3A"))
                                        {
                                            CountKind = 2;
                                        }
                                    }
                                    else if (member.Name == "href" && member.Value.ToString().Contains("urn%3Ali%3Aset%3AprofilePagePositionGroups"))
                                    {
                                        if (member.Value.ToString().Contains("miniProfileUrns:"))
                                        {
                                            CountKind = 3;
                                        }
                                        else if (member.Value.ToString().Contains("miniProfileUrns%3"))
                                        {
                                            CountKind = 4;
                                        }
                                    }
                                    HasKeywordMatch = true;
                                }
                            }
                            if (IsLoaded && HasKeywordMatch)
                            {
                                if (MatchKind == 3 || MatchKind == 6)
                                {
                                    CurrentIndexText = "";
                                    foreach (JsonObjectMember innerMember in json)
                                    {
                                        if (innerMember.Name == "entityUrn" && MatchKind == 3)
                                        {
                                            string[] parts = innerMember.Value.ToString().Replace(")", "").Split(',');
                                            if (parts.Length > 1)
                                            {
                                                CurrentIndexText = parts[1];
                                                AddEntry(CurrentIndexText);
                                            }
                                            break;
                                        }
                                        else if (innerMember.Name == "id" && MatchKind == 6 && CountKind > 0 && innerMember.Value.ToString().Contains("urn:li:fsd_profile") && !innerMember.Value.ToString().Contains("%3A"))
                                        {
                                            string[] parts2 = innerMember.Value.ToString().Replace(")", "").Split(',');
                                            if (parts2.Length > 1)
                                            {
                                                CurrentIndexText = parts2[1];
                                                AddEntry(CurrentIndexText);
                                            }
                                            break;
                                        }
                                        else if (innerMember.Name == "messengerConversationEntityUrn" && MatchKind == 6 && CountKind > 2 && innerMember.Value.ToString().Contains("profile%3A"))
                                        {
                                            string[] parts3 = innerMember.Value.ToString().Replace(")", "").Split(',');
                                            if (parts3.Length > 1)
                                            {
                                                CurrentIndexText = parts3[1];
                                                AddGroup(CurrentIndexText);
                                            }
                                            break;
                                        }
                                    }
                                }
                                if (MatchKind == 4)
                                {
                                    CurrentIndexText = "";
                                    foreach (JsonObjectMember innerMember in json)
                                    {
                                        if (innerMember.Name == "*miniProfile")
                                        {
                                            string[] parts = innerMember.Value.ToString().Replace(")", "").Split(',');
                                            if (parts.Length > 1)
                                            {
                                                CurrentIndexText = parts[1];
                                                AddGroup(CurrentIndexText);
                                            }
                                            break;
                                        }
                                        else if (innerMember.Name == "*profile")
                                        {
                                            string[] parts2 = innerMember.Value.ToString().Replace(")", "").Split(',');
                                            if (parts2.Length > 1)
                                            {
                                                CurrentIndexText = parts2[1];
                                                AddGroup(CurrentIndexText);
                                            }
                                            break;
                                        }
                                    }
                                }
                                return true;
                            }
                        };
                        break;
                    default: break;
                }
            }
        }
        catch (Exception)
        {
        }
        return false;
    }
    private void ReadArray(JsonArray array, String name, bool restricted = false, int kind = 0)
    {
        try
        {
            for (int index = array.Count - 1; index >= 0; index--)
            {
                object element = array[index];
                switch (JsonHelper.GetValueKind(element))
                {
                    case EnumJsonValueKind.Null: break;
                    case EnumJsonValueKind.Object:
                        {
                            HasKeywordMatch = false;
                            IsLoaded = false;
                            MatchKind = 0;
                            if (TryReadKind((JsonObject)element))
                            {
                                ParseJsonObject((JsonObject)element, name, MatchKind, CurrentIndexText, CountKind);
                            }
                        };
                        break;
                    case EnumJsonValueKind.Array: { ReadArray((JsonArray)element, index.ToString(), restricted); } break;
                    case EnumJsonValueKind.String:
                        if (element.ToString().Contains("urn:li:fsd_miniCompany"))
                        {
                            string[] parts = element.ToString().Replace(")", "").Split(',');
                            if (parts.Length > 1)
                            {
                                CurrentIndexText = parts[1];
                                AddEntry(CurrentIndexText);
                            }
                        }
                        else
                        {
                            ApplyNamedValue(name, element.ToString(), restricted);
                        }
                        break;
                    case EnumJsonValueKind.Integer: { ApplyNamedValue(name, element.ToString()); } break;
                    case EnumJsonValueKind.Boolean: ApplyNamedValue(name, element.ToString()); break;
                    default: break;
                }
            }
        }
        catch (Exception)
        {
        }
    }

    private void ReadRootObject(JsonObject json, string parentName, string prefix = "")
    {
        try
        {
            foreach (JsonObjectMember member in json)
            {
                switch (member.ValueKind)
                {
                    case EnumJsonValueKind.Array:
                        if (member.Name == "content_restrictions")
                        {
                            ReadArray((JsonArray)member.Value, member.Name, true);
                        }
                        else
                        {
                            ReadArray((JsonArray)member.Value, member.Name);
                        }
                        break;
                    case EnumJsonValueKind.String:
                        {
                            if (parentName == "metadata" && (member.Name == "targetUrl" || member.Name == "$id"))
                            {
                                ApplyNamedValue(member.Name, member.Value.ToString());
                            }
                            if (parentName == "linkedInMemberResolutionResult")
                            {
                                if (member.Name == "name" || member.Name == "publicIdentifier")
                                {
                                    Keyword = member.Value.ToString().Replace("\u00A0", "").Replace("\u200B", "").Replace("\u202C", "");
                                    return;
                                }
                            }
                        };
                        break;
                    case EnumJsonValueKind.Integer:
                        if (parentName == "$recipeTypes" && member.Name == "$type")
                        {
                            ApplyNamedValue(member.Name, member.Value.ToString());
                        }
                        break;
                    case EnumJsonValueKind.Boolean:
                        ApplyNamedValue(member.Name, member.Value.ToString());
                        break;
                    default: break;
                }
            }
        }
        catch (Exception)
        {
        }
    }
}
