/*
 * Computes yearly pension contributions and pension indexes from an InputModel across base,
 * complementary, ASV and decease regimes, and returns them as a CarpimkoModel. The current
 * CarpimkoRate is re-read into the shared static field at the start of every call, before any step
 * uses it.
 */
using System;
using Caltatia.Common.Models;

namespace Caltatia.Common.BusinessLogicLayer
{
    public static class CarpimkoBll
    {
        static CarpimkoRate _rate;

        public static CarpimkoModel Compute(InputModel input)
        {
            _rate = RateBll.Rate().Carpimko;

            // Compute base regime
            var grossRevenueNonSalariedCapped1 = Math.Min(input.GrossRevenueNonSalaried, _rate.SocialSecurityCeil);
            // The second slice runs from zero up to five ceilings, so income under the first
            // ceiling is charged at both rates; with the 2014 rates and 50000 of income, 38040 ×
            // 0.0823 + 50000 × 0.0187 gives about 4065.69, and the index is 525 + 50000/190200 ×
            // 25 ≈ 531.57.
            var grossRevenueNonSalariedCapped2 = Math.Min(input.GrossRevenueNonSalaried, _rate.SocialSecurityCeil * 5);
            var basePensionContribution1 = grossRevenueNonSalariedCapped1 * _rate.BaseRegimeRate1;
            var basePensionContribution2 = grossRevenueNonSalariedCapped2 * _rate.BaseRegimeRate2;
            var basePensionContribution = basePensionContribution1 + basePensionContribution2;
            var baseRegimePensionIndex = (grossRevenueNonSalariedCapped1 / _rate.SocialSecurityCeil) * _rate.BaseRegimePensionIndex1 + (grossRevenueNonSalariedCapped2 / (_rate.SocialSecurityCeil * 5)) * _rate.BaseRegimePensionIndex2;

            // Compute complementary regime
            double complementaryRegimeVariableFee = 0;
            double complementaryPensionIndex = 0;
            // Income up to ComplementaryRegimeCeil1 pays only the flat fee and earns only the base
            // index; above it the excess is capped at the band width, so 50000 gives 24754 × 0.03
            // ≈ 742.62 in fees and 8 + 24754/128333 × 22 ≈ 12.24 points.
            if (input.GrossRevenueNonSalaried > _rate.ComplementaryRegimeCeil1)
            {
                var bandWidth = _rate.ComplementaryRegimeCeil2 - _rate.ComplementaryRegimeCeil1;
                var grossRevenueNonSalariedCapped = Math.Min(input.GrossRevenueNonSalaried - _rate.ComplementaryRegimeCeil1, bandWidth);
                complementaryRegimeVariableFee = grossRevenueNonSalariedCapped * _rate.ComplementaryRegimeRate;
                complementaryPensionIndex = grossRevenueNonSalariedCapped / bandWidth * _rate.ComplementaryMaxPensionIndex;
            }
            var complementaryRegimeFee = _rate.ComplementaryRegimeFee + complementaryRegimeVariableFee;
            var complementaryRegimePensionIndex = _rate.ComplementaryBasePensionIndex + complementaryPensionIndex;

            // Compute sophy
            var asvBase = Math.Min(input.GrossProfit, _rate.SocialSecurityCeil * 5);
            // The ASV base is GrossProfit, not the non-salaried revenue, capped at five ceilings,
            // and only 40% of it is charged; 50000 gives 190 + 0.004 × 50000 × 0.4 = 270.
            var asvVariableFee = _rate.AsvRate * asvBase * 0.4;
            var asvRegimeFee = asvVariableFee + _rate.AsvFee;
            var conventionnedPhysicianRegimePensionIndex = _rate.AsvBasePensionIndex + _rate.AsvMaxPensionIndex * asvBase / (_rate.SocialSecurityCeil * 5);

            // Compute decease
            var deceaseRegimeFee = _rate.DeceaseRegimeFee;

            // The ASV fee becomes the ConventionnedPhysicianRegime amount; the three indexes go
            // through the initializer because the constructor takes only amounts.
            return new CarpimkoModel(basePensionContribution, complementaryRegimeFee, asvRegimeFee, deceaseRegimeFee)
                {
                    BaseRegimePensionIndex = baseRegimePensionIndex,
                    ComplementaryRegimePensionIndex = complementaryRegimePensionIndex,
                    ConventionnedPhysicianRegimePensionIndex = conventionnedPhysicianRegimePensionIndex
                };
        }
    }
}
