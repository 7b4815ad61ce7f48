namespace BakUtils
{
    /// <summary>
    /// The weekday bits of a job's schedule, the same values that FormCfg writes.
    /// </summary>
    public enum DaySchedule
    {
        Monday = 1,
        Tuesday = 2,
        Wednesday = 4,
        Thursday = 8,
        Friday = 16,
        Saturday = 32,
        Sunday = 64
    }
}
