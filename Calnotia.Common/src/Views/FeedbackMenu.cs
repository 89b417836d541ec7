/*
 * Runs a rate-or-feedback prompt for a menu page and stores each answer as a boolean setting whose
 * key ends with the device API's version, so the sequence starts over when the version changes.
 * The constructor builds the keys and two vertical layouts, then ShowQuestion reads the flags to
 * pick the current stage. Each stage clears Questions and fills it with a label and a two-button
 * grid. The button handlers save a flag and move to the next stage: liking leads to rate now or
 * later, disliking leads to idea or bug. RateLater only ever receives the standing rate link.
 */
using Calnotia.Common.Interface;
using Xamarin.Forms;
using Calnotia.Common.Models;
using Plugin.GoogleAnalytics;
using System;

namespace Calnotia.Common.Views
{
    /// <summary>
    /// T is created with new() and opened as a modal contact page, so it must be a Page with a
    /// parameterless constructor that implements IContactPage.
    /// </summary>
    public class FeedbackMenu<T> where T : Page, IContactPage, new()
    {
        private readonly Page _menuPage;
        private readonly string _applicationName;

        private readonly string _hasRatedKey;
        private readonly string _rateLaterKey;
        private readonly string _likeAppYesKey;
        private readonly string _likeAppNoKey;
        private readonly string _hasSentFeedbackKey;

        private readonly ISettingsAccessor _settingsAccessor;

        public FeedbackMenu(Page menuPage, string applicationName)
        {
            _menuPage = menuPage;
            _applicationName = applicationName;
            _settingsAccessor = DependencyService.Get<ISettingsAccessor>();
            // The version suffix gives each key a separate value per version, so answers given
            // under one version don't suppress the prompt under the next.
            var version = DependencyService.Get<IDeviceApi>().Version;
            _hasRatedKey = "hasRated" + version;
            _rateLaterKey = "rateLater" + version;
            _likeAppYesKey = "likeAppYes" + version;
            _likeAppNoKey = "likeAppNo" + version;
            _hasSentFeedbackKey = "hasSentFeedback" + version;
            Questions = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };
            RateLater = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };
            // The stage is chosen once, at construction. Questions and RateLater are exposed for
            // the host page to place, and both stay empty when no prompt applies.
            ShowQuestion();
        }

        public StackLayout Questions { get; private set; }
        public StackLayout RateLater { get; private set; }

        private void ShowQuestion()
        {
            var hasRated = _settingsAccessor.ReadBoolean(_hasRatedKey);
            var hasSentFeedback = _settingsAccessor.ReadBoolean(_hasSentFeedbackKey);
            // Either final answer ends the prompt for this version, and both layouts are left
            // empty.
            if (hasRated || hasSentFeedback)
            {
                //No need to show question if user has rated OR sent feedback already
                return;
            }

            var hasLikeAppYes = _settingsAccessor.ReadBoolean(_likeAppYesKey);
            var hasLikeAppNo = _settingsAccessor.ReadBoolean(_likeAppNoKey);
            // The yes flag is tested first, so if both like flags were ever set, the rating path
            // wins.
            if (hasLikeAppYes)
            {
                var askLater = _settingsAccessor.ReadBoolean(_rateLaterKey);
                // An earlier "Plus tard" answer shows only the standing rate link instead of
                // asking again.
                if (askLater)
                {
                    ShowRateButton();
                }
                else
                {
                    ShowRateQuestion();
                }
            }
            else if (hasLikeAppNo)
            {
                ShowFeedbackQuestion();
            }
            else
            {
                ShowLikeQuestion();
            }
        }

        private void ShowLikeQuestion()
        {
            Questions.Children.Clear();
            AddQuestion($"Aimez-vous l'application {_applicationName}?");

            // Two equal star columns give each button half the width; the other question stages
            // use the same layout.
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            var menuButtonYes = new MenuButton("Oui");
            menuButtonYes.Clicked += (s, e) =>
            {
                GoogleAnalytics.Current.Tracker.SendEvent("Store", "Satisfied", _applicationName);
                // The flag is saved before moving on, so a later instance resumes at the rate
                // question rather than asking about liking again.
                _settingsAccessor.Add(_likeAppYesKey, true);
                ShowRateQuestion();
            };
            var menuButtonNo = new MenuButton("Non");
            menuButtonNo.Clicked += (s, e) =>
            {
                GoogleAnalytics.Current.Tracker.SendEvent("Store", "Not Satisfied", _applicationName);
                _settingsAccessor.Add(_likeAppNoKey, true);
                ShowFeedbackQuestion();
            };
            grid.Children.Add(menuButtonYes, 0, 0);
            grid.Children.Add(menuButtonNo, 1, 0);
            Questions.Children.Add(grid);
        }

        private void ShowRateButton()
        {
            Questions.Children.Clear();
            // Adds the link to RateLater rather than replacing that layout's contents.
            RateLater.Children.Add(new MenuLink("Noter l'application", '\uF005', new Command(o =>
            {
                // Tapping the link doesn't set the rated flag, so the link appears again in later
                // instances for this version.
                GoogleAnalytics.Current.Tracker.SendEvent("Store", "Rate", _applicationName);
                DependencyService.Get<IDeviceApi>().RateApp();
            })));
        }

        private void ShowFeedbackQuestion()
        {
            Questions.Children.Clear();
            AddQuestion("Aidez-nous à améliorer l'application");

            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            var menuButtonIdea = new MenuButton("Une idée?");
            menuButtonIdea.Clicked += (s, ev) =>
            {
                GoogleAnalytics.Current.Tracker.SendEvent("Contact", "Report Idea", _applicationName);
                PushContactPageModal(ContactType.Idea);
            };
            var menuButtonBug = new MenuButton("Un bug?");
            menuButtonBug.Clicked += (s, ev) =>
            {
                GoogleAnalytics.Current.Tracker.SendEvent("Contact", "Report Bug", _applicationName);
                PushContactPageModal(ContactType.Bug);
            };
            grid.Children.Add(menuButtonIdea, 0, 0);
            grid.Children.Add(menuButtonBug, 1, 0);
            Questions.Children.Add(grid);
        }

        private void PushContactPageModal(ContactType contactType)
        {
            // The feedback flag is stored before the page opens, so the prompt is gone for this
            // version even if the contact page is closed without sending.
            _settingsAccessor.Add(_hasSentFeedbackKey, true);
            Questions.Children.Clear();
            // The page is configured with the chosen report type before it is shown.
            var contactPage = new T();
            contactPage.SetType(contactType);
            contactPage.CloseMenu();
            // The push isn't awaited, so the click handler returns while the modal opens.
            _menuPage.Navigation.PushModalAsync(contactPage);
        }

        private void ShowRateQuestion()
        {
            Questions.Children.Clear();
            AddQuestion("Que diriez-vous de la noter?");

            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            var menuButtonYes = new MenuButton("Oui");
            menuButtonYes.Clicked += (s, ev) =>
            {
                GoogleAnalytics.Current.Tracker.SendEvent("Store", "Rate", _applicationName);
                // The rated flag is set and the question removed before handing off to the store,
                // which ends the prompt for this version.
                _settingsAccessor.Add(_hasRatedKey, true);
                Questions.Children.Clear();
                DependencyService.Get<IDeviceApi>().RateApp();
            };
            var menuButtonLater = new MenuButton("Plus tard");

            menuButtonLater.Clicked += (s, ev) =>
            {
                GoogleAnalytics.Current.Tracker.SendEvent("Store", "Rate Later", _applicationName);
                // Remembers the deferral so later instances go straight to the rate link.
                _settingsAccessor.Add(_rateLaterKey, true);
                ShowRateButton();
            };
            grid.Children.Add(menuButtonYes, 0, 0);
            grid.Children.Add(menuButtonLater, 1, 0);
            Questions.Children.Add(grid);
        }

        private void AddQuestion(string question)
        {
            // Callers clear Questions first, so this label always sits above the stage's button
            // grid.
            Questions.Children.Add(new Label
            {
                Text = question,
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center
            });
        }
    }
}
