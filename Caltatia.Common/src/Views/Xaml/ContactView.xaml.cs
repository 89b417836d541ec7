/*
 * Runs a contact page that shows one of three panels at a time: the form, a sending animation, or
 * a result. SetType must run before any button handler, because it creates the view model those
 * handlers use and sets the title from the contact type. Sending first checks the form, then runs
 * the message send alongside an entry animation and a minimum delay. It then shows either a
 * success result or a failure result with retry and edit buttons.
 */
using System;
using System.Threading.Tasks;
using Plugin.GoogleAnalytics;
using Caltatia.Common.ViewModels;
using Calnotia.Common.Interface;
using Calnotia.Common.Models;
using Calnotia.Common.Views.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Caltatia.Common.Views.Xaml
{
	public partial class ContactView : ContentPage, IContactPage
	{
		/// <summary>
		/// The sending picto slides in from -150 to 0, and after a successful send it slides on to
		/// +150.
		/// </summary>
		private const int SendingTranslationX = 150;

		public ContactView ()
		{
			InitializeComponent ();
		}

		protected override void OnAppearing ()
		{
			GoogleAnalytics.Current.Tracker.SendView ("ContactView");
			base.OnAppearing ();
		}

		private ContactViewModel _contactVm;

		public void SetType (ContactType type)
		{
			_contactVm = new ContactViewModel (type);
			BindingContext = _contactVm;

			// Idea and Bug get their own titles, and any other type falls back to "Contact".
			var titleText = type == ContactType.Idea ? "Une idée?" : type == ContactType.Bug ? "Un bug?" : "Contact";
			Title = titleText;
			TitleLabel.Text = titleText;
		}

		public void CloseMenu ()
		{
			App.MasterDetailPage.IsPresented = false;
		}

		private async void CloseButton_OnClicked (object sender, EventArgs e)
		{
			await Navigation.PopModalAsync ();
		}

		private async void SendButton_OnClicked (object sender, EventArgs e)
		{
			// If the form is invalid, the form panel is shown again and nothing is sent.
			if (!_contactVm.ValidateForm ()) {
				ShowVisualElement (ContactForms);
				return;
			}

			bool contactSent = await SendContactAndAnimateIn ();

			if (contactSent) {
				// ---------------------------------
				// CONTACT SENT
				// ---------------------------------
				SendingPicto.FadeTo (0, 250);
				await SendingPicto.TranslateTo (SendingTranslationX, 0, 250, Easing.SinIn);
				// Both icons are reset to transparent so that only the one faded in next shows,
				// even after an earlier attempt.
				SuccessIcon.Opacity = 0;
				InfoIcon.Opacity = 0;
				ShowVisualElement (ResultView);
				SuccessIcon.FadeTo (1, 250);
				ResultLabel.Text = "Envoi réussi!";
				SubResultLabel.Text = "Merci de votre participation.";
				RetryButton.IsVisible = false;
				EditButton.IsVisible = false;
			} else {
				// ---------------------------------
				// ERROR SENDING CONTACT
				// ---------------------------------
				await SendingPicto.Shake (40, 250);
				SuccessIcon.Opacity = 0;
				InfoIcon.Opacity = 0;
				ShowVisualElement (ResultView);
				InfoIcon.FadeTo (1, 250);
				ResultLabel.Text = "L'envoi n'a malheureusement pas pu aboutir.";
				SubResultLabel.Text = string.Empty;
				RetryButton.IsVisible = true;
				EditButton.IsVisible = true;
			}
		}

		private async Task<bool> SendContactAndAnimateIn ()
		{
			// The send starts before the animation so that the network time overlaps it.
			var sendTask = _contactVm.SendMessage ();

			// SETUP
			SendingPicto.TranslationX = -SendingTranslationX;
			SendingPicto.Opacity = 0;
			ShowVisualElement (SendingView);

			// TASKS
			var delay = Task.Delay (1500);
			var fadeTask = SendingPicto.FadeTo (1, 250);
			var translateTask = SendingPicto.TranslateTo (0, 0, 250, Easing.SinIn);

			// The 1500 ms delay keeps the sending panel visible even when the send finishes almost
			// at once.
			await Task.WhenAll (sendTask, fadeTask, translateTask, delay);

			// Reading Result here does not block, because WhenAll has already completed sendTask.
			return sendTask.Result;
		}

		private void EditFormButton_OnClicked (object sender, EventArgs e)
		{
			ShowVisualElement (ContactForms);
		}

		/// <summary>
		/// All three panels are hidden first, so exactly one stays visible when viewToShow is one
		/// of them.
		/// </summary>
		private void ShowVisualElement (VisualElement viewToShow)
		{
			ContactForms.IsVisible = false;
			ResultView.IsVisible = false;
			SendingView.IsVisible = false;
			viewToShow.IsVisible = true;
		}
	}
}
