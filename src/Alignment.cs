namespace AliasEditor
{
    /// <summary>
    /// Auto is 0, so it is the default value of an uninitialized field.
    /// </summary>
    enum Alignment
    {
        Auto,
        Top,
        Bottom,
        Center,
    };
}
