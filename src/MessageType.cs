/*
 * Severity labels that MsgLog writes in front of a traced message.
 */
namespace Lornevia.CommonAndInterfaces.Utility.Logging
{
    public enum MessageType
    {
        DEBUG,
        ERROR
    }
}
