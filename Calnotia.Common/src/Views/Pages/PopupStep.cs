/*
 * Describes one step of a popup: its title, content view, optional toolbar button, and flags to
 * skip page animations. AnimateInAsync and AnimateOutAsync finish at once unless a subclass
 * overrides them.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Calnotia.Common.Views.Pages
{
    public class PopupStep : View
    {
        public Xamarin.Forms.Button ToolbarAction { get; set; }
        public View View { get; set; }

        public string Title { get; set; }

        public bool DisablePageInAnimation { get; set; }
        public bool DisablePageOutAnimation { get; set; }

        public virtual Task AnimateInAsync()
        {
            return Task.FromResult<object>(null);
        }

        public virtual Task AnimateOutAsync()
        {
            return Task.FromResult<object>(null);
        }

    }
}
