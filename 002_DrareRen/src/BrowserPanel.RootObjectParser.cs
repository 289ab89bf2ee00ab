using System;

public partial class BrowserPanel : System.Windows.Forms.UserControl
{
    private void SetField(string key, string value)
    {
        try
        {
            if (key == null)
            {
                return;
            }

            if (key == UiText.ᥦᙂ)
            {
                switch (PrimaryIndex)
                {
                    case 1:
                        if (Slot1Headline == "") Slot1Headline = value;
                        break;
                    case 2:
                        if (Slot2Headline == "") Slot2Headline = value;
                        break;
                    case 3:
                        if (Slot3Headline == "") Slot3Headline = value;
                        break;
                }
            }
            else if (key == UiText.ᥨᙂ)
            {
                switch (PrimaryIndex)
                {
                    case 1:
                        if (Slot1Summary == "") Slot1Summary = value;
                        break;
                    case 2:
                        if (Slot2Summary == "") Slot2Summary = value;
                        break;
                    case 3:
                        if (Slot3Summary == "") Slot3Summary = value;
                        break;
                }
            }
            else if (key == UiText.ᥬᙂ)
            {
                string replaced = value.Replace(UiText.ᙂᙃ, UiText.ᙄᙃ);
                switch (PrimaryIndex)
                {
                    case 1:
                        Slot1Industry = replaced;
                        break;
                    case 2:
                        Slot2Industry = replaced;
                        break;
                    case 3:
                        Slot3Industry = replaced;
                        break;
                }
            }
            else if (key == UiText.ᥪᙂ)
            {
                switch (PrimaryIndex)
                {
                    case 1:
                        if (Slot1Location == "") Slot1Location = value;
                        break;
                    case 2:
                        if (Slot2Location == "") Slot2Location = value;
                        break;
                    case 3:
                        if (Slot3Location == "") Slot3Location = value;
                        break;
                }
            }
            else if (key == UiText.mp)
            {
                switch (PrimaryIndex)
                {
                    case 1:
                        if (Slot1Company == "") Slot1Company = value;
                        break;
                    case 2:
                        if (Slot2Company == "") Slot2Company = value;
                        break;
                    case 3:
                        if (Slot3Company == "") Slot3Company = value;
                        break;
                }
            }
            else if (key == UiText.ᥰᙂ)
            {
                switch (PrimaryIndex)
                {
                    case 1:
                        if (Slot1Dates == "") Slot1Dates = value;
                        break;
                    case 2:
                        if (Slot2Dates == "") Slot2Dates = value;
                        break;
                    case 3:
                        if (Slot3Dates == "") Slot3Dates = value;
                        break;
                }
            }
            else if (key == UiText.ᥲᙂ)
            {
                switch (PrimaryIndex)
                {
                    case 1:
                        if (Slot1Duration == "") Slot1Duration = value;
                        break;
                    case 2:
                        if (Slot2Duration == "") Slot2Duration = value;
                        break;
                    case 3:
                        if (Slot3Duration == "") Slot3Duration = value;
                        break;
                }
            }
        }
        catch (Exception)
        {
        }
    }

    private void SetDateField(string key, string value)
    {
        try
        {
            if (key == null)
            {
                return;
            }

            if (key == UiText.ᙆᙃ)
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
                }
            }
            else if (key == UiText.ᙈᙃ)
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
            else if (key == UiText.ᙘᙃ)
            {
                string replaced = value.Replace(UiText.ᙖᙃ, UiText.ᙀᙃ);
                switch (PrimaryLevel)
                {
                    case 1:
                        Column1Note = replaced;
                        break;
                    case 2:
                        Column2Note = replaced;
                        break;
                    case 3:
                        Column3Note = replaced;
                        break;
                }
            }
            else if (key == UiText.ᙎᙃ)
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
            else if (key == UiText.ᙾᙃ)
            {
                switch (PrimaryLevel)
                {
                    case 1:
                        Column1Label = Column1Label != "" ? value + UiText.ᙚᙃ + Column1Label : value;
                        break;
                    case 2:
                        Column2Label = Column2Label != "" ? value + UiText.ᙙᙃ + Column2Label : value;
                        break;
                    case 3:
                        Column3Label = Column3Label != "" ? value + UiText.ᙞᙃ + Column3Label : value;
                        break;
                }
            }
            else if (key == UiText.ᙒᙃ)
            {
                switch (PrimaryLevel)
                {
                    case 1:
                        Column1Label = Column1Label != "" ? Column1Label + UiText.ᙠᙃ + value : value;
                        break;
                    case 2:
                        Column2Label = Column2Label != "" ? Column2Label + UiText.ᙢᙃ + value : value;
                        break;
                    case 3:
                        Column3Label = Column3Label != "" ? Column3Label + UiText.ᙤᙃ + value : value;
                        break;
                }
            }
            else if (key == UiText.ᙔᙃ)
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
            else if (key == UiText.ᙊᙃ)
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
        }
        catch (Exception)
        {
        }
    }

    private void SetPrefixedField(string key, string value)
    {
        try
        {
            if (key == null)
            {
                return;
            }

            if (key == UiText.ᙦᙃ || key == UiText.ᙨᙃ)
            {
                ExportFormat = UiText.ᝂᙃ + value + UiText.ᝄᙃ;
            }
            else if (key == UiText.ᙬᙃ || key == UiText.ᙪᙃ)
            {
                linkOne = UiText.ᝆᙃ + value + UiText.ᝈᙃ;
            }
            else if (key == UiText.mr)
            {
                FooterText2 = UiText.ᝊᙃ + value + UiText.mt;
            }
            else if (key == UiText.ᙰᙃ)
            {
                FooterText = UiText.ᝎᙃ + value + UiText.mu;
            }
            else if (key == UiText.ᙲᙃ)
            {
                ParsedFieldSix = value + UiText.mw;
            }
        }
        catch (Exception)
        {
        }
    }

    private void DetectMarkerInArray(JsonTool.JsonArray array, string name)
    {
        try
        {
            for (int i = 0; i < array.Count; i++)
            {
                object item = array[i];
                if (JsonTool.JsonHelper.GetValueKind(item) == JsonTool.EnumJsonValueKind.Boolean
                    && name == UiText.my
                    && item.ToString().ToLower() == UiText.na)
                {
                    IsFlaggedRecord = true;
                }
            }
        }
        catch (Exception)
        {
        }
    }

    private void ScanObjectForMarkers(JsonTool.JsonObject obj, string name)
    {
        foreach (JsonTool.JsonObjectMember member in obj)
        {
            switch (member.ValueKind)
            {
                case JsonTool.EnumJsonValueKind.Object:
                    ScanObjectForMarkers(member.Value as JsonTool.JsonObject, member.Name);
                    break;
                case JsonTool.EnumJsonValueKind.Array:
                    if (name == UiText.ᝀᙃ)
                    {
                        DetectMarkerInArray(member.Value as JsonTool.JsonArray, member.Name);
                    }
                    break;
                case JsonTool.EnumJsonValueKind.Boolean:
                    if (member.Name == UiText.nd && member.Value.ToString().ToLower() == UiText.nf)
                    {
                        IsFlaggedRecord = true;
                    }
                    break;
                case JsonTool.EnumJsonValueKind.Number:
                    if (member.Name == UiText.nh)
                    {
                        LastCheckTicks = Convert.ToInt64(member.Value.ToString());
                    }
                    break;
            }
        }
    }

    private void ProcessRevisionEntry(JsonTool.JsonObject obj, string name)
    {
        if (name != UiText.ᝠᙃ && name != UiText.ᝢᙃ)
        {
            return;
        }

        IsFlaggedRecord = false;
        ScanObjectForMarkers(obj, name);
        if (!IsFlaggedRecord)
        {
            PrimaryLevel++;
            return;
        }

        if (IsFlaggedRecord && LastSeenTicks != LastCheckTicks)
        {
            PrimaryIndex++;
        }
    }

    private void ProcessArray(JsonTool.JsonArray array, string name, bool flag = false, string parent = "")
    {
        try
        {
            for (int i = 0; i < array.Count; i++)
            {
                object item = array[i];
                switch (JsonTool.JsonHelper.GetValueKind(item))
                {
                    case JsonTool.EnumJsonValueKind.Null:
                        break;
                    case JsonTool.EnumJsonValueKind.Object:
                        if (name == UiText.ᝤᙃ)
                        {
                            outputBuffer += UiText.ᝦᙃ;
                            linkOne = "";
                            ExportFormat = "";
                            FooterText = "";
                            ParsedFieldSix = "";
                            FooterText2 = "";
                        }
                        ProcessObject(item as JsonTool.JsonObject, name, "");
                        if (name == UiText.ᝨᙃ)
                        {
                            outputBuffer = outputBuffer + ExportFormat + linkOne + FooterText2 + FooterText + ParsedFieldSix + UiText.ᝪᙃ;
                        }
                        break;
                    case JsonTool.EnumJsonValueKind.Array:
                        ProcessArray(item as JsonTool.JsonArray, i.ToString(), flag, "");
                        break;
                    case JsonTool.EnumJsonValueKind.String:
                        if (name == UiText.ᝬᙃ)
                        {
                            SetPrefixedField(UiText.ᝮᙃ, item.ToString());
                        }
                        else
                        {
                            AssignTextValue(name, item.ToString(), flag);
                        }
                        break;
                    case JsonTool.EnumJsonValueKind.Number:
                    case JsonTool.EnumJsonValueKind.Boolean:
                        AssignTextValue(name, item.ToString(), false);
                        break;
                }
            }
        }
        catch (Exception)
        {
        }
    }

    private void ProcessRootObject(JsonTool.JsonObject obj, string name, string parent = "")
    {
        try
        {
            if (name == UiText.ᝰᙃ)
            {
                if (name == UiText.nl || name == UiText.គᙃ)
                {
                    IsFlaggedRecord = false;
                    if (PrimaryLevel < 3)
                    {
                        ScanObjectForMarkers(obj, name);
                        if (!IsFlaggedRecord)
                        {
                            PrimaryLevel++;
                            ProcessObject(obj, name, "");
                            return;
                        }
                        if (IsFlaggedRecord && PrimaryIndex < 3)
                        {
                            PrimaryIndex++;
                            ProcessObject(obj, UiText.ងᙃ, "");
                            return;
                        }
                    }
                }
                else if (name == UiText.ឆᙃ && PrimaryIndex < 3)
                {
                    PrimaryIndex++;
                    ProcessObject(obj, name, "");
                    return;
                }
            }

            foreach (JsonTool.JsonObjectMember member in obj)
            {
                switch (member.ValueKind)
                {
                    case JsonTool.EnumJsonValueKind.Object:
                        ProcessRootObject(member.Value as JsonTool.JsonObject, member.Name, name);
                        break;
                    case JsonTool.EnumJsonValueKind.Array:
                        if (member.Name == UiText.ឈᙃ)
                        {
                            ProcessArray(member.Value as JsonTool.JsonArray, member.Name, true, "");
                        }
                        else if (name == UiText.ដᙃ)
                        {
                            ProcessArray(member.Value as JsonTool.JsonArray, member.Name, false, name);
                        }
                        else if (name == UiText.មᙃ)
                        {
                            SetField(member.Name, member.Value.ToString());
                        }
                        else
                        {
                            ProcessArray(member.Value as JsonTool.JsonArray, member.Name, false, "");
                        }
                        break;
                    case JsonTool.EnumJsonValueKind.String:
                        if (name == UiText.ណᙃ && !IsFlaggedRecord)
                        {
                            SetDateField(member.Name, member.Value.ToString());
                        }
                        else if (name == UiText.nm || parent == UiText.ធᙃ)
                        {
                            SetField(member.Name, member.Value.ToString());
                        }
                        else
                        {
                            AssignTextValue(member.Name, member.Value.ToString(), false);
                        }
                        break;
                    case JsonTool.EnumJsonValueKind.Number:
                        AssignTextValue(member.Name, member.Value.ToString(), false);
                        break;
                    case JsonTool.EnumJsonValueKind.Boolean:
                        if (name == UiText.បᙃ)
                        {
                            SetDateField(member.Name, member.Value.ToString());
                        }
                        else if (name == UiText.ពᙃ)
                        {
                            SetField(member.Name, member.Value.ToString());
                        }
                        else
                        {
                            AssignTextValue(member.Name, member.Value.ToString(), false);
                        }
                        break;
                }
            }
        }
        catch (Exception)
        {
        }
    }

    private void FlushDateRange()
    {
        try
        {
            if (!IsFlaggedRecord)
            {
                if (startMonth > -1 && startYear > -1)
                {
                    SetDateField(UiText.កᙃ, monthNames[startMonth > 0 ? startMonth - 1 : 0] + " " + startYear.ToString());
                }
                if (endMonth > -1 && endYear > -1)
                {
                    SetDateField(UiText.រᙃ, monthNames[endMonth > 0 ? endMonth - 1 : 0] + " " + endYear.ToString());
                }
                if (startMonth > -1 && startYear > -1 && endMonth > -1 && endYear > -1)
                {
                    SetDateField(UiText.យᙃ, FormatSpan(startYear, startMonth, endYear, endMonth));
                }
            }
            else if (startMonth > -1 && startYear > -1)
            {
                SetField(UiText.ឞᙃ, monthNames[startMonth > 0 ? startMonth - 1 : 0] + " " + startYear.ToString() + UiText.ហᙃ);
                DateTime today = DateTime.UtcNow.Date;
                SetField(UiText.អᙃ, FormatSpan(startYear, startMonth, today.Year, today.Month));
            }
        }
        catch
        {
        }

        startMonth = -1;
        startYear = -1;
        endMonth = -1;
        endYear = -1;
    }

    private void ProcessObject(JsonTool.JsonObject obj, string name, string parent = "")
    {
        try
        {
            string pendingValue = "";
            string pendingKey = "";

            if (name == UiText.ឤᙃ || name == UiText.ឦᙃ)
            {
                FlushDateRange();
                LastSeenTicks = LastCheckTicks;
                if (PrimaryLevel > 3 && PrimaryIndex > 3)
                {
                    return;
                }
                ProcessRevisionEntry(obj, name);
                if (IsFlaggedRecord && PrimaryIndex > 3)
                {
                    return;
                }
                if (IsFlaggedRecord && LastSeenTicks == LastCheckTicks)
                {
                    return;
                }
                if (!IsFlaggedRecord && PrimaryLevel > 3)
                {
                    return;
                }
            }

            foreach (JsonTool.JsonObjectMember member in obj)
            {
                switch (member.ValueKind)
                {
                    case JsonTool.EnumJsonValueKind.Object:
                        if (member.Name == UiText.ឨᙃ || member.Name == UiText.ឪᙃ || member.Name == UiText.ឬᙃ
                            || member.Name == UiText.ឮᙃ || member.Name == UiText.ឰᙃ || member.Name == UiText.ឲᙃ)
                        {
                            ProcessObject(member.Value as JsonTool.JsonObject, member.Name, name);
                        }
                        break;
                    case JsonTool.EnumJsonValueKind.Array:
                        if (member.Name == UiText.np)
                        {
                            ProcessArray(member.Value as JsonTool.JsonArray, member.Name, true, "");
                        }
                        else if (name == UiText.nr && !IsFlaggedRecord)
                        {
                            ProcessArray(member.Value as JsonTool.JsonArray, member.Name, false, name);
                        }
                        else if ((name == UiText.nt && !IsFlaggedRecord) || name == UiText.nv)
                        {
                            SetField(member.Name, member.Value.ToString());
                        }
                        else
                        {
                            ProcessArray(member.Value as JsonTool.JsonArray, member.Name, false, "");
                        }
                        break;
                    case JsonTool.EnumJsonValueKind.String:
                        if (name == UiText.nx)
                        {
                            SetPrefixedField(member.Name, member.Value.ToString());
                        }
                        else if (name == UiText.nz && !IsFlaggedRecord)
                        {
                            SetDateField(member.Name, member.Value.ToString());
                        }
                        else if ((name == UiText.ob || name == UiText.od) && IsFlaggedRecord)
                        {
                            SetField(member.Name, member.Value.ToString());
                        }
                        else if (name == UiText.of)
                        {
                            if (member.Name == UiText.oh)
                            {
                                pendingValue = member.Value.ToString();
                            }
                            if (member.Name == UiText.oi)
                            {
                                pendingKey = member.Value.ToString().ToLower();
                            }
                            if (pendingValue != "" && pendingKey != "")
                            {
                                AssignTextValue(pendingKey, pendingValue, false);
                                pendingKey = "";
                                pendingValue = "";
                            }
                        }
                        else if (name == UiText.ok && member.Name == UiText.om)
                        {
                            AssignTextValue(name, member.Value.ToString(), false);
                        }
                        else if (name == UiText.op && member.Name == UiText.os)
                        {
                            AssignTextValue(name, member.Value.ToString(), false);
                        }
                        else
                        {
                            AssignTextValue(member.Name, member.Value.ToString(), false);
                        }
                        break;
                    case JsonTool.EnumJsonValueKind.Number:
                        if (name == UiText.ou && parent == UiText.ow && member.Name == UiText.oy)
                        {
                            SetPrefixedField(UiText.pa, member.Value.ToString());
                        }
                        else if (name == UiText.pc && parent == UiText.pe && member.Name == UiText.pg)
                        {
                            SetPrefixedField(UiText.pi, member.Value.ToString());
                        }
                        else if (member.Name == UiText.pk || member.Name == UiText.pl)
                        {
                            AssignTextValue(member.Name, member.Value.ToString(), false);
                        }
                        else if (member.Name == UiText.pn)
                        {
                            FormatUnixDate(member.Value.ToString());
                        }
                        else if (member.Name == UiText.pp)
                        {
                            AssignTextValue(member.Name, member.Value.ToString(), false);
                        }
                        else if (parent == UiText.pr && name == UiText.pt)
                        {
                            if (member.Name == UiText.pv)
                            {
                                startYear = Convert.ToInt32(member.Value.ToString());
                            }
                            else if (member.Name == UiText.px)
                            {
                                startMonth = Convert.ToInt32(member.Value.ToString());
                            }
                        }
                        else if (parent == UiText.pz && member.Name == UiText.ᠾᙃ)
                        {
                            SetField(member.Name, member.Value.ToString());
                        }
                        else if (parent == UiText.qc && member.Name == UiText.qe)
                        {
                            SetDateField(member.Name, member.Value.ToString());
                        }
                        else if (parent == UiText.qg && name == UiText.qh)
                        {
                            if (member.Name == UiText.qj)
                            {
                                startYear = Convert.ToInt32(member.Value.ToString());
                            }
                            else if (member.Name == UiText.ql)
                            {
                                startMonth = Convert.ToInt32(member.Value.ToString());
                            }
                        }
                        else if (parent == UiText.qn && name == UiText.ᠠᙃ)
                        {
                            if (member.Name == UiText.ᠢᙃ)
                            {
                                endYear = Convert.ToInt32(member.Value.ToString());
                            }
                            else if (member.Name == UiText.ᠤᙃ)
                            {
                                endMonth = Convert.ToInt32(member.Value.ToString());
                            }
                        }
                        break;
                }
            }

            if (name == UiText.ᠦᙃ || name == UiText.ᠨᙃ)
            {
                FlushDateRange();
            }
        }
        catch (Exception)
        {
        }
    }
}
