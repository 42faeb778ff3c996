// Stand-in for Cinch.EventToCommandArgs (Cinch MVVM library).
namespace Cinch
{
    /// <summary>
    /// What a view hands to a command it runs from a control's event: the item the event concerns.
    /// </summary>
    public class EventToCommandArgs
    {
        public EventToCommandArgs(object commandParameter)
        {
            CommandParameter = commandParameter;
        }

        public object CommandParameter { get; private set; }
    }
}
