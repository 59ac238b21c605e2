/*
 * Checks the checker's view filings page, which lists filings of each kind either between two
 * dates or by the user who verified them, each kind in its own paged grid. Between posts both date
 * controls' text boxes with the submit button, while a verifier search posts the verifier list
 * instead. The tests check that one kind of search clears or keeps what the other left in the
 * page, and that the calendar fills its date box.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Xunit;

namespace EvroTra.Tests
{
    /// <summary>View filings by date range and by verifier, and the date picker.</summary>
    public class ViewFilingsTests
    {
        private static SiteClient Open()
        {
            // Logs in as demochecker of company 500001 on a fresh client and opens the page.
            return SiteClient.Login("500001", "demochecker", "Checker@123").Open("viewFilings/viewFilings.aspx");
        }

        private static SiteClient Between(SiteClient site, string from, string to)
        {
            // Field names join the date control's name and its text box's name with a dollar sign,
            // as the page renders them.
            return site.Post(new Dictionary<string, string> { { "DateControl1$txtDate", from }, { "DateControl2$txtDate", to }, { "viewFilingBtn", "Submit" } });
        }

        [Fact]
        public void DateRangeListsEveryKindFiledBetweenThemPaged()
        {
            SiteClient site = Between(Open(), "01-Aug-2026", "30-Nov-2026");
            Assert.Contains("Quarter ended September 2026", site.Html);
            Assert.Contains("Outcome of Board Meeting", site.Html);
            Assert.Contains("02 Aug 2026", site.Html);
            Assert.Contains("30 Sep 2026", site.Html);
            Assert.Contains("12 Aug 2026", site.Html);
            Assert.Contains("Alpha Holdings", site.Html);
            Assert.DoesNotContain("Eta Ventures", site.Html);
            // Clicking the "&gt;" pager of the dgsast grid shows its next page, where a different
            // shareholder replaces the first page's one.
            site.Click("&gt;", "dgsast");
            Assert.Contains("Eta Ventures", site.Html);
            Assert.DoesNotContain("Alpha Holdings", site.Html);
        }

        [Fact]
        public void DateRangeWithNothingFiledSaysSoForEachKind()
        {
            SiteClient site = Between(Open(), "01-Jan-2020", "31-Jan-2020");
            // The leading space in this message is matched exactly as it stands.
            Assert.Contains(" There are no Results Between these dates", site.Html);
            Assert.Contains("There are no SAST Between these dates", site.Html);
            Assert.Contains("There are no Insider tradings Between these dates", site.Html);
        }

        [Fact]
        public void DateRangeNeedsBothDatesInOrder()
        {
            Assert.Contains("Please Select From date", Between(Open(), "", "30-Nov-2026").Alerts());
            Assert.Contains("Please Select To date", Between(Open(), "01-Aug-2026", "").Alerts());
            // A from date after the to date is refused.
            Assert.Contains("From Date cannot be greater than To Date", Between(Open(), "30-Nov-2026", "01-Aug-2026").Alerts());
        }

        [Fact]
        public void VerifierListsWhatTheyVerifiedAndClearsTheDates()
        {
            SiteClient site = Open().Post(new Dictionary<string, string> {
                { "DateControl1$txtDate", "01-Aug-2026" }, { "viewFilingsCheckedDblist", "3" }, { "viewFilingsCheckedBtn", "x" } });
            Assert.Contains("Eta Ventures", site.Html);
            Assert.Contains("31 Dec 2025", site.Html);
            // The verifier search ignores the posted from date: it lists a filing dated before it
            // and leaves out the date search's first shareholder.
            Assert.DoesNotContain("Alpha Holdings", site.Html);
            // The from date box comes back with no value attribute, so the verifier search clears
            // the dates.
            Assert.Contains("name=\"DateControl1$txtDate\" id=\"DateControl1_txtDate\" />", site.Html);
            site.Post(new Dictionary<string, string> { { "viewFilingsCheckedDblist", "7" }, { "viewFilingsCheckedBtn", "x" } });
            // Verifier 7 has verified nothing, which gives the no-records message.
            Assert.Contains("No Records found for Results ", site.Html);
            site.Post(new Dictionary<string, string> { { "viewFilingsCheckedDblist", "3" }, { "viewFilingsCheckedBtn", "x" } });
            // A date search without dates keeps the verifier's list, which still pages.
            Assert.Contains("Please Select From date", Between(site, "", "").Alerts());
            // After the refused date search, the SAST grid still pages through the verifier's
            // list.
            Assert.Contains("Nu Investments", site.Click("&gt;", "dgsast").Html);
            site.Post(new Dictionary<string, string> { { "viewFilingsCheckedDblist", "0" }, { "viewFilingsCheckedBtn", "x" } });
            // Value 0 is the placeholder entry and counts as no user chosen.
            Assert.Contains("Please select user from list", site.Alerts());
            // A company with no verifier has no one to pick.
            SiteClient none = SiteClient.Login("400001", "millsmaker", "User@123").Open("viewFilings/viewFilings.aspx");
            Assert.Contains("Please select user from list", none.Post(new Dictionary<string, string> { { "viewFilingsCheckedBtn", "x" } }).Alerts());
        }

        [Fact]
        public void PickingADayInTheCalendarFillsTheDate()
        {
            // Clicking day 15 in the first date control's calendar posts back the 15th of the
            // month the calendar shows.
            SiteClient site = Open().Click("15", "DateControl1$calDate");
            DateTime today = DateTime.Today;
            string day = new DateTime(today.Year, today.Month, 15).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);
            // The expected text assumes the calendar shows the current month, formatted as
            // two-digit day, three-letter month and four-digit year in the invariant culture.
            Assert.Contains("value=\"" + day + "\" size=\"12\" name=\"DateControl1$txtDate\"", site.Html);
        }
    }
}
