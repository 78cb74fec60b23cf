using System;
using StatisticsHistory = BeltaZa.Framework.Universal.Enums.Enums.StatisticsHistory;
using StatisticsPeriod = BeltaZa.Framework.Universal.Enums.Enums.StatisticsPeriod;

namespace BeltaZa.Framework.Universal
{
    public class StatisticsConversion
    {
        /// <summary>
        /// Provides the fraction of the week completed for a given date
        /// </summary>
        /// <param name="dat">Date in the week</param>
        public static decimal PercentageWeekComplete(DateTime dat)
        {
            // DayOfWeek counts from Sunday as 0, so Sunday gives 0 and Saturday gives 6/7 (about
            // 0.857). This differs from the Monday-start weeks used elsewhere in this class.
            return (decimal)(Convert.ToInt32(dat.DayOfWeek)) / 7;
        }

        /// <summary>
        /// Provides the fraction of the month completed for a given date
        /// </summary>
        /// <param name="dat">Date in the month</param>
        public static decimal PercentageMonthComplete(DateTime dat)
        {
            // Going to the first of next month and back one day gives the last day of the month.
            // For the 15th of a 30-day month that is 15/30 = 0.5, and the last day gives exactly
            // 1.
            DateTime lastDayOfMonth;
            DateTime currentmonth = new DateTime(dat.Year, dat.Month, 1);
            currentmonth = currentmonth.AddMonths(1);
            lastDayOfMonth = currentmonth.AddDays(-1);
            return (decimal)(dat.Day) / (decimal)(lastDayOfMonth.Day);
        }

        /// <summary>
        /// Provides the fraction of the year completed for a given date
        /// </summary>
        /// <param name="dat">Date in the year</param>
        public static decimal PercentageYearComplete(DateTime dat)
        {
            return (decimal)(dat.DayOfYear) / (decimal)(new DateTime(dat.Year, 12, 31).DayOfYear);
        }

        /// <summary>
        /// Provides the fraction of the current quarter completed for a given date
        /// </summary>
        /// <param name="dat">Date in the quarter</param>
        public static decimal PercentageQuarterComplete(DateTime dat)
        {
            // The period length and its start come from today's quarter, not from the quarter of
            // dat. The result is measured against the current quarter.
            TimeSpan TotalDaysInPeriod = ToEndDate(StatisticsHistory.CurrentQuarter).Subtract(ToStartDate(StatisticsHistory.CurrentQuarter));
            TimeSpan DaysIntoQuarter = dat.Subtract(ToStartDate(StatisticsHistory.CurrentQuarter));

            // The length runs from the quarter start to the start of the next quarter, so the last
            // day before that boundary gives slightly under 1.
            return Convert.ToDecimal(DaysIntoQuarter.TotalDays / TotalDaysInPeriod.TotalDays);
        }

        /// <summary>
        /// Provides the fraction of the current halfyear completed for a given date
        /// </summary>
        /// <param name="dat">Date in the halfyear</param>
        public static decimal PercentageHalfYearComplete(DateTime dat)
        {
            // Like the quarter version, this measures against the half-year containing today,
            // whatever date is passed.
            TimeSpan TotalDaysInPeriod = ToEndDate(StatisticsHistory.CurrentHalfyear).Subtract(ToStartDate(StatisticsHistory.CurrentHalfyear));
            TimeSpan DaysIntoHalfyear = dat.Subtract(ToStartDate(StatisticsHistory.CurrentHalfyear));

            return Convert.ToDecimal(DaysIntoHalfyear.TotalDays / TotalDaysInPeriod.TotalDays);
        }

        /// <summary>
        /// Provides the date range from statement
        /// </summary>
        /// <param name="history">History selection</param>
        public static DateTime ToStartDate(StatisticsHistory history)
        {
            if (history == StatisticsHistory.AllToDate)
            {
                return new DateTime(2000, 1, 1);
            }
            else if (history == StatisticsHistory.PriorYear)
            {
                return PastCalendarYear();
            }
            else if (history == StatisticsHistory.PriorHalfyear)
            {
                // In January to June the previous half-year began on 1 July of last year.
                // Otherwise it began on 1 January of this year.
                if (DateTime.Now.Month <= 6)
                {
                    return new DateTime(DateTime.Now.Year - 1, 7, 1);
                }
                else
                {
                    return new DateTime(DateTime.Now.Year, 1, 1);
                }
            }
            else if (history == StatisticsHistory.PriorQuarter)
            {
                //Current months past start of calendar quarter
                int monthsOffsetQuarter = MonthsPastStartQuarter(DateTime.Now);

                //Go up three months, from the start of the quarter with offset
                DateTime start = DateTime.Now.AddMonths(monthsOffsetQuarter - 3);

                // AddMonths may shift the day for short months, but only year and month are kept,
                // so the result is always the first of the month. In May the offset is -1, so Now
                // moves back 4 months to January and the result is 1 January.
                return new DateTime(start.Year, start.Month, 1);
            }
            else if (history == StatisticsHistory.PriorMonth)
            {
                return PastCalendarMonth();
            }
            else if (history == StatisticsHistory.PriorWeek)
            {
                return PastCalendarWeek(DayOfWeek.Monday);
            }
            else if (history == StatisticsHistory.CurrentYear)
            {
                return CurrentYear();
            }
            else if (history == StatisticsHistory.CurrentHalfyear)
            {
                if (DateTime.Now.Month <= 6)
                {
                    return new DateTime(DateTime.Now.Year, 1, 1);
                }
                else
                {
                    return new DateTime(DateTime.Now.Year, 7, 1);
                }
            }
            else if (history == StatisticsHistory.CurrentQuarter)
            {
                //Current months past start of calendar quarter
                int monthsOffsetQuarter = MonthsPastStartQuarter(DateTime.Now);

                //Go back to the start of the quarter with offset
                DateTime start = DateTime.Now.AddMonths( monthsOffsetQuarter);

                return new DateTime(start.Year, start.Month, 1);
            }
            else if (history == StatisticsHistory.CurrentMonth)
            {
                return CurrentCalendarMonth();
            }
            else
            {
                // Any value not matched above falls through to the start of the current
                // Monday-based week.
                return CurrentCalendarWeek(DayOfWeek.Monday);
            }
        }

        /// <summary>
        /// Provides the date range from statement
        /// </summary>
        /// <param name="history">History selection</param>
        public static DateTime ToEndDate(StatisticsHistory history)
        {
            // Every branch except AllToDate returns the start of the following period, which acts
            // as an exclusive upper bound. It is not the last second of the period, unlike
            // CurrentCalendarMonthEnd and similar methods.
            if (history == StatisticsHistory.AllToDate)
            {
                return DateTime.Now;
            }
            else if (history == StatisticsHistory.PriorYear || history == StatisticsHistory.CurrentYear)
            {
                // Each end is derived from ToStartDate, so both calls read DateTime.Now
                // separately.
                return ToStartDate(history).AddYears(1);
            }
            else if (history == StatisticsHistory.PriorHalfyear || history == StatisticsHistory.CurrentHalfyear)
            {
                return ToStartDate(history).AddMonths(6);
            }
            else if (history == StatisticsHistory.PriorQuarter || history == StatisticsHistory.CurrentQuarter)
            {
                return ToStartDate(history).AddMonths(3);
            }
            else if (history == StatisticsHistory.PriorMonth || history == StatisticsHistory.CurrentMonth)
            {
                return ToStartDate(history).AddMonths(1);
            }
            else
            {
                return ToStartDate(history).AddDays(7);
            }
        }

        /// <summary>
        /// Calculates the start time for our generated sequence
        /// based on the ending date/time and desired period format
        /// </summary>
        /// <param name="statPeriod">The units this graph will display</param>
        /// <param name="endingDate">The ending date the graph should display</param>
        public static DateTime ToGraphingPeriods(StatisticsPeriod statPeriod, DateTime endingDate)
        {
            // Session, or any period without a case, returns today at midnight.
            DateTime startingDate = DateTime.Today;

            switch (statPeriod)
            {
                case StatisticsPeriod.Daily:
                    // Every graph spans 25 units back from the aligned ending date.
                    startingDate = ToPriorPeriod(StatisticsPeriod.Daily, 25, StripTime(endingDate));
                    break;

                case StatisticsPeriod.Weekly:
                    // DaysPastStartWeek returns zero or a negative count, so adding it moves back
                    // to the Monday of that week. From a Thursday it adds -3.
                    startingDate = ToPriorPeriod(StatisticsPeriod.Weekly, 25, StripTime(endingDate).AddDays(DaysPastStartWeek(StripTime(endingDate), DayOfWeek.Monday)));
                    break;

                case StatisticsPeriod.Monthly:
                    startingDate = ToPriorPeriod(StatisticsPeriod.Monthly, 25, new DateTime(endingDate.Year, endingDate.Month, 1));
                    break;

                case StatisticsPeriod.Quarterly:
                    // MonthsPastStartQuarter returns 0, -1 or -2. Negating it gives a positive
                    // unit count, which steps back to the first month of the quarter. For 17 May
                    // that gives 1 May, then 1 April, then 75 months further back.
                    startingDate = ToPriorPeriod(StatisticsPeriod.Quarterly, 25, ToPriorPeriod(StatisticsPeriod.Monthly, -MonthsPastStartQuarter(endingDate), new DateTime(endingDate.Year, endingDate.Month, 1)));
                    break;

                case StatisticsPeriod.Yearly:
                    startingDate = ToPriorPeriod(StatisticsPeriod.Yearly, 25, new DateTime(endingDate.Year, 1, 1));
                    break;
            }

            return startingDate;
        }

        /// <summary>
        /// Metric for going back a given number of unit.
        /// </summary>
        /// <param name="period">The units</param>
        /// <param name="units">The number of units</param>
        public static DateTime ToPriorPeriod(StatisticsPeriod period, int units)
        {
            return ToPriorPeriod(period, units, DateTime.Now);
        }

        /// <summary>
        /// Metric for going back a given number of unit, starting with a given date.
        /// </summary>
        /// <param name="period">The units</param>
        /// <param name="units">The number of units</param>
        /// <param name="startDate">The starting date</param>
        public static DateTime ToPriorPeriod(StatisticsPeriod period, int units, DateTime startDate)
        {
            // Units are subtracted, so a negative count moves the date forward. Session returns
            // the date unchanged.
            switch (period)
            {
                case StatisticsPeriod.Session:
                    return startDate;

                case StatisticsPeriod.Daily:
                    return startDate.AddDays(-units);

                case StatisticsPeriod.Weekly:
                    return startDate.AddDays(-(7 * units));

                case StatisticsPeriod.Monthly:
                    return startDate.AddMonths(-units);

                case StatisticsPeriod.Quarterly:
                    return startDate.AddMonths(-(3 * units));

                case StatisticsPeriod.Yearly:
                    return startDate.AddYears(-units);

                default:
                    return startDate;
            }
        }

        /// <summary>
        /// Provides the a month from today based on the StatisticsPeriod.Monthly interval.
        /// </summary>
        public static DateTime PastCalendarMonth()
        {
            // Only year and month of one month ago are kept, so the result is the first of the
            // previous month.
            DateTime lastPeriod = ToPriorPeriod(StatisticsPeriod.Monthly, 1);
            return new DateTime(lastPeriod.Year, lastPeriod.Month, 1);
        }

        /// <summary>
        /// Provides a DateTime that is a given amount of months from current calendar month.
        /// </summary>
        public static DateTime PastCalendarMonth(int months)
        {
            return CurrentCalendarMonth().AddMonths(-months);
        }

        /// <summary>
        /// Provides a DateTime that is the end of a given amount of months from current calendar month.
        /// </summary>
        public static DateTime PastCalendarMonthEnd(int months)
        {
            return PastCalendarMonth(months).AddMonths(1).AddSeconds(-1);
        }


        /// <summary>
        /// Gives the proper finish date for a month
        /// </summary>
        /// <param name="startOfMonth">Start of a day in a month</param>
        public static DateTime GetMonthEnd(DateTime startOfMonth)
        {
            // DateTime.DaysInMonth accounts for leap years. The time of day in the argument is
            // dropped.
            int daysInMonth = DateTime.DaysInMonth(startOfMonth.Year, startOfMonth.Month);
            return new DateTime(startOfMonth.Year, startOfMonth.Month, daysInMonth);
        }

        /// <summary>
        /// Provides the proper number of months back from today, taking the current time of year
        /// into account.  This is a work around for MS's not being able to subtract multiple years from 
        /// today.
        /// </summary>
        /// <param name="MonthsPrevious">Months before today (12 or greater for whole years).</param>
        public static DateTime GetCalendarMonth(int MonthsPrevious)
        {
            int yearsOut = 0;
            int monthsOut = 0;

            // Zero or negative input leaves both offsets at 0, which yields the first of the
            // current month.
            if (MonthsPrevious > 0)
            {
                // For 14 the split is 1 year and 2 months.
                yearsOut = MonthsPrevious / 12;
                monthsOut = MonthsPrevious % 12;
            }

            int yearsRet = DateTime.Now.Year - yearsOut;
            int monthsRet = DateTime.Now.Month - monthsOut;

            int daysRet = 1;

            // Borrow a year when the month count drops below 1. In February, 2 months back gives
            // 0, which becomes December of the previous year.
            if (monthsRet < 1)
            {
                yearsRet--;
                monthsRet += 12;
            }

            return new DateTime(yearsRet, monthsRet, daysRet);
        }

        /// <summary>
        /// Gives the start of the current day
        /// </summary>
        public static DateTime CurrentCalendarDayStart()
        {
            return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
        }

        /// <summary>
        /// Gives the end of the current day
        /// </summary>
        public static DateTime CurrentCalendarDayEnd()
        {
            return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
        }

        /// <summary>
        /// Gives the start of the previous day
        /// </summary>
        public static DateTime PriorCalendarDayStart()
        {
            DateTime lastPeriod = ToPriorPeriod(StatisticsPeriod.Daily, 1);
            return new DateTime(lastPeriod.Year, lastPeriod.Month, lastPeriod.Day, 0, 0, 0);
        }

        /// <summary>
        /// Gives the start of the day for a given number of days prior to today.
        /// </summary>
        public static DateTime PastCalendarDay(int days)
        {
            return CurrentCalendarDayStart().AddDays(-days);
        }

        /// <summary>
        /// Gives the end of the day for a given number of days prior to today.
        /// </summary>
        public static DateTime PastCalendarDayEnd(int days)
        {
            return CurrentCalendarDayEnd().AddDays(-days);
        }

        /// <summary>
        /// Gives the end of the previous day
        /// </summary>
        public static DateTime PriorCalendarDayEnd()
        {
            DateTime lastPeriod = ToPriorPeriod(StatisticsPeriod.Daily, 1);
            return new DateTime(lastPeriod.Year, lastPeriod.Month, lastPeriod.Day, 23, 59, 59);
        }

        /// <summary>
        /// Gives the proper start date for the current quarter
        /// </summary>
        public static DateTime CurrentCalendarQuarter()
        {
            //Current months past start of calendar quarter
            int monthsOffsetQuarter = MonthsPastStartQuarter(DateTime.Now);

            //Go back to the start of the quarter with offset
            DateTime start = DateTime.Now.AddMonths(monthsOffsetQuarter);

            return new DateTime(start.Year, start.Month, 1);
        }

        /// <summary>
        /// Gives the proper finish date for a quarter
        /// </summary>
        public static DateTime CurrentCalendarQuarterEnd()
        {
            DateTime Start = CurrentCalendarQuarter();
            Start = Start.AddMonths(3);
            // One second before the next quarter begins. For a quarter starting 1 April this is 30
            // June 23:59:59.
            return Start.AddSeconds(-1);
        }

        /// <summary>
        /// The date n quarters ago
        /// </summary>
        /// <param name="quarters">Quarters (3 months back)</param>
        public static DateTime PastCalendarQuarter(int quarters)
        {
            // The start is always the first of a month, so subtracting whole quarters stays on
            // quarter starts.
            return CurrentCalendarQuarter().AddMonths(-(3 * quarters));
        }

        /// <summary>
        /// The date n quarters ago
        /// </summary>
        /// <param name="quarters">Quarters (3 months back)</param>
        public static DateTime PastCalendarQuarterEnd(int quarters)
        {
            return PastCalendarQuarter(quarters).AddMonths(3).AddSeconds(-1);
        }

        public static DateTime CurrentCalendarMonth()
        {
            return new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        }

        /// <summary>
        /// Gives the proper finish date for a month
        /// </summary>
        public static DateTime CurrentCalendarMonthEnd()
        {
            // The first of next month minus one second gives the last second of the current month.
            DateTime End = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            End = End.AddMonths(1);
            return End.AddSeconds(-1);
        }

        public static DateTime CurrentYear()
        {
            return new DateTime(DateTime.Now.Year, 1, 1);
        }

        public static DateTime CurrentYearEnd()
        {
            return new DateTime(DateTime.Now.Year, 12, 31, 23, 59, 59);
        }

        public static DateTime PastCalendarYear()
        {
            return new DateTime(ToPriorPeriod(StatisticsPeriod.Yearly, 1).Year, 1, 1);
        }

        public static DateTime PastCalendarYear(int years)
        {
            return CurrentYear().AddYears(-years);
        }

        public static DateTime PastCalendarYearEnd(int years)
        {
            return CurrentYearEnd().AddYears(-years);
        }

        /// <summary>
        /// Provides the start of last week's Calendar Week
        /// </summary>
        /// <param name="startingDay">Starting day of the week</param>
        public static DateTime PastCalendarWeek(DayOfWeek startingDay)
        {
            /* start by taking today, and moving back to last info-day. so it is not a rolling week.*/
            DateTime weekStart = DateTime.Now.AddDays(-7);
            // weekStart is at first the date seven days back, on any day of the week. daysOffset is
            // zero or negative.
            int daysOffset = DaysPastStartWeek(weekStart, startingDay);

            weekStart = weekStart.AddDays(daysOffset);

            return StripTime(weekStart);
        }

        /// <summary>
        /// Provides the start of last week's Calendar Week
        /// </summary>
        /// <param name="startingDay">Starting day of the week</param>
        public static DateTime PastCalendarWeekFixed(DayOfWeek startingDay)
        {
            /* start by taking today, and moving back to last info-day. so it is not a rolling week.*/
            DateTime weekStart = DateTime.Now.AddDays(-7);
            // Stepping back seven days and then to the week's first day gives the start of last
            // week. From a Wednesday with a Monday start, this goes back to last Wednesday and
            // then to the Monday two days before it.
            int daysOffset = DaysPastStartWeek(weekStart, startingDay);

            weekStart = weekStart.AddDays(daysOffset);

            return StripTime(weekStart);
        }

        public static DateTime PastCalendarWeek(DayOfWeek startingDay, int weeks)
        {
            return CurrentCalendarWeek(startingDay).AddDays(-(7 * weeks));
        }

        public static DateTime PastCalendarWeekEnd(DayOfWeek startingDay, int weeks)
        {
            return CurrentCalendarWeekEnd(startingDay).AddDays(-(7 * weeks));
        }

        /// <summary>
        /// Provides the start of this week's Calendar Week
        /// </summary>
        /// <param name="startingDay">Starting day of the week</param>
        public static DateTime CurrentCalendarWeek(DayOfWeek startingDay)
        {
            // The offset is 0 to -6, so adding it lands on the most recent startingDay, today
            // included.
            int daysOffset = DaysPastStartWeek(DateTime.Now, startingDay);
            DateTime weekStart = DateTime.Now.AddDays(daysOffset);
            return StripTime(weekStart);
        }

        /// <summary>
        /// Provides the end of this week's Calendar Week
        /// </summary>
        /// <param name="startingDay">Starting day of the week</param>
        public static DateTime CurrentCalendarWeekEnd(DayOfWeek startingDay)
        {
            DateTime Start = CurrentCalendarWeek(startingDay);
            Start = Start.AddDays(7);
            // Seven days on from the week start, minus one second, gives the last second of the
            // week.
            return Start.AddSeconds(-1);
        }

        /// <summary>
        /// Provides the DateTime without the time element
        /// </summary>
        /// <param name="date">Date Time to be modified</param>
        private static DateTime StripTime(DateTime date)
        {
            // The new value has DateTimeKind.Unspecified whatever the input's Kind was.
            return new DateTime(date.Year, date.Month, date.Day);
        }

        /// <summary>
        /// Provides the current number of months past the beginning of the quarter
        /// </summary>
        /// <param name="date">Day within the quarter</param>
        private static int MonthsPastStartQuarter(DateTime date)
        {
            // The result is 0, -1 or -2, negative so callers can pass it straight to AddMonths to
            // reach the quarter's first month.
            if (date.Month == 1 || date.Month == 4 || date.Month == 7 || date.Month == 10)
            {
                return 0;
            }
            else
            {
                if (date.Month == 2 || date.Month == 5 || date.Month == 8 || date.Month == 11)
                {
                    return -1;
                }
                else
                {
                    return -2;
                }
            }
        }

        /// <summary>
        /// Provides the current number of days past the beginning of the week 
        /// for a given date and start week
        /// </summary>
        /// <param name="date">Date in the week</param>
        /// <param name="startingDay">Starting day of the week</param>
        public static int DaysPastStartWeek(DateTime date, DayOfWeek startingDay)
        {
            // The loop below steps back at most six days, so the result is always between -6 and
            // 0, never positive.
            if (date.DayOfWeek == startingDay)
            {
                return 0;
            }

            DateTime dt = date;
            int daysOffset = 0;

            while (dt.DayOfWeek != startingDay)
            {
                daysOffset--;
                dt = dt.AddDays(-1);
            }

            return daysOffset;
        }
    }
}
