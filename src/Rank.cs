namespace AliasEditor
{
    /// <summary>
    /// Members have implicit values 0 to 5, in ascending order.
    /// </summary>
    enum Rank
    {
        Lowest,
        Low,
        Medium,
        High,
        Higher,
        Highest,
    }
}
