/*
 * Builds a read-only results screen for an InputModel. The constructor wraps the model in a
 * ResultViewModel, sets it as the page's BindingContext, and stacks three grids under section
 * titles inside a scroll view. ParamGrid echoes the entered parameters, ResultGrid shows annual
 * and monthly figures from the view model's Input, Urssaf, Carpimko and Impots members, and
 * StatsGrid shows two per-session ratios. Each row pairs a fixed caption in column 0 with
 * right-aligned value labels, each given a lambda path into ResultViewModel and a .NET format
 * string.
 */
using Xamarin.Forms;
using Calnotia.Common.Views;
using Caltatia.Common.Models;
using Calnotia.Common.Helpers;
using Caltatia.Common.ViewModels;

namespace Caltatia.Common.Views
{
    public class ResultPage : ContentPage
    {
        public ResultPage(InputModel model)
        {
            // The grid builders never receive the model, so the value labels can only get their
            // data through this BindingContext, which Xamarin.Forms passes down to every child
            // view of the page.
            BindingContext = new ResultViewModel(model);

            Title = "Résultats";

            this.Padding = 10;

            Grid paramGrid = ParamGrid();
            Grid resultGrid = ResultGrid();
            Grid statsGrid = StatsGrid();

            // Children are laid out top to bottom in this order; the parameter grid is the only
            // one with no title above it.
            var stack = new StackLayout ()
            {
                Children =
                {
                    paramGrid,
                    FormFactory.LabelTitle("Résultats"),
                    resultGrid,
                    FormFactory.LabelTitle("Statistiques"),
                    statsGrid
                }

            };

            // The three grids hold 16 rows plus two titles, so the stack is wrapped in a
            // ScrollView to stay reachable on short screens.
            Content = new ScrollView
            {
                Content = stack
            };
        }

        static Grid ParamGrid()
        {
            // Create Grid View
            var grid = new Grid ();
            // The count of 7 matches row indices 0 to 6 used below; adding a parameter row means
            // raising it.
            FormFactory.AddRows(grid,7);

            // The star column gives captions all leftover width and the Auto column sizes to its
            // widest value, so the values line up against the right edge.
            grid.ColumnDefinitions.Add (new ColumnDefinition () { Width = new GridLength (1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add (new ColumnDefinition () { Width = new GridLength (0, GridUnitType.Auto) });

            //1       
            grid.Children.Add (FormFactory.LabelForm("Nombre de séances par semaine"), 0, 0);
            grid.Children.Add (FormFactory.LabelForm<ResultViewModel>(x => x.Input.NbSessionPerWeek,LayoutOptions.End), 1, 0);

            //2       
            grid.Children.Add (FormFactory.LabelForm("Nombre de semaines travaillées"), 0, 1);
            grid.Children.Add (FormFactory.LabelForm<ResultViewModel>(x => x.Input.NbWorkingWeek,LayoutOptions.End), 1, 1);

            //3       
            grid.Children.Add (FormFactory.LabelForm("Prix moyen de la séance"), 0, 2);
            // "c" keeps the current culture's default currency decimals for the per-session price,
            // while the amounts below use "c0", which rounds to whole units, so 1234.56 shows as
            // 1235 with the currency symbol.
            grid.Children.Add (FormFactory.LabelForm<ResultViewModel>(x => x.Input.RevenuePerSession, "c",LayoutOptions.End), 1, 2);
				
            //4       
            grid.Children.Add (FormFactory.LabelForm("Charges professionnelles"), 0, 3);
            grid.Children.Add (FormFactory.LabelForm<ResultViewModel>(x => x.Input.ProfessionalCharges, "c0",LayoutOptions.End), 1, 3);
				
            //5       
            grid.Children.Add (FormFactory.LabelForm("Rétrocession remplaçant"), 0, 4);
            grid.Children.Add (FormFactory.LabelForm<ResultViewModel>(x => x.Input.ReplacementRetrocession, "c0",LayoutOptions.End), 1, 4);

            //6       
            grid.Children.Add (FormFactory.LabelForm("Rétrocessions assistant"), 0, 5);
            grid.Children.Add (FormFactory.LabelForm<ResultViewModel>(x => x.Input.AssistantRetrocession, "c0",LayoutOptions.End), 1, 5);

            //7       
            grid.Children.Add (FormFactory.LabelForm("Madelin"), 0, 6);
            grid.Children.Add (FormFactory.LabelForm<ResultViewModel>(x => x.Input.Madelin, "c0",LayoutOptions.End), 1, 6);

            return grid;
        }

        static Grid ResultGrid()
        {
            // Create Grid View
            var grid = new Grid ();
            // Row 0 holds the column headers and rows 1 to 6 the figures, hence seven rows.
            FormFactory.AddRows(grid,7);
            

            grid.ColumnDefinitions.Add (new ColumnDefinition () { Width = new GridLength (1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add (new ColumnDefinition () { Width = new GridLength (0, GridUnitType.Auto) });
            // Two Auto columns, one for the annual and one for the monthly value of each row.
            grid.ColumnDefinitions.Add (new ColumnDefinition () { Width = new GridLength (0, GridUnitType.Auto) });

            //0
            grid.Children.Add (FormFactory.LabelForm("Annuel"), 1, 0);
            grid.Children.Add (FormFactory.LabelForm("Mensuel"), 2, 0);

            //1       
            grid.Children.Add (FormFactory.LabelForm("Revenu brut"), 0, 1);
            grid.Children.Add (FormFactory.LabelForm<ResultViewModel>(x => x.Input.GrossRevenue, "c0",LayoutOptions.End), 1, 1);
            grid.Children.Add (FormFactory.LabelForm<ResultViewModel>(x => x.Input.GrossRevenuePerMonth, "c0",LayoutOptions.End), 2, 1);

            //2       
            grid.Children.Add (FormFactory.LabelForm("Revenu net de charges"), 0, 2);
            grid.Children.Add (FormFactory.LabelForm<ResultViewModel>(x => x.Input.GrossProfit, "c0",LayoutOptions.End), 1, 2);
            grid.Children.Add (FormFactory.LabelForm<ResultViewModel>(x => x.Input.GrossProfitPerMonth, "c0",LayoutOptions.End), 2, 2);

            //3       
            grid.Children.Add (FormFactory.LabelForm("URSSAF"), 0, 3);
            grid.Children.Add (FormFactory.LabelForm<ResultViewModel>(x => x.Urssaf.YearResult, "c0",LayoutOptions.End), 1, 3);
            grid.Children.Add (FormFactory.LabelForm<ResultViewModel>(x => x.Urssaf.MonthResult, "c0",LayoutOptions.End), 2, 3);

            //4       
            grid.Children.Add (FormFactory.LabelForm("CARPIMKO"), 0, 4);
            grid.Children.Add (FormFactory.LabelForm<ResultViewModel>(x => x.Carpimko.YearTotal, "c0",LayoutOptions.End), 1, 4);
            grid.Children.Add (FormFactory.LabelForm<ResultViewModel>(x => x.Carpimko.MonthTotal, "c0",LayoutOptions.End), 2, 4);

            //5       
            grid.Children.Add (FormFactory.LabelForm("Impôts"), 0, 5);
            grid.Children.Add (FormFactory.LabelForm<ResultViewModel>(x => x.Impots.Taxes, "c0",LayoutOptions.End), 1, 5);
            grid.Children.Add (FormFactory.LabelForm<ResultViewModel>(x => x.Impots.TaxesPerMonth, "c0",LayoutOptions.End), 2, 5);

            //6       
            grid.Children.Add (FormFactory.LabelForm("Revenu net d'impôts"), 0, 6);
            grid.Children.Add (FormFactory.LabelForm<ResultViewModel>(x => x.Impots.NetRevenue, "c0",LayoutOptions.End), 1, 6);
            grid.Children.Add (FormFactory.LabelForm<ResultViewModel>(x => x.Impots.NetRevenuePerMonth, "c0",LayoutOptions.End), 2, 6);

            return grid;
        }

        private Grid StatsGrid()
        {
            // Create Grid View
            var grid = new Grid ();
            // Two rows, one per statistic, at indices 0 and 1.
            FormFactory.AddRows(grid,2);


            grid.ColumnDefinitions.Add (new ColumnDefinition () { Width = new GridLength (1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add (new ColumnDefinition () { Width = new GridLength (0, GridUnitType.Auto) });

            //0
            grid.Children.Add (FormFactory.LabelForm("Revenu par acte"), 0, 0);
            grid.Children.Add (FormFactory.LabelForm<ResultViewModel>(x => x.Stats.NetRevenuePerSession, "c",LayoutOptions.End), 1, 0);

            //1       
            grid.Children.Add (FormFactory.LabelForm("Taux de charge"), 0, 1);
            // The "%" in this format multiplies by 100 before printing, so the property must hold
            // a fraction: 0.4567 shows as 45.67%, with the current culture's decimal separator.
            grid.Children.Add (FormFactory.LabelForm<ResultViewModel>(x => x.Stats.TaxRatePerSession, "##0.00%",LayoutOptions.End), 1, 1);

            return grid;
        }
    }
}
