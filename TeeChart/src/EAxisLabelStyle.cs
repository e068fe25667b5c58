namespace TeeChart
{
    /// <summary>
    /// What axis labels show.
    /// </summary>
    public enum EAxisLabelStyle
    {
        talValue,
        talText
    }
}
