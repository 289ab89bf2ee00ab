/*
 * Turns text scraped from the embedded browser into fixed-layout rows, reads values back from those
 * rows, and handles the control messages that page scripts send. The three Parse methods split a
 * payload into records on recordSeparators and each record into fields on fieldSeparators. They
 * build a Separator-joined row and either add it to a caller's list or pass it straight to
 * HandleMessage. HandleMessage sets the shared pageLoaded flag, and the wait helpers poll with
 * Application.DoEvents while script calls on the focused frame finish. The remaining methods
 * collect unvisited profile links from HTML and fill in sign-in fields from stored config.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CefSharp.WinForms;



public partial class CrawlerForm : Form
		{
/// <summary>
/// Moves a trailing entry of excludedWords out of company or designation, in three cases chosen by
/// which of the two is empty. Each word is used as a case-insensitive regex pattern, so every
/// occurrence is removed, not only the trailing one. Only the first matching word is applied,
/// because of the break. For example, with the word "Manager", company "Sales Lead, Manager" and an
/// empty designation, designation becomes "Sales Lead" and company becomes "Manager". Any exception
/// is swallowed and leaves both refs as they were at that moment.
/// </summary>
private void TrimKnownSuffix(ref string company, ref string designation) {
      try {
        if (company != "" && designation == "") { foreach (string s in excludedWords) {
            // Check If Company Ends with Suffix Words, If Yes remove the whole suffix string from Company and save it to Designation
            if (company.ToLower().EndsWith(s.ToLower())) { designation = System.Text.RegularExpressions.Regex.Replace(company, s, "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
              // Remove cuts from the last comma to the end, so "Lead, x," also loses the text
              // after the comma, not just the comma itself.
              if (designation != "" && designation.Trim().EndsWith(",")) designation = designation.Remove(designation.LastIndexOf(','));
              // Only a designation is present: the word is stripped from designation and becomes
              // the company.
              company = s; break; } } } else if (company == "" && designation != "") { foreach (string s in excludedWords) {
            if (designation.ToLower().EndsWith(s.ToLower())) { designation = System.Text.RegularExpressions.Regex.Replace(designation, s, "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
              if (designation != "" && designation.Trim().EndsWith(",")) designation = designation.Remove(designation.LastIndexOf(','));
              // Both are present and either one ends with the word: the word is stripped from
              // both. The remaining company text is then appended to designation, after the UiText
              // joiner, unless designation already contains it.
              company = s; break; } } } else if (company != "" && designation != "") { foreach (string s in excludedWords) { if (designation.ToLower().EndsWith(s.ToLower()) || company.ToLower().EndsWith(s.ToLower()))
            { designation = System.Text.RegularExpressions.Regex.Replace(designation, s, "", System.Text.RegularExpressions.RegexOptions.IgnoreCase); company = System.Text.RegularExpressions.Regex.Replace(company, s, "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
              if (designation != "" && designation.Trim().EndsWith(",")) designation = designation.Remove(designation.LastIndexOf(','));
              if (!designation.Contains(company)) designation += UiText.ᥔᙎ + company; company = s; break; } } }
        // Runs after every branch, including when no word matched, so a trailing comma is always
        // dropped.
        if (designation != "" && designation.Trim().EndsWith(",")) designation = designation.Remove(designation.LastIndexOf(',')); } catch { } }
		
     /// <summary>
     /// Converts a sales payload into rows. With collect set, rows go into the caller's list;
     /// otherwise each row is passed to HandleMessage at once. Records are split on
     /// recordSeparators and fields on fieldSeparators.
     /// </summary>
     private void ParseSalesRows(string data, ref List<string> rows, bool collect = false) {
      try {
        string[] records = data.Split(recordSeparators, StringSplitOptions.None); if (records.Length == 0) return;
        foreach (string record in records) { try {
            // A record with fewer than six fields is skipped.
            string[] fields = record.Split(fieldSeparators, StringSplitOptions.None); if (fields.Length < 6) continue;
            // The id is the first field with three UiText markers removed, cut at its first comma
            // when it has one.
            string profileId = ""; if (fields[0].Length > 0) { string t = fields[0].Replace(UiText.ᥖᙎ, "").Replace(UiText.cel, "").Replace(UiText.ᥚᙎ, ""); profileId = t.Contains(',') ? t.Substring(0, t.IndexOf(',')).Trim() : t; }
            // The first name is the text before the first space, or the whole name when there is
            // no space. The last name is the rest of the full name after the first name, so "Ana
            // Maria Lopez" gives "Ana" and " Maria Lopez", keeping the leading space.
            string salesLink = fields[0]; string fullName = fields[1].Trim(); string firstName = !string.IsNullOrEmpty(fullName) && fullName.Contains(' ') ? (fullName.IndexOf(' ') > -1 ? fullName.Substring(0, fullName.IndexOf(' ')).Trim() : fullName) : fullName;
            string lastName = !string.IsNullOrEmpty(firstName) && fullName.Contains(firstName) ? fullName.Substring(firstName.Length) : "";
            string network = fields[2]; string column3 = fields[3].Trim(); string column4 = fields[4].Trim(); string column5 = fields[5].Trim();
            // Any text that column5 repeats is removed from column4, but only when both are
            // non-empty.
            column4 = (!string.IsNullOrEmpty(column4) && !string.IsNullOrEmpty(column5)) ? column4.Replace(column5, "") : column4;
            string itemA1 = "", itemA2 = "", itemA3 = "", detailA1 = "", detailA2 = "", detailA3 = "", markA1 = "", markA2 = "", markA3 = "";
            // Field 6 splits on pieceSeparators into alternating text and mark pieces: s[0] and
            // s[1] form the first group, s[2] and s[3] the second, s[4] and s[5] the third. Each
            // text piece is split on a UiText separator, picked by whether its mark is empty, into
            // item and detail. A missing field 6 throws here, is caught, and leaves all nine values
            // blank.
            try { if (fields[6] != "") { string[] s = fields[6].Split(pieceSeparators, StringSplitOptions.None); if (s.Length > 2) { markA1 = s[1];
                    string[] t = ((markA1 != "") ? s[0].Replace(markA1, "").Split(new string[] { UiText.ᥞᙎ }, StringSplitOptions.None) : (s[0].Split(new string[] { UiText.ᥙᙎ }, StringSplitOptions.None))); itemA1 = t[0]; if (t.Length >= 2) { detailA1 = t[1]; }
                    if (s.Length >= 4) { markA2 = s[3];
                        t = ((markA2 != "") ? s[2].Replace(markA2, "").Split(new string[] { UiText.ᥢᙎ }, StringSplitOptions.None) : (s[2].Split(new string[] { UiText.ᥠᙎ }, StringSplitOptions.None))); itemA2 = t[0]; if (t.Length >= 2) { detailA2 = t[1]; } }
                    if (s.Length >= 6) { markA3 = s[5];
                        t = ((markA3 != "") ? s[4].Replace(markA3, "").Split(new string[] { UiText.ᥦᙎ }, StringSplitOptions.None) : (s[4].Split(new string[] { UiText.ᥤᙎ }, StringSplitOptions.None))); itemA3 = t[0]; if (t.Length >= 2) { detailA3 = t[1]; } } } } } catch { }
            string itemB1 = "", itemB2 = "", itemB3 = "", detailB1 = "", detailB2 = "", detailB3 = "", markB1 = "", markB2 = "", markB3 = "";
            // Same grouping for field 7, except that the first group needs only two pieces here.
            try { if (fields[7] != "") { string[] s = fields[7].Split(pieceSeparators, StringSplitOptions.None); if (s.Length >= 2) { markB1 = s[1];
                    string[] t = ((markB1 != "") ? s[0].Replace(markB1, "").Split(new string[] { UiText.ᥪᙎ }, StringSplitOptions.None) : (s[0].Split(new string[] { UiText.ᥨᙎ }, StringSplitOptions.None))); itemB1 = t[0]; if (t.Length >= 2) { detailB1 = t[1]; }
                    if (s.Length >= 4) { markB2 = s[3];
                        t = ((markB2 != "") ? s[2].Replace(markB2, "").Split(new string[] { UiText.cen }, StringSplitOptions.None) : (s[2].Split(new string[] { UiText.ᥬᙎ }, StringSplitOptions.None))); itemB2 = t[0]; if (t.Length >= 2) { detailB2 = t[1]; } }
                    if (s.Length >= 6) { markB3 = s[5];
                        t = ((markB3 != "") ? s[4].Replace(markB3, "").Split(new string[] { UiText.ᥲᙎ }, StringSplitOptions.None) : (s[4].Split(new string[] { UiText.ᥰᙎ }, StringSplitOptions.None))); itemB3 = t[0]; if (t.Length >= 2) { detailB3 = t[1]; } } } } } catch { }
            // Walks the pieces two at a time and wraps each text and mark pair in UiText markers.
            // For five pieces, i takes the values 0 and 2, so the fifth piece is ignored. With a
            // single piece, that piece becomes listText unchanged.
            string listText = ""; try { if (fields[8] != "") { string[] s = fields[8].Split(pieceSeparators, StringSplitOptions.None); if (s.Length > 1) { for (int i = 0; i < s.Length - 1; i++, i++) { listText += UiText.ᙂᙏ + (s[i + 1] != "" ? s[i].Replace(s[i + 1], "") : s[i]) + UiText.ᙄᙏ + s[i + 1] + UiText.ᙆᙏ; } } else { listText = s[0]; } } } catch { }
            // Records with neither a first nor a last name produce no row.
            string cleanId = profileId; if (firstName == "" && lastName == "") continue;
            // Column positions come only from the count of Separator entries. Adding or dropping
            // one shifts every later column, and CheckOutofNetwork* reads fixed indexes from rows.
            string[] parts = new string[] {
              UiText.ᙈᙏ, Separator, salesLink, Separator, firstName, Separator, lastName, Separator, Separator, Separator, Separator, Separator, column3, Separator, Separator, itemA1, Separator, detailA1, Separator, markA1,
              Separator, Separator, Separator, Separator, Separator, Separator, itemA2, Separator, detailA2, Separator, markA2, Separator, Separator, Separator, Separator, Separator, itemA3, Separator, detailA3, Separator, markA3,
              Separator, Separator, Separator, Separator, Separator, itemB1, Separator, detailB1, Separator, markB1, Separator, Separator, Separator, Separator, Separator, itemB2, Separator, detailB2, Separator, markB2,
              Separator, Separator, Separator, Separator, Separator, itemB3, Separator, detailB3, Separator, markB3, Separator, Separator, Separator, Separator, Separator, column5, Separator, column4, Separator, Excerpt,
              Separator, listText, Separator, Separator, network, Separator, Separator, Separator, Separator, Separator, Separator, cleanId, Separator, About, Separator, Separator, Separator, Separator
            };
            string row = string.Concat(parts);
            if (collect) rows.Add(row); else HandleMessage(row); } catch { } } } catch { } }
		
			/// <summary>
			/// Runs FrameScriptExtensions.GetFrameUrl on the focused frame and blocks in
			/// WaitForFlag until the continuation has set completed. Because the lambda captures
			/// completed, the ref passed to WaitForFlag points at the same closure storage the
			/// continuation writes to. Failures give "".
			/// </summary>
			private string GetFrameUrl() {
      string result = ""; bool completed = false;
      CefSharp.IFrame frame = CefSharp.WebBrowserExtensions.GetFocusedFrame(browser);
      try { FrameScriptExtensions.GetFrameUrl(frame).ContinueWith((task) => { result = task.Result; completed = true; } );
      WaitForFlag(ref completed); } catch { } return result; }
		
		/// <summary>
		/// Finds the first row whose column 63 or 64 is non-empty and contained in link, and stops
		/// at that row. The &amp;&amp; binds tighter than ||, so each column is checked on its own.
		/// Rows with fewer than six pieces are skipped, and rows shorter than 65 throw and are
		/// caught. The profile counts as out of network when column 58 is empty or equals one of
		/// two UiText values. In networkMode 2, a row that also has a name or company is sent to
		/// HandleMessage.
		/// </summary>
		bool CheckOutofNetworkProfileSales(ref List<string> refList, string link) { bool outofNetwork = false; try { if (refList == null || refList.Count <= 0) return outofNetwork;
        foreach (string s in refList) { try {
            string[] l = s.Split(rowColumnSeparators, StringSplitOptions.None); if (l.Length < 6) continue;
            string FullName = l[2]; string CompanyName = l[3]; string ProfileNetwork = l[58].Trim();
            if (l[63] != "" && link.Contains(l[63]) || l[64] != "" && link.Contains(l[64])) {
              if (string.IsNullOrEmpty(ProfileNetwork) || ProfileNetwork == UiText.ᙊᙏ || ProfileNetwork == UiText.ᙘᙏ) { if (networkMode == 2) { if (FullName != "" || CompanyName != "") HandleMessage(s); } outofNetwork = true; } break; } } catch { } } } catch (Exception ex) { MessageBox.Show(ex.Message); } return outofNetwork; }
		
		/// <summary>
		/// Same scan as the sales variant, but only two other UiText network values count, and an
		/// empty network column does not.
		/// </summary>
		bool CheckOutofNetworkProfileLinkedIn(ref List<string> refList, string link) { bool outofNetwork = false; try { if (refList == null || refList.Count <= 0) return outofNetwork;
        foreach (string s in refList) { try {
            string[] l = s.Split(rowColumnSeparators, StringSplitOptions.None); if (l.Length < 6) continue;
            string FullName = l[2]; string CompanyName = l[3]; string ProfileNetwork = l[58].Trim();
            if (l[63] != "" && link.Contains(l[63]) || l[64] != "" && link.Contains(l[64])) {
              if (ProfileNetwork == UiText.ᙎᙏ || ProfileNetwork == UiText.ᙾᙏ) { if (networkMode == 2) { if (FullName != "" || CompanyName != "") HandleMessage(s); } outofNetwork = true; } break; } } catch { } } } catch (Exception ex) { MessageBox.Show(ex.Message); } return outofNetwork; }
		
		/// <summary>
		/// LinkedIn counterpart of ParseSalesRows. Short records are skipped as there, and the
		/// profile URL is built from a UiText base plus the id and a trailing slash.
		/// </summary>
		private void ParseLinkedInRows(string data, ref List<string> rows, bool collect = false) { try {
        string[] records = data.Split(recordSeparators, StringSplitOptions.None); if (records.Length == 0) return; var prefixes = new List<string> { UiText.ᙒᙏ, UiText.ᙔᙏ, UiText.ᙖᙏ, UiText.ᙀᙏ, UiText.ᙚᙏ, UiText.ᙙᙏ, UiText.ᙞᙏ, UiText.ᙠᙏ };
        foreach (string record in records) { try {
            string[] fields = record.Split(fieldSeparators, StringSplitOptions.None); if (fields.Length < 6) continue;
            string profileId = ""; if (fields[0].Length > 0) { string t = fields[0].Replace(UiText.ᙢᙏ, "").Replace(UiText.ᙤᙏ, "").Replace(UiText.ᙦᙏ, ""); profileId = (!string.IsNullOrEmpty(t) && t.Contains(',')) ? t.Substring(0, t.IndexOf(',')).Trim() : t; }
            string profileUrl = UiText.ᙨᙏ + profileId + "/"; string prefix = "", fullName = fields[1].Trim();
            // Each prefix is tested in order against the already-trimmed name, so more than one
            // can be stripped, and prefix keeps the last one found. Regex.Replace removes the
            // prefix wherever it occurs in the name, not only at its start.
            foreach (string candidate in prefixes) { if (fullName.ToLower().StartsWith(candidate.ToLower())) { prefix = candidate; fullName = (System.Text.RegularExpressions.Regex.Replace(fullName, candidate, "", RegexOptions.IgnoreCase)).Trim(); } }
            string firstName = !string.IsNullOrEmpty(fullName) && fullName.Contains(' ') ? (fullName.IndexOf(' ') > -1 ? fullName.Substring(0, fullName.IndexOf(' ')).Trim() : fullName) : fullName;
            string lastName = !string.IsNullOrEmpty(firstName) && fullName.Contains(firstName) ? fullName.Substring(firstName.Length) : "";
            // The prefix is joined back only after the last name has been computed, so it never
            // ends up in the last name.
            if (prefix != "") firstName = prefix + " " + firstName;
            string network = fields[2], column3 = fields[3].Trim(), column4 = fields[4]; string column5 = fields[5], column6 = fields[6], column7 = Clean(fields[7]), cleanId = profileId;
            if (firstName == "" && lastName == "") continue;
            string l = UiText.ᙪᙏ + Separator + profileUrl + Separator + firstName + Separator + lastName + Separator + Separator + Separator + Separator + Separator + Separator + Separator + column4 + Separator + column3 + Separator + Separator + column5 +
              Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator +
              Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator +
              Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator +
              Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator +
              Separator + column6 + Separator + Separator + Separator + Separator + network + Separator + column7 + Separator + Separator + Separator + Separator + Separator + cleanId +
              Separator + About + Separator + Separator + Separator + Separator;
            if (collect) rows.Add(l); else HandleMessage(l); } catch { } } } catch { } }
		
			/// <summary>
			/// Same blocking pattern as GetFrameUrl, returning the result of
			/// FrameScriptExtensions.GetFrameName for the focused frame, or "" on failure.
			/// </summary>
			private string GetFrameName() {
      string result = ""; bool completed = false;
      CefSharp.IFrame frame = CefSharp.WebBrowserExtensions.GetFocusedFrame(browser);
      try { FrameScriptExtensions.GetFrameName(frame).ContinueWith((task) => { result = task.Result; completed = true; } );
      WaitForFlag(ref completed); } catch { } return result; }
		
        /// <summary>
        /// Parses profile search records and always sends each row to HandleMessage; there is no
        /// collect mode. The network field has every match of the UiText regex removed.
        /// </summary>
        private void ParseProfileRows(string data) { try {
        string[] records = data.Split(recordSeparators, StringSplitOptions.None); if (records.Length == 0) return;
        Regex cleaner = new Regex(UiText.ᙬᙏ);
        foreach (string record in records) { try {
            string[] fields = record.Split(fieldSeparators, StringSplitOptions.None); if (fields.Length < 6) continue;
            string profileUrl = fields[0].Contains(UiText.cep) ? fields[0] : UiText.ᙰᙏ + fields[0];
            string fullName = fields[1].Trim(); string firstName = !string.IsNullOrEmpty(fullName) && fullName.Contains(' ') ? (fullName.IndexOf(' ') > -1 ? fullName.Substring(0, fullName.IndexOf(' ')).Trim() : fullName) : fullName;
            string lastName = !string.IsNullOrEmpty(firstName) && fullName.Contains(firstName) ? fullName.Substring(firstName.Length) : "";
            string network = cleaner.Replace(fields[2], "");
            string column3 = fields[3]; string column3Tail = "";
            try
            {
              // Splits field 3 at the first UiText marker found into a head and a tail, where the
              // tail starts four characters after the marker. If IndexOf finds nothing, Substring
              // throws and the catch keeps the whole field with an empty tail.
              if (column3.ToLower().Contains(UiText.ᙲᙏ))
              {
                column3 = fields[3].Substring(0, fields[3].ToLower().IndexOf(UiText.ᝂᙏ)).Trim();
                column3Tail = fields[3].Substring(fields[3].ToLower().IndexOf(UiText.ᝄᙏ) + 4).Trim();
              }
              else if (column3.ToLower().Contains(UiText.ᝆᙏ))
              {
                column3 = fields[3].Substring(0, fields[3].ToLower().IndexOf(UiText.ᝈᙏ)).Trim();
                column3Tail = fields[3].Substring(fields[3].ToLower().IndexOf(UiText.ᝊᙏ) + 4).Trim();
              }
            }
            catch
            {
            }
            
            // The id is the text four characters past the marker when the first field is longer
            // than five characters and contains it; otherwise it is the whole field.
            string column4 = fields[4]; string column5 = Clean(fields[5]); string profileId = fields[0].Length > 5 && fields[0].Contains(UiText.cer) ? fields[0].Substring(fields[0].IndexOf(UiText.ᝎᙏ) + 4) : fields[0];
            if (firstName == "" && lastName == "") continue; string row = UiText.ces + Separator + profileUrl + Separator + firstName + Separator + lastName + Separator + Separator + Separator + Separator + Separator + Separator + Separator + column3 + Separator + column3Tail +
              Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator +
              Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator +
              Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator +
              Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator + Separator +
              Separator + Separator + Separator + column4 + Separator + Separator + Separator + Separator + network + Separator + column5 + Separator + Separator + Separator + Separator + Separator + profileId +
              Separator + About + Separator + Separator + Separator + Separator; HandleMessage(row); } catch { } } } catch { } }
		
		/// <summary>
		/// Dispatches on the first field of a message. A record kind with more payload goes to
		/// ProcessRecord, and two kinds show warning dialogs. Every path, including unknown kinds,
		/// ends with pageLoaded set to true, so any message lets a waiting loop continue.
		/// </summary>
		public void HandleMessage(string profileData) { string[] parts = profileData.Split(fieldSeparators, StringSplitOptions.None); if (parts.Length == 0) return; string kind = parts[0];
          if (kind == UiText.ceu) { if (parts.Length > 1) ProcessRecord(parts); }
          else if (kind == UiText.cew) { pageLoaded = true; }
          else if (kind == UiText.cey) { MessageBox.Show(this, UiText.cff + Environment.NewLine + Environment.NewLine + UiText.ᝠᙏ + Environment.NewLine + Environment.NewLine + UiText.ᝢᙏ + Environment.NewLine + Environment.NewLine + UiText.ᝤᙏ, UiText.ᝦᙏ, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); }
          else if (kind == UiText.ᝀᙏ || kind == UiText.cfb) { }
          else if (kind == UiText.cfd) { MessageBox.Show(this.Parent, parts[1], UiText.ᝨᙏ, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); } pageLoaded = true; }
		
			/// <summary>
			/// Singleline lets the UiText pattern match across line breaks, and IgnoreCase makes
			/// tag case irrelevant.
			/// </summary>
			public string StripHtml(string HTML) { var pattern = UiText.ᝪᙏ; return Regex.Replace(HTML, pattern, "", RegexOptions.IgnoreCase | RegexOptions.Singleline); }
		
		/// <summary>
		/// Removes markup first, then turns matches of a second pattern and one literal UiText
		/// value into single spaces.
		/// </summary>
		public string ToPlainText(string htmlString) { return Regex.Replace(StripHtml(htmlString), UiText.ᝬᙏ, " ").Replace(UiText.ᝮᙏ, " "); }
		
        /// <summary>
        /// Removes several UiText fragments and every slash, then cuts at the first '?' when the
        /// text contains the UiText marker. If the marker is present but there is no '?', Substring
        /// throws and the method returns "".
        /// </summary>
        private string CleanProfileUrl(string url) { string cleaned = ""; try { string s = url; s = s.Replace(UiText.ᝰᙏ, "").Replace(UiText.cfj, "").Replace(UiText.គᙏ, "").Replace(UiText.ងᙏ, "").Replace(UiText.ឆᙏ, "").Replace(UiText.ឈᙏ, "").Replace("/", "");
                cleaned = s.Contains(UiText.ដᙏ) ? s.Substring(0, s.IndexOf('?')) : s; } catch (Exception ex) { } return cleaned; }
		
        /// <summary>
        /// Returns -1 both when the conversion fails and when GetActiveElementId throws.
        /// </summary>
        private int ParseIntSafe() { int value = -1; try { value = Convert.ToInt32((GetActiveElementId())); } catch (Exception ex) { return -1; } return value; }
		
        /// <summary>
        /// Blocks like the other focused-frame helpers until TryFocusClass completes, and returns
        /// false if the call fails.
        /// </summary>
        private bool CheckPageMatch(string className) { bool result = false; bool completed = false;
          CefSharp.IFrame frame = CefSharp.WebBrowserExtensions.GetFocusedFrame(browser);
          try { FrameScriptExtensions.TryFocusClass(frame, className).ContinueWith((task) => { result = task.Result; completed = true; } );
          WaitForFlag(ref completed); } catch { } return result; }
		
			/// <summary>
			/// Collects profile links from group 1 of a UiText regex, keeping only values that
			/// start with one of three UiText prefixes. Relative values get a base prefixed, and
			/// query strings are removed. Dedupe is by the last path segment, or the one before it
			/// for a trailing slash: "x/y/name/" splits to x, y, name and an empty piece, giving
			/// "name". Usernames already in VisitedUrls are left out. The lists are local, so each
			/// call starts fresh.
			/// </summary>
			private List<string> NewExtractProfileLinks(string html) { var Profiles = new List<string>(); var UsernameList = new List<string>();
        try { Regex regex = new Regex(UiText.មᙏ, RegexOptions.Singleline | RegexOptions.CultureInvariant); if (regex.IsMatch(html)) { MatchCollection collection = regex.Matches(html);
            for (int i = 0; i < collection.Count; i++) { if (collection[i].Groups[1].Value.StartsWith(UiText.ណᙏ) || collection[i].Groups[1].Value.StartsWith(UiText.cfk) || collection[i].Groups[1].Value.StartsWith(UiText.ធᙏ))
                { string Profile = collection[i].Groups[1].Value.Contains(UiText.បᙏ) ? collection[i].Groups[1].Value : UiText.ពᙏ + collection[i].Groups[1].Value;
                  string link = Profile; if (link.Contains('?')) link = link.Substring(0, Profile.IndexOf(UiText.កᙏ));
                  if (!Profiles.Contains(Profile)) { string[] segments = link.Split('/'); string username = (link.EndsWith("/")) ? segments[segments.Length - 2] : segments[segments.Length - 1]; if (!UsernameList.Contains(username)) { UsernameList.Add(username); if (!VisitedUrls.ContainsKey(username)) Profiles.Add(link); } } } } } } catch (Exception ex) { } return Profiles; }
		
			/// <summary>
			/// Unlike the method above, results build up in the collectedProfileLinks and
			/// collectedLinkKeys fields across calls. The returned object is collectedProfileLinks
			/// itself, and no query string is removed.
			/// </summary>
			private List<string> NewExtractProfileLinks1(string html) { try { Regex regex = new Regex(UiText.រᙏ, RegexOptions.Singleline | RegexOptions.CultureInvariant); if (regex.IsMatch(html)) { MatchCollection collection = regex.Matches(html);
            for (int i = 0; i < collection.Count; i++) { if (collection[i].Groups[1].Value.StartsWith(UiText.យᙏ) || collection[i].Groups[1].Value.StartsWith(UiText.ឞᙏ) || collection[i].Groups[1].Value.StartsWith(UiText.ហᙏ)) { string Profile = collection[i].Groups[1].Value.Contains(UiText.អᙏ) ? collection[i].Groups[1].Value : UiText.ឤᙏ + collection[i].Groups[1].Value;
                  if (!collectedProfileLinks.Contains(Profile)) { string[] listId = Profile.Split('/'); string username = (Profile.EndsWith("/")) ? listId[listId.Length - 2] : listId[listId.Length - 1]; if (!collectedLinkKeys.Contains(username)) { collectedLinkKeys.Add(username); if (!VisitedUrls.ContainsKey(username)) collectedProfileLinks.Add(Profile.ToString()); } } } } } } catch (Exception ex) { } return collectedProfileLinks; }
		
			/// <summary>
			/// Polls every 10 ms for up to 100 rounds, about one second, stopping early once the
			/// check returns true. DoEvents keeps the UI thread pumping so browser callbacks can
			/// run during the wait.
			/// </summary>
			private void WaitOneStep() { try { ScrollByPixels(1); for (int i = 0; i < 100 && !getTS(false, false); i++) { Thread.Sleep(10); Application.DoEvents(); } } catch (Exception ex) { } }
		
			/// <summary>
			/// Up to 15 rounds of 100 ms, about 1.5 seconds.
			/// </summary>
			private void WaitForLoad() { try { ScrollByPixels(0xA); for (int i = 0; i < 15 && !getTS(false, false); i++) { Thread.Sleep(100); Application.DoEvents(); } } catch (Exception ex) { } }
		
			/// <summary>
			/// Same 1.5-second limit as WaitForLoad, after a different ScrollByPixels argument.
			/// </summary>
			private void WaitForRender() { try { ScrollByPixels(0x2); for (int i = 0; i < 15 && !getTS(false, false); i++) { Thread.Sleep(100); Application.DoEvents(); } } catch (Exception ex) { } }
		
			/// <summary>
			/// Shortest wait: at most three rounds of 100 ms.
			/// </summary>
			private void WaitForIdle() { try { ScrollByPixels(100); for (int i = 0; i < 3 && !getTS(false, false); i++) { Thread.Sleep(100); Application.DoEvents(); } } catch (Exception ex) { } }
		
			/// <summary>
			/// Does nothing unless the URL box contains the UiText marker. The stored value is used
			/// for navigation only when it contains another marker and is longer than 20 characters
			/// after trimming.
			/// </summary>
			private void LoadConfigProfiles() { try { if (!urlTextBox.Text.Contains(UiText.ឦᙏ)) return;
            string Message = crawler.ReadConfig(UiText.ឨᙏ, UiText.ឪᙏ, "", 10000, GetDataFilePath(UiText.ឬᙏ));
            if (Message.Contains(UiText.ឮᙏ) && Message.Trim().Length > 20) { NavigateTo(Message); } } catch (Exception ex) { } }
		
			/// <summary>
			/// Fills the sign-in form from stored config. All three fields are probed before any
			/// values are read, and each value is written only into a field that was found. If the
			/// submit field is missing, nothing is submitted and no profiles load.
			/// </summary>
			private void ApplyConfig(string firstField, string secondField, string submitField) {
          if (!CheckDocumentState()) return;
          bool secondFound = ElementExistsById(secondField); bool submitFound = ElementExistsById(submitField); bool firstFound = ElementExistsById(firstField);
          string firstValue = crawler.ReadConfig(UiText.ឰᙏ, UiText.ឲᙏ, "", 10000, GetDataFilePath(UiText.cfn));
          string secondValue = Clean(crawler.ReadConfig(UiText.cfp, UiText.cfr, "", 10000, GetDataFilePath(UiText.cft)));
          if (firstFound) { SetInputValue(firstField, firstValue); } if (secondFound) { SetInputValue(secondField, secondValue); } if (!submitFound) return;
          // frameLoaded is cleared before the submit step rather than after, so a value set by an
          // earlier step cannot carry over into this wait.
          frameLoaded = false; TryClickById(submitField); WaitForReady(); LoadConfigProfiles(); }
	}
