/*
 * Plain containers for one year's rate set: a Rate groups the Year with the values read by
 * CarpimkoBll and by UrssafBll.
 */
namespace Caltatia.Common.Models
{
    public class Rate
    {
        public int Year { get; set; }
        public CarpimkoRate Carpimko { get; set; }
        public UrssafRate Urssaf { get; set; }
    }

    public class CarpimkoRate
    {
        /// <summary>
        /// Serves as the first ceiling and, multiplied by five, as the cap of the second base slice
        /// and of the ASV base.
        /// </summary>
        public int SocialSecurityCeil { get; set; }
        public int DeceaseRegimeFee { get; set; }
        public int ComplementaryRegimeFee { get; set; }
        public double ComplementaryBasePensionIndex { get; set; }
        public double ComplementaryMaxPensionIndex { get; set; }
        /// <summary>
        /// Ceil2 must exceed Ceil1, since their difference is the band width that divides the
        /// complementary index share.
        /// </summary>
        public int ComplementaryRegimeCeil1 { get; set; }
        public int ComplementaryRegimeCeil2 { get; set; }
        public double ComplementaryRegimeRate { get; set; }
        public double BaseRegimeRate1 { get; set; }
        public double BaseRegimeRate2 { get; set; }
        public double BaseRegimePensionIndex1 { get; set; }
        public double BaseRegimePensionIndex2 { get; set; }
        public int AsvFee { get; set; }
        public double AsvRate { get; set; }
        public double AsvBasePensionIndex { get; set; }
        public double AsvMaxPensionIndex { get; set; }
    }

    public class UrssafRate
    {
        /// <summary>
        /// AllocationCeil2 must exceed AllocationCeil1 for the middle band in ComputeAllocation to
        /// have any width.
        /// </summary>
        public int AllocationCeil1 { get; set; }
        public int AllocationCeil2 { get; set; }
        public int Cfp { get; set; }
        public double AllocationRate1 { get; set; }
        public double AllocationRate2 { get; set; }
        public double AmRate { get; set; }
        public double AmRateDeHc { get; set; }
        public double CsgCrdsRate { get; set; }
        public double CurpsRate { get; set; }
    }
}
