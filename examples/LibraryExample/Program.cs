// Calnotia.Common as a library: a PopupStepByStep of two steps, the first a Form with a
// ValidationLabel, the second an EditorBound whose action button shows a MessageBox notice. It
// runs on the device stand-in: dotnet run --project examples/LibraryExample
using System.Collections.Generic;
using Android.App;
using Calnotia.Common.Infrastructure;
using Calnotia.Common.Models;
using Calnotia.Common.Views;
using Calnotia.Common.Views.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace LibraryExample
{
    public static class Program
    {
        /// <summary>
        /// Hands the arguments to AndroidDevice.Phone.Main and returns its exit code.
        /// </summary>
        public static int Main(string[] args) => AndroidDevice.Phone.Main(args);
    }

    [Activity(Label = "Exemple", MainLauncher = true)]
    public class ExampleActivity : FormsApplicationActivity
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            // Forms.Init runs before any Forms element is built, since it installs the platform
            // services those elements rely on.
            Forms.Init(this, bundle);
            var open = new Button { Text = "Ouvrir" };
            var app = new Xamarin.Forms.Application { MainPage = new ContentPage { Title = "Exemple", Content = open } };
            // Every tap pushes a new ExamplePopup modally, so each opening starts with an empty
            // model.
            open.Clicked += (s, e) => app.MainPage.Navigation.PushModalAsync(new ExamplePopup());
            LoadApplication(app);
        }
    }

    public class ExampleModel : PropertyNotification
    {
        private string _name;

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                // Only IsNameValid is announced, because it is derived from Name; the
                // ValidationLabel below is bound to it.
                RaisePropertyChanged(() => IsNameValid);
            }
        }

        public bool IsNameValid => !string.IsNullOrEmpty(Name);
        public string Password { get; set; }
        public int Level { get; set; }
        public string Message { get; set; }
    }

    public class ExamplePopup : PopupStepByStep
    {
        public ExamplePopup()
        {
            var model = new ExampleModel();
            BindingContext = model;
            PopupTitle = "Exemple";
            HeaderBackground = Color.FromHex("00607e");

            var form = new Form(4);
            form.AddLine<ExampleModel>(0, "Nom", x => x.Name);
            form.AddLabel(1, "Mot de passe");
            form.AddPasswordEntry<ExampleModel>(1, x => x.Password);
            // The picker writes the chosen key straight to model.Level through the callback rather
            // than through a binding.
            form.AddPickerLine(2, "Niveau", level => model.Level = level, new Dictionary<int, string> { { 1, "Débutant" }, { 2, "Confirmé" } }, 1);
            var next = new Button { Text = "Suivant" };
            // NavigateToNext is how the popup leaves the first step for the second.
            next.Clicked += (s, e) => NavigateToNext();
            Children.Add(new PopupStep
            {
                Title = "Profil",
                View = new StackLayout { Children = { form, new ValidationLabel<ExampleModel>("Veuillez saisir un nom", x => x.IsNameValid) } },
                ToolbarAction = next
            });

            var messageBox = new MessageBox(300);
            var send = new Button { Text = "Envoyer" };
            send.Clicked += (s, e) =>
            {
                // SetMessage is called on the type, not on the instance, before this box is shown;
                // the text takes the model values at the moment of the tap.
                MessageBox.SetMessage($"Merci {model.Name} : {model.Message}", MessageType.Success);
                messageBox.ShowMessageBox();
            };
            Children.Add(new PopupStep
            {
                Title = "Message",
                View = new StackLayout { Children = { new EditorBound<ExampleModel>(x => x.Message), messageBox } },
                ToolbarAction = send
            });
            // SetContent comes after both steps have been added to Children.
            SetContent();
        }
    }
}
