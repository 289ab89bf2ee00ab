/*
 * Routes scraped key/value pairs into the form's profile fields, and each method silently swallows
 * any exception, so a bad pair leaves the record unchanged. ApplyValue fills single-valued fields:
 * most keep the first non-empty value, a few keep the last, and skills, experience and
 * contributors are joined into lists. ApplyOrdinalValue and ApplyIndexedValue fill three numbered
 * slots. A school or company key takes the first free slot, and every other key writes to the slot
 * chosen by EducationIndex or CurrentIndex. That index must be set to 1–3 before those keys
 * arrive, because here it is only ever set to 4. ApplyLinkValue builds message strings.
 */
using System;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Microsoft.VisualBasic.Devices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using System.Management;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Security.Policy;

public partial class CrawlerForm : global::System.Windows.Forms.Form
{
	/// <summary>
	/// With appendSponsor true the key is ignored, and only a value containing a dot is added to
	/// Sponsor. Otherwise a null key or a null or empty value returns at once, and the key picks
	/// one branch.
	/// </summary>
	private void ApplyValue(string key, string value, bool appendSponsor = false)
	{
		try
		{
			if (appendSponsor)
			{
				if (value.Contains("."))
				{
					// Contains is a substring test, so a value already inside Sponsor as part of a
					// longer entry is skipped as well.
					if (!this.Sponsor.Contains(value))
					{
						// The separator goes only between entries. Adding "a.b" and then "c.d" to
						// an empty Sponsor gives "a.b", then "a.b" + separator + "c.d".
						this.Sponsor += ((this.Sponsor == "") ? value : (UiText.SponsorSeparator + value));
					}
				}
				return;
			}
			if (string.IsNullOrEmpty(value) || key == null)
			{
				return;
			}
			if (key == UiText.KeyProfileSlugA || key == UiText.KeyProfileSlugB || key == UiText.KeyProfileSlugC)
			{
				// After the two trims, everything from the first comma on is cut. For example
				// "x,y" becomes "x", and a value without a comma is kept whole.
				this.profileSlug = value.Replace(UiText.ProfileSlugTrimA, "").Replace(UiText.ProfileSlugTrimB, "");
				if (this.profileSlug.Contains(","))
				{
					this.profileSlug = this.profileSlug.Substring(0, this.profileSlug.IndexOf(","));
				}
			}
			else if (key == UiText.KeyProfileIdentity)
			{
				this.profileSlug = value.Replace(UiText.IdentityTrimA, "").Replace(UiText.IdentityTrimB, "");
				if (this.profileSlug.Contains(","))
				{
					this.profileSlug = this.profileSlug.Substring(0, this.profileSlug.IndexOf(","));
				}
				// profileSlug is stored either way, but ProfileUrl and About change only when
				// HasOnlyAllowedChars returns false.
				if (!this.HasOnlyAllowedChars(this.profileSlug))
				{
					this.ProfileUrl = UiText.ProfileUrlPrefixA + this.profileSlug + "/";
					this.About = this.profileSlug;
				}
			}
			else if (key == UiText.KeyCompanySlug)
			{
				this.CompanySlug = value.Replace(UiText.CompanySlugTrim, "");
			}
			else if (key == UiText.KeyOriginalUrl)
			{
				this.originalUrl = value;
			}
			else if (key == UiText.KeyCanonicalUrl)
			{
				this.canonicalUrl = value;
			}
			else if (key == UiText.KeyEntityUrn)
			{
				if (value.Contains(UiText.EntityUrnMarker))
				{
					// The five markers are stripped first and the comma cut comes after, so a
					// marker that sits after a comma is already gone before the cut.
					string slug = value.Replace(UiText.EntityUrnTrimA, "").Replace(UiText.EntityUrnTrimB, "").Replace(UiText.EntityUrnTrimC, "").Replace(UiText.EntityUrnTrimD, "").Replace(UiText.EntityUrnTrimE, "");
					if (slug.Contains(","))
					{
						slug = slug.Substring(0, slug.IndexOf(","));
					}
					if (!this.HasOnlyAllowedChars(slug))
					{
						this.ProfileUrl = UiText.ProfileUrlPrefixB + slug + "/";
					}
					// About depends only on the second marker, not on the character check that
					// guards ProfileUrl.
					if (value.Contains(UiText.EntityUrnAboutMarker))
					{
						this.About = slug;
					}
				}
			}
			else if (key == UiText.KeyPublicId)
			{
				// Unlike the identity branch, About is set even when the URL is not built.
				if (!this.HasOnlyAllowedChars(value))
				{
					this.ProfileUrl = UiText.ProfileUrlPrefixC + value + "/";
				}
				this.About = value;
			}
			else if (key == UiText.KeyCurrentTitle)
			{
				// First value wins, and later values for this key are ignored until the field is
				// reset to "".
				if (this.CurrentTitle == "")
				{
					this.CurrentTitle = value;
				}
			}
			else if (key == UiText.KeyCurrentCompany)
			{
				if (this.CurrentCompany == "")
				{
					this.CurrentCompany = value;
				}
			}
			else if (key == UiText.KeySkillsA)
			{
				// The first skill is stored bare, and later skills are appended only when not
				// already a substring of Skills. The four skill keys differ only in the separator
				// they insert.
				if (this.Skills != "" && !this.Skills.Contains(value))
				{
					this.Skills = this.Skills + UiText.SkillSeparatorA + value;
				}
				else if (this.Skills == "")
				{
					this.Skills = value;
				}
			}
			else if (key == UiText.KeySkillsB)
			{
				if (this.Skills != "" && !this.Skills.Contains(value))
				{
					this.Skills = this.Skills + UiText.SkillSeparatorB + value;
				}
				else if (this.Skills == "")
				{
					this.Skills = value;
				}
			}
			else if (key == UiText.KeySkillsC)
			{
				if (this.Skills != "" && !this.Skills.Contains(value))
				{
					this.Skills = this.Skills + UiText.SkillSeparatorC + value;
				}
				else if (this.Skills == "")
				{
					this.Skills = value;
				}
			}
			else if (key == UiText.KeySkillsD)
			{
				if (this.Skills != "" && !this.Skills.Contains(value))
				{
					this.Skills = this.Skills + UiText.SkillSeparatorD + value;
				}
				else if (this.Skills == "")
				{
					this.Skills = value;
				}
			}
			else if (key == UiText.KeyAbstract)
			{
				if (this.Abstract == "")
				{
					// Both Abstract and Excerpt take the first value. KeyAbstractOverride can
					// later replace Abstract but never Excerpt.
					this.Abstract = this.Excerpt = value;
				}
			}
			else if (key == UiText.KeyConnections)
			{
				this.Connections = value;
			}
			else if (key == UiText.KeyBirthday)
			{
				if (this.Birthday == "")
				{
					// Every match of BirthdayPattern is removed, not just the first.
					this.Birthday = Regex.Replace(value, UiText.BirthdayPattern, string.Empty);
				}
			}
			else if (key == UiText.KeyEdition)
			{
				this.Edition = value;
			}
			else if (key == UiText.KeyEducation)
			{
				if (this.Education == "")
				{
					this.Education = value;
				}
			}
			else if (key == UiText.KeyExperienceA)
			{
				// A value is appended only when neither string contains the other. With Experience
				// "A" and value "A B", the value contains "A", so it is dropped rather than
				// replacing the shorter text.
				if (this.Experience != "" && !this.Experience.Contains(value) && !value.Contains(this.Experience))
				{
					this.Experience += ((this.Experience == "") ? value : (UiText.ExperienceSeparatorA + value));
				}
				else if (this.Experience == "")
				{
					this.Experience = value;
				}
			}
			else if (key == UiText.KeyExperienceB)
			{
				if (this.Experience != "" && !this.Experience.Contains(value) && !value.Contains(this.Experience))
				{
					this.Experience += ((this.Experience == "") ? value : (UiText.ExperienceSeparatorB + value));
				}
				else if (this.Experience == "")
				{
					this.Experience = value;
				}
			}
			else if (key == UiText.KeyExperienceC)
			{
				if (this.Experience != "" && !this.Experience.Contains(value) && !value.Contains(this.Experience))
				{
					this.Experience += ((this.Experience == "") ? value : (UiText.ExperienceSeparatorC + value));
				}
				else if (this.Experience == "")
				{
					this.Experience = value;
				}
			}
			else if (key == UiText.KeyExperienceD)
			{
				if (this.Experience != "" && !this.Experience.Contains(value) && !value.Contains(this.Experience))
				{
					this.Experience += ((this.Experience == "") ? value : (UiText.ExperienceSeparatorD + value));
				}
				else if (this.Experience == "")
				{
					this.Experience = value;
				}
			}
			else if (key == UiText.KeyExperienceE)
			{
				if (this.Experience != "" && !this.Experience.Contains(value) && !value.Contains(this.Experience))
				{
					this.Experience += ((this.Experience == "") ? value : (UiText.ExperienceSeparatorE + value));
				}
				else if (this.Experience == "")
				{
					this.Experience = value;
				}
			}
			else if (key == UiText.KeyContributors)
			{
				// Contributors has no duplicate check, so every repeat of a value is appended
				// again.
				this.Contributors += ((this.Contributors == "") ? value : (UiText.ContributorSeparator + value));
			}
			else if (key == UiText.KeyIdentifier)
			{
				if (this.Identifier == "")
				{
					this.Identifier = value;
				}
			}
			else if (key == UiText.KeyEmailA)
			{
				// Both email keys share one field, and whichever arrives first is kept.
				if (this.Email == "")
				{
					this.Email = value;
				}
			}
			else if (key == UiText.KeyEmailB)
			{
				if (this.Email == "")
				{
					this.Email = value;
				}
			}
			else if (key == UiText.KeyProfileSlugD)
			{
				// This slug branch does no comma cut, unlike the other slug branches.
				this.profileSlug = value.Replace(UiText.ProfileSlugTrimC, "");
			}
			else if (key == UiText.KeyForeword)
			{
				if (this.Foreword == "")
				{
					this.Foreword = value;
				}
			}
			else if (key == UiText.KeyAbstractOverride)
			{
				// Last value wins here, overwriting whatever the abstract key stored.
				this.Abstract = value;
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// A non-empty value is trimmed before the guard. A null value reaches the branches untrimmed,
	/// and any Regex.Replace on it throws, which the catch swallows.
	/// </summary>
	private void ApplyOrdinalValue(string key, string value)
	{
		try
		{
			if (!string.IsNullOrEmpty(value))
			{
				value = value.Replace(UiText.OrdinalTrimA, string.Empty).Replace(UiText.OrdinalTrimB, string.Empty).Replace(UiText.OrdinalTrimC, string.Empty).Replace(UiText.OrdinalTrimD, string.Empty);
			}
			// Once EducationIndex reaches 4 or more, every later call returns here without storing
			// anything.
			if (!(this.EducationIndex < 4 && key != null))
			{
				return;
			}
			// Each school value goes into the first empty slot, with its own pattern removed. A
			// fourth school while all three slots are full sets the index to 4, which blocks all
			// later ordinal values.
			if (key == UiText.OrdinalKeySchool)
			{
				if (this.EducationOne == "")
				{
					this.EducationOne = Regex.Replace(value, UiText.SchoolPatternOne, string.Empty);
				}
				else if (this.EducationTwo == "")
				{
					this.EducationTwo = Regex.Replace(value, UiText.SchoolPatternTwo, string.Empty);
				}
				else if (this.EducationThree == "")
				{
					this.EducationThree = Regex.Replace(value, UiText.SchoolPatternThree, string.Empty);
				}
				else
				{
					this.EducationIndex = 4;
				}
			}
			else if (key == UiText.OrdinalKeyDegree)
			{
				// The slot is picked by EducationIndex. Values 1–3 choose a field, and any other
				// value is ignored with no error.
				switch (this.EducationIndex)
				{
					case 1:
						this.EducationDegreeOne = Regex.Replace(value, UiText.DegreePatternOne, string.Empty);
						break;
					case 2:
						this.EducationDegreeTwo = Regex.Replace(value, UiText.DegreePatternTwo, string.Empty);
						break;
					case 3:
						this.EducationDegreeThree = Regex.Replace(value, UiText.DegreePatternThree, string.Empty);
						break;
				}
			}
			else if (key == UiText.OrdinalKeyCover)
			{
				switch (this.EducationIndex)
				{
					case 1:
						this.Cover = value;
						break;
					case 2:
						// Slots 2 and 3 both write Annotation, so whichever of them arrives last
						// is the one kept.
						this.Annotation = value;
						break;
					case 3:
						this.Annotation = value;
						break;
				}
			}
			else if (key == UiText.OrdinalKeyCourse)
			{
				switch (this.EducationIndex)
				{
					case 1:
						this.EducationStartOne = value;
						break;
					case 2:
						this.EducationStartTwo = value;
						break;
					case 3:
						this.EducationStartThree = value;
						break;
				}
			}
			else if (key == UiText.OrdinalKeyHonor)
			{
				switch (this.EducationIndex)
				{
					case 1:
						this.EducationStartMonthOne = value;
						break;
					case 2:
						this.EducationStartMonthTwo = value;
						break;
					case 3:
						this.EducationStartMonthThree = value;
						break;
				}
			}
			else if (key == UiText.OrdinalKeyEdition)
			{
				switch (this.EducationIndex)
				{
					case 1:
						this.EducationYearsOne = value;
						break;
					case 2:
						this.EducationYearsTwo = value;
						break;
					case 3:
						this.EducationYearsThree = value;
						break;
				}
			}
			else if (key == UiText.OrdinalKeyVolume)
			{
				switch (this.EducationIndex)
				{
					case 1:
						this.EducationSpanOne = value;
						break;
					case 2:
						this.EducationSpanTwo = value;
						break;
					case 3:
						this.EducationSpanThree = value;
						break;
				}
			}
			else if (key == UiText.OrdinalKeyFootNote)
			{
				switch (this.EducationIndex)
				{
					case 1:
						this.FootNote = value;
						break;
					case 2:
						// As with Annotation, slots 2 and 3 share Acknowledgement.
						this.Acknowledgement = value;
						break;
					case 3:
						this.Acknowledgement = value;
						break;
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Works like ApplyOrdinalValue but is driven by CurrentIndex: four markers are trimmed, then
	/// an index of 4 or more or a null key returns early.
	/// </summary>
	private void ApplyIndexedValue(string key, string value)
	{
		try
		{
			if (!string.IsNullOrEmpty(value))
			{
				value = value.Replace(UiText.IndexedTrimA, string.Empty).Replace(UiText.IndexedTrimB, string.Empty).Replace(UiText.IndexedTrimC, string.Empty).Replace(UiText.IndexedTrimD, string.Empty);
			}
			if (!(this.CurrentIndex < 4 && key != null))
			{
				return;
			}
			// Companies fill ExperienceCompanyOne, then ExperienceCompanyTwo, then
			// ExperienceCompanyThree. A fourth company with all three filled sets CurrentIndex to 4
			// and shuts this method off.
			if (key == UiText.IndexedKeyCompany)
			{
				if (this.ExperienceCompanyOne == "")
				{
					this.ExperienceCompanyOne = value;
				}
				else if (this.ExperienceCompanyTwo == "")
				{
					this.ExperienceCompanyTwo = value;
				}
				else if (this.ExperienceCompanyThree == "")
				{
					this.ExperienceCompanyThree = value;
				}
				else
				{
					this.CurrentIndex = 4;
				}
			}
			else if (key == UiText.IndexedKeyTitle)
			{
				// Title, dates and the later keys write to slot CurrentIndex 1–3. Any other index
				// stores nothing, and the company fill above never changes the index except to 4.
				switch (this.CurrentIndex)
				{
					case 1:
						this.ExperienceTitleOne = value;
						break;
					case 2:
						this.ExperienceTitleTwo = value;
						break;
					case 3:
						this.ExperienceTitleThree = value;
						break;
				}
			}
			else if (key == UiText.IndexedKeyDates)
			{
				switch (this.CurrentIndex)
				{
					case 1:
						this.ExperienceDatesOne = value;
						break;
					case 2:
						this.ExperienceDatesTwo = value;
						break;
					case 3:
						this.ExperienceDatesThree = value;
						break;
				}
			}
			else if (key == UiText.IndexedKeyAddress)
			{
				switch (this.CurrentIndex)
				{
					case 1:
						this.ExperienceRangeOne = value;
						break;
					case 2:
						this.ExperienceRangeTwo = value;
						break;
					case 3:
						this.ExperienceRangeThree = value;
						break;
				}
			}
			else if (key == UiText.IndexedKeyAward)
			{
				switch (this.CurrentIndex)
				{
					case 1:
						this.ExperienceStartMonthOne = value;
						break;
					case 2:
						this.ExperienceStartMonthTwo = value;
						break;
					case 3:
						this.ExperienceStartMonthThree = value;
						break;
				}
			}
			else if (key == UiText.IndexedKeyCertificate)
			{
				switch (this.CurrentIndex)
				{
					case 1:
						this.ExperienceEndYearOne = value;
						break;
					case 2:
						this.ExperienceEndYearTwo = value;
						break;
					case 3:
						this.ExperienceEndYearThree = value;
						break;
				}
			}
			else if (key == UiText.IndexedKeyLanguage)
			{
				switch (this.CurrentIndex)
				{
					case 1:
						this.ExperienceEndMonthOne = value;
						break;
					case 2:
						this.ExperienceEndMonthTwo = value;
						break;
					case 3:
						this.ExperienceEndMonthThree = value;
						break;
				}
			}
			else if (key == UiText.IndexedKeyReference)
			{
				switch (this.CurrentIndex)
				{
					case 1:
						this.Copyright = value;
						break;
					case 2:
						this.Reference = value;
						break;
					case 3:
						this.Review = value;
						break;
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Value is not checked for null. String concatenation turns a null into empty text, so a null
	/// value still writes the prefix and suffix.
	/// </summary>
	private void ApplyLinkValue(string key, string value)
	{
		try
		{
			if (key == UiText.LinkKeyInfo)
			{
				// Info, debug and link-three messages are replaced on every call, so only the last
				// value survives.
				this.infoMessage = UiText.InfoPrefix + value + UiText.InfoSuffix;
			}
			else
			{
				// Two debug keys build the same message.
				if (key == UiText.LinkKeyDebugA || key == UiText.LinkKeyDebugB)
				{
					this.debugMessage = UiText.DebugPrefix + value + UiText.DebugSuffix;
				}
				else
				{
					if (key == UiText.LinkKeyThree)
					{
						this.linkPrefixThree = UiText.LinkThreePrefix + value + UiText.LinkThreeSuffix;
					}
					else
					{
						if (key == UiText.LinkKeyAccumulate)
						{
							// Each call appends a prefix, the value and a suffix, so repeated
							// calls grow linkAccumulator without limit or deduplication.
							this.linkAccumulator = this.linkAccumulator + UiText.AccumulatePrefix + value + UiText.AccumulateSuffix;
						}
						else
						{
							if (key == UiText.LinkKeyAlert)
							{
								// Alerts are appended with a suffix and no prefix, so n calls
								// leave n value-plus-suffix pieces in alertMessage.
								this.alertMessage = this.alertMessage + value + UiText.AlertSuffix;
							}
						}
					}
				}
			}
		}
		catch (Exception) {}
	}
}
