/*
 * Computes a full result from one input: Carpimko contributions first, then Urssaf from the input
 * and those contributions, then tax and statistics from both, raising a change notification for
 * each property.
 */
using Calnotia.Common.Infrastructure;
using Caltatia.Common.BusinessLogicLayer;
using Caltatia.Common.Models;

namespace Caltatia.Common.ViewModels
{
    public class ResultViewModel : PropertyNotification
    {
        /// <summary>
        /// Leaves every property null until they are assigned.
        /// </summary>
        public ResultViewModel()
        {
        }

        public ResultViewModel(InputModel input)
        {
            Input = input;
            Carpimko = CarpimkoBll.Compute(input);
            // Must run after Carpimko is set, since Urssaf takes it as input.
            Urssaf = UrssafBll.Compute(input, Carpimko);
            // Tax base is taxable revenue plus 0.949 of Csg, e.g. 30000 + 1000 × 0.949 = 30949.
            Impots = new TaxModel(input.TaxableRevenue + Urssaf.Csg * 0.949);
            Stats = new StatsModel(input, Urssaf, Carpimko);

            RaisePropertyChanged(() => Input);
            RaisePropertyChanged(() => Carpimko);
            RaisePropertyChanged(() => Urssaf);
            RaisePropertyChanged(() => Impots);
            RaisePropertyChanged(() => Stats);
        }

        public CarpimkoModel  Carpimko { get; private set; }
        public InputModel     Input    { get; private set; }
        public StatsModel     Stats    { get; private set; }
        public TaxModel       Impots   { get; private set; }
        public UrssafModel    Urssaf   { get; private set; }
    }
}
