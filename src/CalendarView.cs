/*
 * Binds the generic scroll view to the calendar's day entries.
 */
using UnityEngine;

public class CalendarView : ScrollView<CalendarItemInfo>
{
}
