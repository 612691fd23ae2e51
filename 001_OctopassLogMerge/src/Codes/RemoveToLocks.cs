/*
 * Lock (1) in the registry setting turns off logging of PC locks.
 */
namespace OctopassLogMerge.Codes
{
    public enum RemoveToLocks
    {
        Normal,
        Lock
    }
}
