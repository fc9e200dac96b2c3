namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// A person's access time group: the ids of up to three time zones.
    /// </summary>
    public class AccTimeseg
    {
        public int TimeZone1Id { get; set; }
        public int TimeZone2Id { get; set; }
        public int TimeZone3Id { get; set; }
    }

    /// <summary>
    /// An access holiday (no U-disk export yet).
    /// </summary>
    public class AccHolidays
    {
    }

    /// <summary>
    /// Whether an attendance record checks in or out; the low four bits of its InOutState.
    /// </summary>
    public enum InOutStatus
    {
        CheckIn = 0,
        CheckOut = 1,
        Others = 2
    }
}
