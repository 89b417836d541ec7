/*
 * Holds a fixed in-memory table of yearly rate sets and hands one of them out; CarpimkoBll and
 * UrssafBll each call Rate() at the start of Compute and read their own part of it. The table is
 * built once, by the static constructor, before the class is first used.
 */
using System.Collections.Generic;
using System.Linq;
using Caltatia.Common.Models;

namespace Caltatia.Common.BusinessLogicLayer
{
    public static class RateBll
    {
        /// <summary>
        /// Filled once and never reassigned; the Rate objects inside are shared, so any change to
        /// their properties would be seen by every later Rate() call.
        /// </summary>
        private static readonly IEnumerable<Rate> Rates;

        /// <summary>
        /// Each entry pairs a year with its CarpimkoRate and UrssafRate values; the two entries
        /// differ only in Carpimko.SocialSecurityCeil.
        /// </summary>
        static RateBll()
        {
            Rates = new List<Rate>
                {
                    new Rate
                        {
                            // Year is the key Rate() filters on; First returns the earliest match
                            // in list order, so a repeated year would hide the later entry.
                            Year = 2014,
                            Carpimko = new CarpimkoRate
                                {
                                    SocialSecurityCeil = 38040,
                                    DeceaseRegimeFee = 654,
                                    ComplementaryRegimeFee = 1400,
                                    ComplementaryRegimeCeil1 = 25246,
                                    ComplementaryRegimeCeil2 = 153579,
                                    ComplementaryBasePensionIndex = 8,
                                    ComplementaryMaxPensionIndex = 22,
                                    BaseRegimeRate1 = 0.0823,
                                    BaseRegimeRate2 = 0.0187,
                                    BaseRegimePensionIndex1 = 525,
                                    BaseRegimePensionIndex2 = 25,
                                    ComplementaryRegimeRate = 0.03,
                                    AsvFee = 190,
                                    AsvRate = 0.004,
                                    AsvBasePensionIndex = 24.5,
                                    AsvMaxPensionIndex = 32.7
                                },
                            Urssaf = new UrssafRate
                            {
                                AllocationCeil1 = 41844,
                                AllocationCeil2 = 53256,
                                Cfp = 94,
                                AllocationRate1 = 0.0215,
                                AllocationRate2 = 0.0525,
                                AmRate = 0.0011,
                                AmRateDeHc = 0.0981,
                                CsgCrdsRate = 0.080,
                                CurpsRate = 0.001
                            }
                        },
                    new Rate
                        {
                            Year = 2015,
                            Carpimko = new CarpimkoRate
                                {
                                    SocialSecurityCeil = 38616,
                                    DeceaseRegimeFee = 654,
                                    ComplementaryRegimeFee = 1400,
                                    ComplementaryRegimeCeil1 = 25246,
                                    ComplementaryRegimeCeil2 = 153579,
                                    ComplementaryBasePensionIndex = 8,
                                    ComplementaryMaxPensionIndex = 22,
                                    BaseRegimeRate1 = 0.0823,
                                    BaseRegimeRate2 = 0.0187,
                                    BaseRegimePensionIndex1 = 525,
                                    BaseRegimePensionIndex2 = 25,
                                    ComplementaryRegimeRate = 0.03,
                                    AsvFee = 190,
                                    AsvRate = 0.004,
                                    AsvBasePensionIndex = 24.5,
                                    AsvMaxPensionIndex = 32.7
                                },
                            Urssaf = new UrssafRate
                            {
                                AllocationCeil1 = 41844,
                                AllocationCeil2 = 53256,
                                Cfp = 94,
                                AllocationRate1 = 0.0215,
                                AllocationRate2 = 0.0525,
                                AmRate = 0.0011,
                                AmRateDeHc = 0.0981,
                                CsgCrdsRate = 0.080,
                                CurpsRate = 0.001
                            }
                        }
                };
        }

        /// <summary>
        /// The year is fixed at 2014, so every call returns that same object rather than a copy,
        /// and the 2015 entry is not selected here; removing the 2014 entry would make First throw
        /// InvalidOperationException.
        /// </summary>
        public static Rate Rate()
        {
            return Rates.First(x => x.Year == 2014);
        }
    }
}
