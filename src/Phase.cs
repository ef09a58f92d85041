/*
 * Four phases with implicit values 0 to 3 in declared order; Start is the default.
 */
namespace AliasEditor
{
    enum Phase
    {
        Start,
        Middle,
        Late,
        End,
    };
}
