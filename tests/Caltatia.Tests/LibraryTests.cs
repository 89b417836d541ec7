/*
 * Exercises the reusable Calnotia.Common controls directly, without starting the app. Each test
 * builds a control, drives it through Xamarin.Forms properties the way a user would, then checks
 * the bound model or the visible state. xUnit creates a fresh class instance per test, so the
 * constructor prepares the Android looper and initialises Forms before every test. Controls are
 * inspected through Descendants(), so the assertions depend on the view trees the controls build.
 */
using System.Collections.Generic;
using System.Linq;
using Calnotia.Common.Models;
using Calnotia.Common.Views;
using Calnotia.Common.Views.Pages;
using LibraryExample;
using Xamarin.Forms;
using Xunit;

namespace Caltatia.Tests
{
    /// <summary>
    /// Calnotia.Common's pieces for other apps, on the Forms platform of the stand-in.
    /// </summary>
    [Collection("Forms")]
    public class LibraryTests
    {
        public LibraryTests()
        {
            // The looper is prepared before Forms.Init, in this order, and both run again for
            // every test.
            Android.OS.Looper.Prepare();
            Forms.Init(new Android.App.Activity(), null);
        }

        [Fact]
        public void Form_LinesBindToSourceAndPickerHandsBackKey()
        {
            var model = new ExampleModel();
            int chosen = 0;
            var form = new Form(2) { BindingContext = model };
            form.AddLine<ExampleModel>(0, "Nom", x => x.Name);
            // Picker items follow dictionary order, so key 1 sits at index 0 and key 7 at index 1.
            // The last argument, 1, is the preselected key, which the index-0 assertion below
            // checks.
            form.AddPickerLine(1, "Niveau", key => chosen = key, new Dictionary<int, string> { { 1, "Débutant" }, { 7, "Confirmé" } }, 1);

            // Setting Entry.Text has to flow through the line's binding into model.Name.
            form.Descendants().OfType<Entry>().Single().Text = "Alice";
            var picker = form.Descendants().OfType<Picker>().Single();
            Assert.Equal(0, picker.SelectedIndex);
            // Choosing index 1 must hand its key, 7, to the callback, not the index or the item
            // text.
            picker.SelectedIndex = 1;

            Assert.Equal("Alice", model.Name);
            Assert.Equal(7, chosen);
        }

        [Fact]
        public void ValidationLabel_ShowsOnlyWhileConditionIsFalse()
        {
            var model = new ExampleModel();
            // The label is visible while IsNameValid is false. A new model has no name, so the
            // label starts visible and must hide once Name is set.
            var label = new ValidationLabel<ExampleModel>("Veuillez saisir un nom", x => x.IsNameValid) { BindingContext = model };

            Assert.True(label.IsVisible);
            model.Name = "Alice";
            Assert.False(label.IsVisible);
        }

        private class Popup : PopupStepByStep
        {
            public Popup()
            {
                DisablePageInAnimation = DisablePageOutAnimation = true;
                // Three steps give indices 0 to 2. Each step's header button carries the same
                // number as its label, so Shown reveals which step is current.
                for (var i = 0; i < 3; i++)
                {
                    Children.Add(new PopupStep { View = new Label { Text = "step " + i }, ToolbarAction = new Button { Text = "action " + i } });
                }
                // This runs after all steps are added, and the popup must then show step 0 with
                // its own action, as the first assertion expects.
                SetContent();
            }

            /// <summary>The step on show, and the action buttons in the header.</summary>
            public string Shown => ((Label)this.Descendants().OfType<ScrollView>().Single().Content).Text + " " +
                                   string.Join(" ", this.Descendants().OfType<Button>().Select(b => b.Text).Where(t => t.StartsWith("action")));
        }

        [Fact]
        public void PopupStepByStep_MovesBetweenStepsWithinRange()
        {
            var popup = new Popup();
            Assert.Equal("step 0 action 0", popup.Shown);

            // Previous at step 0 stays put. Three Next calls from 0 stop at the last step, 2.
            // NavigateToStep(3) is out of range and changes nothing.
            popup.NavigateToPrevious();
            Assert.Equal("step 0 action 0", popup.Shown);
            popup.NavigateToNext();
            popup.NavigateToNext();
            popup.NavigateToNext();
            Assert.Equal("step 2 action 2", popup.Shown);
            popup.NavigateToStep(3);
            Assert.Equal("step 2 action 2", popup.Shown);
            popup.NavigateToStep(0);
            Assert.Equal("step 0 action 0", popup.Shown);
            popup.NavigateToPrevious();
            Assert.Equal("step 0 action 0", popup.Shown);
        }

        [Fact]
        public void MessageBox_ShowsStoredNoticeInColoursOfItsTypeAndHides()
        {
            var box = new MessageBox(600);
            // The message is stored statically before any box shows it. ShowMessageBox consumes
            // it, so HasMessage turns false afterwards.
            MessageBox.SetMessage("Enregistré", MessageType.Danger);
            Assert.True(MessageBox.HasMessage);

            box.ShowMessageBox();

            Assert.False(MessageBox.HasMessage);
            Assert.True(box.IsShown);
            var frame = (Frame)box.Content;
            // Danger selects this frame background and the label text colour checked below.
            Assert.Equal(Color.FromHex("ebccd1"), frame.BackgroundColor);
            var label = frame.Descendants().OfType<Label>().First();
            Assert.Equal("Enregistré", label.Text);
            Assert.Equal(Color.FromHex("a94442"), label.TextColor);
            box.HideMessageBox();
            Assert.False(box.IsShown);
        }
    }
}
