/*
 * Holds the user's activity figures and derives revenue and profit from them on each read, along
 * GrossRevenue, GrossProfit, GrossRevenueNonSalaried and TaxableRevenue. Every property maps to a
 * short JSON name; the derived ones are written out when serialized but have no setter, so their
 * values always come from the stored inputs.
 */
using Newtonsoft.Json;

namespace Caltatia.Common.Models
{
    public class InputModel
    {
        /// <summary>
        /// With nothing else set, these give 70 × 47 × 18.50 = 60865 of gross revenue and 36865 of
        /// gross profit.
        /// </summary>
        public InputModel()
        {
            NbWorkingWeek = 47;
            NbSessionPerWeek = 70;
            RevenuePerSession = 18.50;
            ProfessionalCharges = 24000;
        }

        [JsonProperty(PropertyName = "a")]
        public double NbSessionPerWeek { get; set; }

        [JsonProperty(PropertyName = "b")]
        public double NbWorkingWeek { get; set; }

        [JsonProperty(PropertyName = "c")]
        public double RevenuePerSession { get; set; }

        [JsonProperty(PropertyName = "d")]
        public double DeHc { get; set; }

        [JsonProperty(PropertyName = "e")]
        public double AssistantRetrocession { get; set; }

        [JsonProperty(PropertyName = "f")]
        public double ReplacementRetrocession { get; set; }

        [JsonProperty(PropertyName = "g")]
        public double Madelin { get; set; }

        [JsonProperty(PropertyName = "h")]
        public double ProfessionalCharges { get; set; }

        [JsonProperty(PropertyName = "nc")]
        public int NumberOfComputation { get; set; }

        [JsonProperty(PropertyName = "k")]
        public double GrossRevenue
        {
            get { return NbSessionPerWeek*NbWorkingWeek*RevenuePerSession + AssistantRetrocession + ReplacementRetrocession; }
        }

        [JsonProperty(PropertyName = "l")]
        public double GrossRevenuePerMonth
        {
            get { return GrossRevenue/12; }
        }

        [JsonProperty(PropertyName = "m")]
        public double GrossProfit
        {
            // Madelin is added here and taken off again in TaxableRevenue, so it raises
            // GrossProfit and GrossRevenueNonSalaried but leaves TaxableRevenue at GrossRevenue −
            // ProfessionalCharges + DeHc.
            get { return GrossRevenue - ProfessionalCharges + Madelin; }
        }

        [JsonProperty(PropertyName = "n")]
        public double GrossProfitPerMonth
        {
            get { return GrossProfit/12; }
        }

        [JsonProperty(PropertyName = "o")]
        public double GrossRevenueNonSalaried
        {
            get { return GrossProfit + DeHc; }
        }

        [JsonProperty(PropertyName = "p")]
        public double TaxableRevenue
        {
            get { return GrossRevenueNonSalaried - Madelin; }
        }
    }
}
