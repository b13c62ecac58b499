/*
 * Read-only description of a dimmer event, covering its source, channel and colour capability.
 */
namespace KissNetData.Event
{
    public interface IKissNetEventDimmer
    {
        int TelegramNumber { get; }
        string AddressFrom { get; }
        int Channel { get; }
        string Description { get; }
        bool IsColorDimmer { get; }

        string Identifier { get; }
    }
}
