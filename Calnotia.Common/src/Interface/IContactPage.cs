/*
 * Contract for a page that takes a contact type and closes its menu.
 */
using Calnotia.Common.Models;

namespace Calnotia.Common.Interface
{
    public interface IContactPage
    {
        void SetType(ContactType type);
        void CloseMenu();
    }
}
