namespace AliasEditor
{
    /// <summary>
    /// Auto is 0, so it is the default value of an uninitialized field. The last four names are the
    /// results of GpsConnectionManager.ParseResponse, None2 being the default.
    /// </summary>
    enum Alignment
    {
        Auto,
        Top,
        Bottom,
        Center,
        None2 = Auto,
        Partial = Top,
        Success = Bottom,
        Error = Center,
    };
}
