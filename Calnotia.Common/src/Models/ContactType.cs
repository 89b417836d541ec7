/*
 * Enumerations for where a contact comes from and what kind of request it is.
 */
namespace Calnotia.Common.Models
{
    public enum ContactOrigin
    {
        MonRdvKine,
        MesRevenusKine
    }

    public enum ContactType
    {
        Idea,
        Bug,
        Contact
    }
}
