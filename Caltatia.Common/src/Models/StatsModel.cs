/*
 * Derives the net revenue per session and the share of the session price lost to contributions
 * from the input and the computed URSSAF and Carpimko totals.
 */
using System;

namespace Caltatia.Common.Models
{
    public class StatsModel
    {
        public StatsModel(InputModel input, UrssafModel urssaf, CarpimkoModel carpimko)
        {
            var nbSessionPerYear = input.NbSessionPerWeek * input.NbWorkingWeek;
            // Session counts or prices below 0.1 give 0 instead of a division by zero.
            NetRevenuePerSession = Math.Abs(nbSessionPerYear) < 0.1 ? 0 : (input.GrossProfit - urssaf.YearResult - carpimko.YearTotal) / nbSessionPerYear;
            TaxRatePerSession = Math.Abs(input.RevenuePerSession) < 0.1 ? 0 : (input.RevenuePerSession - NetRevenuePerSession) / input.RevenuePerSession;

        }

        public double NetRevenuePerSession { get; private set; }
        public double TaxRatePerSession { get; private set; }
    }
}
