// Stand-in for the maker's Sage.Common.Locking: an object to lock on.
namespace Sage.Common.Locking
{
    public class LockingObject
    {
        public static LockingObject CreateNew()
        {
            return new LockingObject();
        }
    }
}
