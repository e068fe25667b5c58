namespace TeeChart
{
    /// <summary>
    /// Date-time steps of GetDateTimeStep; no member is named by the program.
    /// </summary>
    public enum EDateTimeStep
    {
    }
}
