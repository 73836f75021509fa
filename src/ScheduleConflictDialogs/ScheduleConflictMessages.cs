/*
 * Builds Yes/No warning message-box options for a schedule conflict by appending the builder's
 * conflict text to a fixed lead-in.
 */
using ZenriVel.DotNetShared.Shows;
using ZenriVel.Tray.Shows;

using Options = ZenriVel.UI.Services.Windows.MessageBoxOptions;

namespace ScheduleConflictDialogs
{
    internal static class ScheduleConflictMessages
    {

        public static Options CreateConflictMessageOptions(ScheduleConflict conflict)
        {
            return new Options
            {
                Caption = "UI.Messages.Schedule.Conflict",
                Buttons = ZenriVel.UI.Services.Windows.MessageBoxButton.YesNo,
                Message = "UI.Messages.Schedule.Conflict.Hold" + ScheduleConflictMessageBuilder.GetMessage(conflict),
                Image = ZenriVel.UI.Services.Windows.MessageBoxImage.Warning
            };
        }
    }
}
