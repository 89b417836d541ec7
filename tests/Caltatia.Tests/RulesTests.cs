/*
 * Checks the calculations against figures worked out by hand. Each test builds an InputModel,
 * usually through Revenue so that revenue and profit coincide, and feeds it to CarpimkoBll,
 * UrssafBll, TaxModel, StatsModel or ResultViewModel. Most comparisons are to six decimals. The
 * last test runs the whole chain: the Carpimko total enters the Urssaf CSG base, and that CSG
 * enters the tax base.
 */
using Caltatia.Common.BusinessLogicLayer;
using Caltatia.Common.Models;
using Caltatia.Common.ViewModels;
using Xunit;

namespace Caltatia.Tests
{
    /// <summary>
    /// The rules the results rest on, with the 2014 rates; expected figures worked out by hand.
    /// </summary>
    public class RulesTests
    {
        /// <summary>
        /// One session a year at the given price and no charges: every revenue figure equals it.
        /// </summary>
        private static InputModel Revenue(double revenue)
        {
            // With no charges and no Madelin, profit equals revenue, and one session over one week
            // makes the yearly revenue the given price, so Revenue(50000) yields 50000 of both.
            return new InputModel { NbSessionPerWeek = 1, NbWorkingWeek = 1, RevenuePerSession = revenue, ProfessionalCharges = 0 };
        }

        /// <summary>
        /// In the middle row, 24754 is 50000 less 25246. That revenue above the first ceiling earns
        /// its share of 128333 of the 22 points between the fixed 8 and the maximum 30.
        /// </summary>
        [Theory]
        // below the first complementary ceiling: fixed fee only; both base slices uncapped
        [InlineData(20000, 20000 * 0.0823 + 20000 * 0.0187, 1400, 8)]
        // between the ceilings: slice 1 capped at 38040, 24754 of variable complementary revenue
        [InlineData(50000, 38040 * 0.0823 + 50000 * 0.0187, 1400 + 24754 * 0.03, 8 + 24754.0 / 128333 * 22)]
        // above both: slice 2 capped at 5 x 38040, complementary capped at 128333
        [InlineData(200000, 38040 * 0.0823 + 190200 * 0.0187, 1400 + 128333 * 0.03, 30)]
        public void Carpimko_SlicesAndComplementaryCeilings(double revenue, double baseRegime, double complementary, double complementaryPoints)
        {
            var carpimko = CarpimkoBll.Compute(Revenue(revenue));

            Assert.Equal(baseRegime, carpimko.BaseRegime, 6);
            Assert.Equal(complementary, carpimko.ComplementaryRegime, 6);
            Assert.Equal(complementaryPoints, carpimko.ComplementaryRegimePensionIndex, 6);
            // the conventioned-physician regime takes 40% of the profit, capped at 5 x 38040
            var asv = 0.004 * System.Math.Min(revenue, 190200) * 0.4 + 190;
            // At 50000 this gives 0.004 x 50000 x 0.4 + 190 = 270.
            Assert.Equal(asv, carpimko.ConventionnedPhysicianRegime, 6);
            // YearTotal adds a fixed 654 to the three regime amounts.
            Assert.Equal(baseRegime + complementary + asv + 654, carpimko.YearTotal, 6);
        }

        /// <summary>
        /// Both upper rows start from 899.646. At 60000, the 18156 above 41844 splits into 11412
        /// for the middle band and 6744 charged at 5.25%.
        /// </summary>
        [Theory]
        [InlineData(30000, 645)]
        // 899.646 + (0.0215 + 0.031 x 5706 / 53256) x 5706
        [InlineData(47550, 1041.27707)]
        // middle band capped at 53256: 899.646 + (0.0215 + 0.031 x 11412 / 53256) x 11412 + 0.0525 x 6744
        [InlineData(60000, 1574.87229)]
        public void Urssaf_AllocationBands(double revenue, double allocation)
        {
            // With an all-zero CarpimkoModel, the allocation base is the revenue alone; the CSG
            // test below shows the first Carpimko value being added to it.
            var urssaf = UrssafBll.Compute(Revenue(revenue), new CarpimkoModel(0, 0, 0, 0));

            Assert.Equal(allocation, urssaf.Allocation, 4);
        }

        [Fact]
        public void Urssaf_CsgOnContributionsAndRevenue()
        {
            var input = Revenue(30000);
            input.DeHc = 1000;
            var urssaf = UrssafBll.Compute(input, new CarpimkoModel(1000, 0, 0, 0));

            // health: 0.0011 x 30000 + 0.0981 x 1000; allocation on 31000: 666.5
            Assert.Equal(33 + 98.1, urssaf.HealthInsurance, 6);
            // CSG is 8% of both contributions plus 32000, which is the 30000 of revenue with both
            // amounts of 1000. Of its 8 points, 5.1 are deductible.
            var csg = 0.08 * (131.1 + 666.5 + 31000 + 1000);
            Assert.Equal(csg, urssaf.Csg, 6);
            Assert.Equal(csg * 5.1 / 8, urssaf.CsgDeductible, 6);
            // YearResult adds fixed amounts of 94 and 31 to health, allocation and CSG, and
            // MonthResult is a twelfth of it.
            Assert.Equal(131.1 + 666.5 + csg + 94 + 31, urssaf.YearResult, 6);
            Assert.Equal(urssaf.YearResult / 12, urssaf.MonthResult, 6);
        }

        /// <summary>
        /// In the 30000 row, 9690 stays untaxed, 17074 pays 14% and 3236 pays 30%. The 200000 row
        /// leaves the same 9690 untaxed, while 5000 stays under it entirely.
        /// </summary>
        [Theory]
        [InlineData(5000, 0)]
        [InlineData(30000, 17074 * 0.14 + 3236 * 0.30)]
        [InlineData(200000, 17074 * 0.14 + 44990 * 0.30 + 80202 * 0.41 + 48044 * 0.45)]
        public void Tax_Brackets(double revenue, double taxes)
        {
            var tax = new TaxModel(revenue);

            Assert.Equal(taxes, tax.Taxes, 6);
            Assert.Equal(revenue - taxes, tax.NetRevenue, 6);
        }

        [Fact]
        public void Stats_ZeroGuards()
        {
            var urssaf = new UrssafModel { YearResult = 1000 };
            var carpimko = new CarpimkoModel(500, 0, 0, 0);

            // With no session or no price, the per-session figures are expected to be 0.
            var noSession = new StatsModel(new InputModel { NbSessionPerWeek = 0 }, urssaf, carpimko);
            Assert.Equal(0, noSession.NetRevenuePerSession);

            var noPrice = new StatsModel(new InputModel { RevenuePerSession = 0, ProfessionalCharges = 0 }, urssaf, carpimko);
            Assert.Equal(0, noPrice.TaxRatePerSession);

            // 100 sessions at 20: profit 2000, less 1500 of contributions, gives 5 a session
            var stats = new StatsModel(new InputModel { NbSessionPerWeek = 10, NbWorkingWeek = 10, RevenuePerSession = 20, ProfessionalCharges = 0 }, urssaf, carpimko);
            Assert.Equal(5, stats.NetRevenuePerSession, 6);
            // The contributions of 1000 and 500 over 2000 of profit give 0.75.
            Assert.Equal(0.75, stats.TaxRatePerSession, 6);
        }

        [Fact]
        public void Input_MadelinAddedToProfitAndTakenOffTaxableRevenue()
        {
            var input = new InputModel
            {
                NbSessionPerWeek = 10, NbWorkingWeek = 40, RevenuePerSession = 20,
                AssistantRetrocession = 1000, ReplacementRetrocession = 500,
                ProfessionalCharges = 3000, Madelin = 700, DeHc = 300
            };

            // 8000 from sessions plus both retrocessions makes 9500. Profit takes off 3000 of
            // charges and adds back 700 of Madelin; taxable revenue removes the Madelin again and
            // adds DeHc: 7200 - 700 + 300.
            Assert.Equal(9500, input.GrossRevenue, 6);
            Assert.Equal(7200, input.GrossProfit, 6);
            Assert.Equal(7500, input.GrossRevenueNonSalaried, 6);
            Assert.Equal(6800, input.TaxableRevenue, 6);
        }

        [Fact]
        public void Result_CarpimkoThenUrssafThenTaxOnTaxableRevenuePlusCsg()
        {
            var input = Revenue(60000);
            input.Madelin = 2000;

            var vm = new ResultViewModel(input);

            // taxable revenue is 60000 (62000 of profit less 2000 of Madelin)
            var carpimko = 38040 * 0.0823 + 62000 * 0.0187 + 1400 + (62000 - 25246) * 0.03 + 0.004 * 62000 * 0.4 + 190 + 654;
            Assert.Equal(carpimko, vm.Carpimko.YearTotal, 6);
            var csg = 0.08 * (vm.Urssaf.HealthInsurance + vm.Urssaf.Allocation + 62000 + carpimko);
            Assert.Equal(csg, vm.Urssaf.Csg, 6);
            // The tax base is the 60000 of taxable revenue plus 94.9% of the CSG.
            Assert.Equal(new TaxModel(60000 + csg * 0.949).Taxes, vm.Impots.Taxes, 6);
        }
    }
}
