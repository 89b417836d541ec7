/*
 * Holds the yearly amounts of four pension regimes, fixed at construction, plus pension indexes
 * set separately; the totals are recomputed from the four amounts on each read.
 */
namespace Caltatia.Common.Models
{
    public class CarpimkoModel
    {
        public CarpimkoModel(double baseRegime,
                             double complementaryRegime,
                             double conventionnedPhysicianRegime,
                             double deceaseRegime)
        {
            BaseRegime = baseRegime;
            ComplementaryRegime = complementaryRegime;
            ConventionnedPhysicianRegime = conventionnedPhysicianRegime;
            DeceaseRegime = deceaseRegime;
        }

        public double BaseRegime { get; private set; }
        public double BaseRegimePensionIndex { get; set; }

        public double ComplementaryRegime { get; private set; }
        public double ComplementaryRegimePensionIndex { get; set; }

        public double ConventionnedPhysicianRegime { get; private set; }
        public double ConventionnedPhysicianRegimePensionIndex { get; set; }
        public double DeceaseRegime { get; private set; }

        /// <summary>
        /// Sums only the four amounts, not the pension indexes; UrssafBll adds this into the CSG
        /// base.
        /// </summary>
        public double YearTotal
        {
            get { return BaseRegime + ComplementaryRegime + ConventionnedPhysicianRegime + DeceaseRegime; }
        }

        public double MonthTotal
        {
            get { return YearTotal / 12; }
        }
    }
}
