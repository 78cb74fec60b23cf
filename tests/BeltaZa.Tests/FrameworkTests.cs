/*
 * Unit tests for the framework library: string encryption, log event text, statistics date
 * arithmetic, constant lookups, safe conversions and thumbnail creation. Each test calls static
 * helpers or builds fresh event objects, so the tests share no state. The thumbnail test is the
 * only one that touches the file system, and it writes and deletes its own temporary PNG.
 */
using System;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Web;
using BeltaZa.Framework.Universal;
using BeltaZa.Framework.Universal.Logging;
using BeltaZa.Framework.Universal.Retail;
using BeltaZa.Framework.Universal.Utilities;
using Xunit;
using Crypto = BeltaZa.Framework.Universal.Encryption.Encryption;
using FrameworkConstants = BeltaZa.Framework.Universal.Constants.Constants;
using Enums = BeltaZa.Framework.Universal.Enums.Enums;

namespace BeltaZa.Tests
{
    public class EncryptionTests
    {
        [Fact]
        public void EncryptRoundTripsAndIsDeterministic()
        {
            string cipher = Crypto.Encrypt("alice@example.com", "key-one");
            Assert.NotEqual("alice@example.com", cipher);
            // The same text and key must give the same cipher text every time.
            Assert.Equal(cipher, Crypto.Encrypt("alice@example.com", "key-one"));
            Assert.Equal("alice@example.com", Crypto.Decrypt(cipher, "key-one"));
        }

        [Fact]
        public void DecryptWithWrongKeyFails()
        {
            string cipher = Crypto.Encrypt("secret", "key-one");
            string result = null;
            Exception error = Record.Exception(() => result = Crypto.Decrypt(cipher, "key-two"));
            // A wrong key may raise CryptographicException or return some other text. Either
            // outcome passes; only getting "secret" back fails.
            Assert.True(error is CryptographicException || result != "secret");
        }
    }

    /// <summary>Reaches the protected integrity text that BaseEvent.Integrity contributes.</summary>
    public class IntegrityEvent : BaseEvent
    {
        /// <summary>
        /// Exposes the protected integrity text so the tests can inspect it.
        /// </summary>
        public string Text() { return GenerateIntegrityEventLogText(); }
    }

    public class EventTextTests
    {
        [Fact]
        public void BaseEventTextHoldsContextAndAdditionalProperties()
        {
            var e = new BaseEvent { Message = "disk full", Source = "Cache", LogSource = Enums.LogSource.Client };
            e.AddAdditionalProperty("user", "bob");
            e.AddAdditionalProperty("drive", "C");
            // The value holds a pipe and an encoded pipe, to check that property text is written
            // as given, neither escaped nor decoded.
            e.AddAdditionalProperty("filter", "a|b%7C");
            string text = e.GenerateBaseEventLogText();
            Assert.Contains("Event message: disk full", text);
            Assert.Contains("Application type: Client", text);
            Assert.Contains("Machine name: " + Environment.MachineName, text);
            // Additional properties appear in insertion order, one "name: value" per line.
            Assert.Contains("user: bob" + Environment.NewLine + "drive: C" + Environment.NewLine + "filter: a|b%7C", text);
            // SourceComputer holds the machine name without being set.
            Assert.Equal(Environment.MachineName, e.SourceComputer);
        }

        [Fact]
        public void ExceptionEventTextAddsExceptionFieldsAndUnknownHelpLink()
        {
            var e = new ExceptionEvent { Message = "boom", StackTrace = "at X.Y()", HResult = -5, FullErrorContent = "full" };
            string text = e.GenerateExceptionEventText();
            // Type is Exception without being set.
            Assert.Equal(Enums.LogType.Exception, e.Type);
            Assert.StartsWith("Event message: boom", text);
            Assert.Contains("Stack trace: at X.Y()", text);
            Assert.Contains("HResult: -5", text);
            // No help link was set, so the text reads "Unknown".
            Assert.Contains("Help link: Unknown", text);
            // FullErrorContent comes last in the text.
            Assert.EndsWith("full", text);
        }

        [Fact]
        public void CreateEventMarksAMessageWithItsReason()
        {
            // Type starts as Exception so the assert below shows that CreateEvent overwrites it
            // with Message.
            var e = new IntegrityEvent { Type = Enums.LogType.Exception };
            e.CreateEvent(new Reasons { Message = "login refused" }, "user=bob");
            Assert.Equal(Enums.LogType.Message, e.Type);
            Assert.Equal(Enums.LogSeverity.Information, e.Severity);
            string text = e.Text();
            Assert.Contains("Reason: login refused", text);
            Assert.Contains("Source Computer: " + Environment.MachineName, text);
            // The extra-data string passed to CreateEvent closes the integrity text.
            Assert.EndsWith("Extra data: user=bob", text);
        }

        [Fact]
        public void AdditionalPropertiesWithAnOddPieceCountThrow()
        {
            var e = new BaseEvent();
            // The string is read as pipe-separated name and value pieces. Three pieces leave the
            // last name with no value, and the test expects IndexOutOfRangeException.
            Assert.Throws<IndexOutOfRangeException>(() => e.AdditionalPropertiesToCollection("a|1|b"));
        }
    }

    public class StatisticsConversionTests
    {
        [Fact]
        public void PriorPeriodsStepBackByTheirUnit()
        {
            var start = new DateTime(2024, 5, 17);
            // Two weeks back from 17 May 2024 is 3 May. Two quarters back is six months, which is
            // 17 November 2023. Session ignores the count and returns the start unchanged.
            Assert.Equal(new DateTime(2024, 5, 3), StatisticsConversion.ToPriorPeriod(Enums.StatisticsPeriod.Weekly, 2, start));
            Assert.Equal(new DateTime(2023, 11, 17), StatisticsConversion.ToPriorPeriod(Enums.StatisticsPeriod.Quarterly, 2, start));
            Assert.Equal(start, StatisticsConversion.ToPriorPeriod(Enums.StatisticsPeriod.Session, 9, start));
        }

        [Fact]
        public void GraphingPeriodsAlignToThePeriodStart()
        {
            var thursday = new DateTime(2024, 5, 16, 13, 0, 0);
            // Thursday 16 May aligns to Monday 13 May and then steps back 25 weeks. Quarterly
            // aligns to 1 April, the quarter start, and steps back 75 months, which is 25
            // quarters. Yearly aligns to 1 January and steps back 25 years, from 2024 to 1999.
            Assert.Equal(new DateTime(2024, 5, 13).AddDays(-7 * 25), StatisticsConversion.ToGraphingPeriods(Enums.StatisticsPeriod.Weekly, thursday));
            Assert.Equal(new DateTime(2024, 4, 1).AddMonths(-75), StatisticsConversion.ToGraphingPeriods(Enums.StatisticsPeriod.Quarterly, thursday));
            Assert.Equal(new DateTime(1999, 1, 1), StatisticsConversion.ToGraphingPeriods(Enums.StatisticsPeriod.Yearly, thursday));
        }

        [Fact]
        public void PriorWeekStartsOnLastWeeksMonday()
        {
            var start = StatisticsConversion.ToStartDate(Enums.StatisticsHistory.PriorWeek);
            Assert.Equal(DayOfWeek.Monday, start.DayOfWeek);
            // Last week's Monday is 7 days back when today is Monday and 13 days back when today
            // is Sunday.
            Assert.InRange((DateTime.Today - start).TotalDays, 7, 13);
        }

        [Fact]
        public void PercentageOfMonthUsesTheMonthLength()
        {
            // Day 15 of a 30-day April gives 0.5. 29 February 2024 gives 1, because February has
            // 29 days in that leap year.
            Assert.Equal(0.5m, StatisticsConversion.PercentageMonthComplete(new DateTime(2024, 4, 15)));
            Assert.Equal(1m, StatisticsConversion.PercentageMonthComplete(new DateTime(2024, 2, 29)));
        }

        [Fact]
        public void PastMonthAndQuarterEndsAreTheLastSecondOfTheirPeriod()
        {
            // Measured from today, so a wrong end shows only while today's month or quarter ends
            // before the 31st.
            for (int n = 0; n <= 12; n++)
            {
                // The end of past month n is one second before the start of past month n-1, the
                // month that follows it.
                Assert.Equal(StatisticsConversion.PastCalendarMonth(n - 1).AddSeconds(-1), StatisticsConversion.PastCalendarMonthEnd(n));
                Assert.Equal(StatisticsConversion.PastCalendarQuarter(n - 1).AddSeconds(-1), StatisticsConversion.PastCalendarQuarterEnd(n));
            }
        }
    }

    public class UtilityTests
    {
        [Fact]
        public void ConstantsLookUpByValueAndJoin()
        {
            Assert.Equal(1, FrameworkConstants.GetEnumerableValue("Ding", FrameworkConstants.AlertTone));
            // A name missing from the table gives 0.
            Assert.Equal(0, FrameworkConstants.GetEnumerableValue("Missing", FrameworkConstants.AlertTone));
            // Pairs are written as value#name, joined by pipes, from the highest value down.
            Assert.Equal("3#EveryConfirm|2#FirstConfirm|1#NoConfirm|0#None", FrameworkConstants.GetDelimitedEnumerableWithValue(FrameworkConstants.AuditMode));
            Assert.StartsWith("Chimes|Ding|", FrameworkConstants.GetDelimitedEnumerable(FrameworkConstants.AlertTone));
        }

        [Fact]
        public void RetailPurchasePortalCarriesTheMaskedUser()
        {
            string url = Gateway.GetRetailPurchasePortal("bob", "pw");
            string prefix = Gateway.GetRetailPortal() + "?req=";
            Assert.StartsWith(prefix, url);
            // The req value is URL-decoded and then XOR-decoded. The test expects the user name, a
            // pipe and the first character of the password.
            Assert.Equal("bob|p", Crypto.XorEncryptDecrypt(HttpUtility.UrlDecode(url.Substring(prefix.Length))));
        }

        [Fact]
        public void SafeIntFallsBackToTheDefault()
        {
            // Surrounding spaces are tolerated.
            Assert.Equal(12, Conversion.ToSafeInt(" 12 "));
            Assert.Equal(5, Conversion.ToSafeInt("abc", 5));
            // A parsed zero is kept; it is not replaced by the default.
            Assert.Equal(0, Conversion.ToSafeInt("0", 7));
            Assert.Equal(3, Conversion.ToSafeInt(null, 3));
            Assert.Equal(string.Empty, Conversion.ToSafeString(null));
        }

        [Fact]
        public void ThumbnailKeepsTheAspectRatio()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            using (var original = new Bitmap(200, 100)) original.Save(path);
            using (Bitmap thumb = Imaging.CreateThumbnail(path, 50, 50))
            {
                // A 200x100 image fitted into a 50x50 box scales by the tighter factor, 50/200 =
                // 0.25, which gives 50x25.
                Assert.Equal(new Size(50, 25), thumb.Size);
            }
            using (Bitmap small = Imaging.CreateThumbnail(path, 400, 400))
            {
                // A box larger than the image leaves it at its own size; it is not enlarged.
                Assert.Equal(new Size(200, 100), small.Size);
            }
            File.Delete(path);
            // Once the file is gone, the helper returns null and does not throw.
            Assert.Null(Imaging.CreateThumbnail(path, 50, 50));
        }
    }
}
