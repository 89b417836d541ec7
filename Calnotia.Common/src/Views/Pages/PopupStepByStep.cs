/*
 * A multi-step modal page that shows one PopupStep from Children at a time in a scroll view under
 * the shared header. Children must be filled before SetContent, which shows the first step. _index
 * tracks the current step. The navigation methods check bounds and then call SetPopupContent. That
 * method plays the old step's exit, fades the page out, swaps in the new view, title and action
 * button, and fades back in. The per-page and per-step Disable flags skip those fades.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calnotia.Common.Extensions;
using Xamarin.Forms;

namespace Calnotia.Common.Views.Pages
{
    public class PopupStepByStep : PopupPageBase
    {
        private const int FadingDuration = 500;
        private ScrollView _scrollView;
        /// <summary>
        /// Starts at 0, which matches the first step shown by SetContent.
        /// </summary>
        private int _index;
        private PopupStep _currentPopupStep;

        public bool DisablePageInAnimation { get; set; }
        public bool DisablePageOutAnimation { get; set; }

        public List<PopupStep> Children { get; private set; }

        public PopupStepByStep()
        {
            Children = new List<PopupStep>();
        }

        /// <summary>
        /// The header is built even when hidden, because SetPopupContent writes the step title into
        /// TitleLabel.
        /// </summary>
        protected async void SetContent(bool showHeader = true)
        {
            var header = GetHeader();
            _scrollView = new ScrollView { Padding = new Thickness(0, 0) };

            // add header
            var stackLayout = new StackLayout();
            this.Content = stackLayout;

            if (showHeader)
            {
                stackLayout.Children.Add(header);
            }

            // add content as scrollable
            stackLayout.Children.Add(_scrollView);

            // add first content to scrollview
            await SetPopupContent(Children.First());
        }

        public async void NavigateToNext()
        {
            // With 3 children, an _index of 2 makes this a no-op; otherwise the index is advanced
            // before the content is shown.
            if (_index < Children.Count - 1)
                await SetPopupContent(Children[++_index]);
        }

        public async void NavigateToStep(int step)
        {
            if (step <= Children.Count-1 && step >= 0)
            {
                await SetPopupContent(Children[step]);
                // Unlike the next and previous moves, the index changes only after the new step is
                // shown.
                _index = step;
            }
        }

        public async void ReloadStep()
        {
            await SetPopupContent(Children[_index]);
        }

        public async void NavigateToPrevious()
        {
            if (_index > 0)
                await SetPopupContent(Children[--_index]);
        }

        private async Task SetPopupContent(PopupStep popupStep)
        {
            if (_currentPopupStep != null)
            {
                // The outgoing step's own animation completes before the page fade begins.
                await _currentPopupStep.AnimateOutAsync();
            }

            // Skipped for the first step, since there is nothing to fade out yet.
            if (!DisablePageOutAnimation && _currentPopupStep != null && !_currentPopupStep.DisablePageOutAnimation)
            {
                // first content -> animate out
                await _scrollView.FadeTo(0, FadingDuration, Easing.CubicOut);
            }

            // and to top of content
            _scrollView.ScrollToAsync(0, 0, false);

            // save current popup object and show it's content
            _currentPopupStep = popupStep;
            // The new view replaces the old one while the page is fully transparent, unless the
            // fade-out was skipped.
            _scrollView.Content = popupStep.View;

            // set title
            TitleLabel.Text = string.IsNullOrEmpty(popupStep.Title) ? PopupTitle : popupStep.Title;

            // set action
            if (popupStep.ToolbarAction != null)
            {
                // Step actions always get a 10-unit right margin, so they sit inside a padding
                // wrapper.
                SetActionButton(popupStep.ToolbarAction, 10);
            }
            else
            {
                RemoveActionButton();
            }

            // animate to final content
            if (!DisablePageInAnimation && !_currentPopupStep.DisablePageInAnimation)
                await _scrollView.FadeTo(1, FadingDuration, Easing.CubicOut);
            else
            {
                // Resets opacity without a fade, because an earlier fade-out may have left it at
                // 0.
                _scrollView.Opacity = 1;
            }

            // The step's entry animation runs only after the page is fully visible.
            await popupStep.AnimateInAsync();
        }
    }
}
