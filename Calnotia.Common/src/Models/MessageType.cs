/*
 * Four levels, from success to danger, used to classify a message.
 */
namespace Calnotia.Common.Models
{
    public enum MessageType
    {
        Success,
        Info,
        Warning,
        Danger
    }
}
