/*
 * Calendars for dates; in CalendarTrans only Type_IR differs from Gregorian.
 */
namespace Utils
{
    public enum CalendarType
    {
        Type_EN,
        Type_ZH,
        Type_IR
    }
}
