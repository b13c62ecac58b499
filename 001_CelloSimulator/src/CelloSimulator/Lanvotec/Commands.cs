/*
 * Command names; lowered, as with PairDevice to "pairdevice", they fill the messages' command
 * field.
 */
namespace CelloSimulator.Lanvotec
{
    public enum Commands
    {
        Hello,
        RegisterDevice,
        PairDevice,
        UnPairDevice,
        RenewAccessKey,
        AccessKeyConfirm,
        CheckAccessKey
    }
}
