/*
 * Applies a progressive income tax scale to a revenue figure in the constructor and stores the
 * yearly and monthly tax and net revenue.
 */
using System;

namespace Caltatia.Common.Models
{
    public class TaxModel
    {
        public const int Ceilling0 = 9690;
        public const int Ceilling14 = 26764;
        public const int Ceilling30 = 71754;
        public const int Ceilling41 = 151956;

        public TaxModel(double revenue)
        {
            double tax14 = 0;
            double tax30 = 0;
            double tax41 = 0;
            double tax45 = 0;
            // Each bracket taxes only the part of revenue inside it; 30000 gives 17074 × 0.14 =
            // 2390.36 plus 3236 × 0.30 = 970.80, so 3361.16 in taxes, and revenue at or below 9690
            // pays nothing.
            if (revenue > Ceilling0)
            {
                tax14 = Math.Min(revenue - Ceilling0, Ceilling14 - Ceilling0)*0.14;
            }
            if (revenue > Ceilling14)
            {
                tax30 = Math.Min(revenue - Ceilling14, Ceilling30 - Ceilling14)*0.30;
            }
            if (revenue > Ceilling30)
            {
                tax41 = Math.Min(revenue - Ceilling30, Ceilling41 - Ceilling30)*0.41;
            }
            if (revenue > Ceilling41)
            {
                tax45 = (revenue - Ceilling41)*0.45;
            }
            Taxes = tax14 + tax30 + tax41 + tax45;
            TaxesPerMonth = Taxes / 12;
            NetRevenue = revenue - Taxes;
            NetRevenuePerMonth = NetRevenue / 12;
        }

        public int Compute()
        {
            return 0;
        }

        public double NetRevenue { get; private set; }
        public double NetRevenuePerMonth { get; private set; }
        public double Taxes { get; private set; }
        public double TaxesPerMonth { get; private set; }
    }
}
