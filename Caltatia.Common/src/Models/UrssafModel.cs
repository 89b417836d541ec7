/*
 * Plain result of UrssafBll.Compute; Training holds the flat training fee and MonthResult is
 * YearResult divided by 12.
 */
namespace Caltatia.Common.Models
{
    public class UrssafModel
    {
        public double Csg { get; set; }
        public double CsgDeductible { get; set; }
        public double CsgNonDeductible { get; set; }
        public double Allocation { get; set; }
        public double HealthInsurance { get; set; }
        public double Training { get; set; }
        public double Curps { get; set; }
        public double YearResult { get; set; }
        public double MonthResult { get; set; }
    }
}
