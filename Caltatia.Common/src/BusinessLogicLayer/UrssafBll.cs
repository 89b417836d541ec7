/*
 * Computes the yearly URSSAF contributions from an InputModel and an already computed
 * CarpimkoModel whose YearTotal enters the CSG/CRDS base, so CarpimkoBll.Compute has to run first.
 * Compute stores the current UrssafRate in a static field that ComputeAllocation then reads, which
 * ties the two to that call order.
 */
using System;
using Caltatia.Common.Models;

namespace Caltatia.Common.BusinessLogicLayer
{
    public static class UrssafBll
    {
        static UrssafRate _rate;

        public static UrssafModel Compute(InputModel input, CarpimkoModel carpimko)
        {
            _rate = RateBll.Rate().Urssaf;

            // Health insurance
            var healthInsurancePart1 = _rate.AmRate * input.GrossProfit;
            // Health insurance has two parts: AmRate on GrossProfit and AmRateDeHc on DeHc.
            var healthInsurancePart2 = _rate.AmRateDeHc * input.DeHc;
            var healthInsurance = healthInsurancePart1 + healthInsurancePart2;

            // Allocation
            var allocation = ComputeAllocation(input.GrossRevenueNonSalaried);

            // CSG CRDS
            var csgCrdsAssiette = healthInsurance + allocation + input.GrossRevenueNonSalaried + carpimko.YearTotal;
            // The base adds health insurance, allocation and the Carpimko total back onto the
            // non-salaried revenue before CsgCrdsRate is applied.
            var csgCrdsApplied = _rate.CsgCrdsRate * csgCrdsAssiette;

            // CURPS
            var curps = _rate.CurpsRate * input.GrossRevenueNonSalaried;

            // Result
            var result = healthInsurance + allocation + csgCrdsApplied + _rate.Cfp + curps;

            return new UrssafModel
                {
                    Allocation = allocation,
                    HealthInsurance = healthInsurance,
                    Csg = csgCrdsApplied,
                    CsgDeductible = csgCrdsApplied * 5.1 / 8, // deductible
                    CsgNonDeductible = csgCrdsApplied * (2.4 / 8 + 0.5 / 8), // non-deductible + crds
                    Curps = curps,
                    Training = _rate.Cfp,
                    YearResult = result,
                    MonthResult = result / 12
                };
        }

        /// <summary>
        /// Charges AllocationRate1 up to AllocationCeil1, a rate rising with the slice between the
        /// ceilings, then AllocationRate2; 50000 gives 0.0215 × 41844 ≈ 899.65 plus (0.0215 + 0.031
        /// × 8156/53256) × 8156 ≈ 214.07, about 1113.72. Runs only after Compute has set _rate.
        /// </summary>
        private static double ComputeAllocation(double grossRevenueNonSalaried)
        {
            var allocation1 = _rate.AllocationRate1 * Math.Min(_rate.AllocationCeil1, grossRevenueNonSalaried);
            double allocation2 = 0;
            double allocation3 = 0;
            if (grossRevenueNonSalaried > _rate.AllocationCeil1)
            {
                var grossRevenueNonSalariedCapped = Math.Min(grossRevenueNonSalaried, _rate.AllocationCeil2) - _rate.AllocationCeil1;
                var allocationDelta = _rate.AllocationRate2 - _rate.AllocationRate1;
                var allocationRate = allocationDelta * grossRevenueNonSalariedCapped / _rate.AllocationCeil2;
                allocation2 = (allocationRate + _rate.AllocationRate1) * grossRevenueNonSalariedCapped;
            }
            // The middle band stops at AllocationCeil2; above it only the high rate applies.
            if (grossRevenueNonSalaried > _rate.AllocationCeil2)
            {
                var grossRevenueNonSalariedCapped = grossRevenueNonSalaried - _rate.AllocationCeil2;
                allocation3 = _rate.AllocationRate2 * grossRevenueNonSalariedCapped;
            }

            return allocation1 + allocation2 + allocation3;
        }
    }
}
