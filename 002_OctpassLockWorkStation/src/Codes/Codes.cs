/*
 * Named integer codes for the registry flags; RemoveToLock is compared against RemoveToLocks.Lock.
 */
namespace OctpassLockWorkStation.Codes
{
    public enum RemoveToLocks
    {
        Normal = 0,
        Lock = 1,
    }
    public enum SafetyLogons
    {
        Normal = 0,
        Safety = 1,
    }
}
