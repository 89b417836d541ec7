namespace Calnotia.Common.Models
{
    /// <summary>
    /// A contact message as the contact service takes it.
    /// </summary>
    public class ContactApiModel
    {
        public string Application { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public ContactType Type { get; set; }
        public string Platform { get; set; }
        public string Email { get; set; }
        public ContactOrigin Origin { get; set; }
        public string Version { get; set; }
    }
}
