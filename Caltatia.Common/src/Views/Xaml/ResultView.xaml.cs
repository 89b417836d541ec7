/*
 * Builds a results page that wraps an InputModel in a ResultViewModel, makes that the binding
 * context, then fills four grids declared in the XAML part with labels bound to the view model's
 * properties. Each label is bound through a DoubleConverter and a format string passed to the
 * binding, so the grids show the view model's values rather than hold copies of them. Showing the
 * page also reports a screen view to Google Analytics.
 */
using System;

using Xamarin.Forms;
using Calnotia.Common.Helpers;
using Calnotia.Common.Converters;
using Caltatia.Common.ViewModels;
using Caltatia.Common.Models;
using Caltatia.Common.Views.Templates;

namespace Caltatia.Common.Views.Xaml
{
	public partial class ResultView : ContentPage
	{
		public ResultView(InputModel model)
		{
			// The context is set before the XAML loads and before any label is added, so every
			// binding created afterwards resolves against this view model.
			BindingContext = new ResultViewModel(model);
			InitializeComponent();
			// Must run after InitializeComponent, which assigns the grid fields used here; called
			// earlier, those fields would still be null.
			InitializeGrids();
		}

		protected override void OnAppearing()
		{
			// The screen view is reported before the base handler runs.
			Plugin.GoogleAnalytics.GoogleAnalytics.Current.Tracker.SendView("ResultView");
			base.OnAppearing();
		}

		private void InitializeGrids()
		{
			// Carpimko
			CarpimkoGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Carpimko.BaseRegime, "#€", LayoutOptions.End), 1, 1);
			// Children.Add takes column then row: amounts go in column 1 with a currency format,
			// and the matching pension index sits beside them in column 2.
			CarpimkoGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Carpimko.BaseRegimePensionIndex, "#.#", LayoutOptions.End), 2, 1);
			CarpimkoGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Carpimko.ComplementaryRegime, "#€", LayoutOptions.End), 1, 2);
			CarpimkoGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Carpimko.ComplementaryRegimePensionIndex, "#.#", LayoutOptions.End), 2, 2);
			CarpimkoGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Carpimko.ConventionnedPhysicianRegime, "#€", LayoutOptions.End), 1, 3);
			CarpimkoGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Carpimko.ConventionnedPhysicianRegimePensionIndex, "#.#", LayoutOptions.End), 2, 3);
			CarpimkoGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Carpimko.DeceaseRegime, "#€", LayoutOptions.End), 1, 4);
			// Row 5 gets no label here; the yearly and monthly totals are placed in rows 6 and 7
			// of column 1.
			CarpimkoGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Carpimko.YearTotal, "#€", LayoutOptions.End), 1, 6);
			CarpimkoGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Carpimko.MonthTotal, "#€", LayoutOptions.End), 1, 7);

			// Summary
			SummaryGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Input.GrossRevenue, "#€", LayoutOptions.End), 1, 1);
			// Each summary row pairs a yearly figure in column 1 with its per-month figure in
			// column 2.
			SummaryGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Input.GrossRevenuePerMonth, "#€", LayoutOptions.End), 2, 1);
			SummaryGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Input.GrossProfit, "#€", LayoutOptions.End), 1, 2);
			SummaryGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Input.GrossProfitPerMonth, "#€", LayoutOptions.End), 2, 2);
			// These reuse the URSSAF and Carpimko totals shown in their own grids; each is a
			// separate label with its own binding.
			SummaryGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Urssaf.YearResult, "#€", LayoutOptions.End), 1, 3);
			SummaryGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Urssaf.MonthResult, "#€", LayoutOptions.End), 2, 3);
			SummaryGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Carpimko.YearTotal, "#€", LayoutOptions.End), 1, 4);
			SummaryGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Carpimko.MonthTotal, "#€", LayoutOptions.End), 2, 4);
			SummaryGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Impots.Taxes, "#€", LayoutOptions.End), 1, 5);
			SummaryGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Impots.TaxesPerMonth, "#€", LayoutOptions.End), 2, 5);
			SummaryGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Impots.NetRevenue, "#€", LayoutOptions.End), 1, 6);
			SummaryGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Impots.NetRevenuePerMonth, "#€", LayoutOptions.End), 2, 6);

			// URSSAF
			UrssafGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Urssaf.Allocation, "#€", LayoutOptions.End), 1, 1);
			// URSSAF amounts use a single value column; row 8 gets no label, and the totals follow
			// in rows 9 and 10.
			UrssafGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Urssaf.HealthInsurance, "#€", LayoutOptions.End), 1, 2);
			UrssafGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Urssaf.Csg, "#€", LayoutOptions.End), 1, 3);
			UrssafGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Urssaf.CsgDeductible, "#€", LayoutOptions.End), 1, 4);
			UrssafGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Urssaf.CsgNonDeductible, "#€", LayoutOptions.End), 1, 5);
			UrssafGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Urssaf.Training, "#€", LayoutOptions.End), 1, 6);
			UrssafGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Urssaf.Curps, "#€", LayoutOptions.End), 1, 7);
			UrssafGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Urssaf.YearResult, "#€", LayoutOptions.End), 1, 9);
			UrssafGrid.Children.Add(LabelForm<ResultViewModel>(x => x.Urssaf.MonthResult, "#€", LayoutOptions.End), 1, 10);

			// Params
			ParamGrid.Children.Add(FormFactory.LabelForm<ResultViewModel>(x => x.Input.NbSessionPerWeek, horizontalOptions:LayoutOptions.End), 1, 0);
			ParamGrid.Children.Add(FormFactory.LabelForm<ResultViewModel>(x => x.Input.NbWorkingWeek, horizontalOptions:LayoutOptions.End), 1, 1);
			ParamGrid.Children.Add(FormFactory.LabelForm<ResultViewModel>(x => x.Input.RevenuePerSession, "0.0#€", LayoutOptions.End), 1, 2);

			ParamGrid.Children.Add(FormFactory.LabelForm<ResultViewModel>(x=>x.Input.ProfessionalCharges, "0€", LayoutOptions.End), 1, 3);
			ParamGrid.Children.Add(FormFactory.LabelForm<ResultViewModel>(x=>x.Input.ReplacementRetrocession, "0€", LayoutOptions.End), 1, 4);
			ParamGrid.Children.Add(FormFactory.LabelForm<ResultViewModel>(x=>x.Input.AssistantRetrocession, "0€", LayoutOptions.End), 1, 5);
			ParamGrid.Children.Add(FormFactory.LabelForm<ResultViewModel>(x=>x.Input.Madelin, "0€", LayoutOptions.End), 1, 6);
		}

		/// <summary>
		/// Creates a label coloured from the theme, aligned only when horizontalOptions has a
		/// value, with its Text bound to the given property through a DoubleConverter and the given
		/// format.
		/// </summary>
		private static Label LabelForm<T>(System.Linq.Expressions.Expression<Func<T, Object>> property, string format = null, LayoutOptions? horizontalOptions = null)
		{
			Label view = new Label() { TextColor= Theme.TextColor };
			if (horizontalOptions != null)
				view.HorizontalOptions = horizontalOptions.Value;
			view.SetBinding(Label.TextProperty, Binding.Create<T>(property, BindingMode.Default, new DoubleConverter(), format));
			return view;
		}
	}
}
