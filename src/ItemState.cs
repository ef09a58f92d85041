/*
 * Item states with explicit values 1 to 6, out of declaration order; no member is 0.
 */
namespace AliasEditor
{
    enum ItemState
    {
        Closed = 6,
        Hidden = 5,
        Open = 1,
        Pending = 2,
        Active = 3,
        Idle = 4,
    };
}
