/*
 * Pairs a Program entity with a display label for its event type: 1 is Underclass, 2 is Event, 3
 * is Sport, and anything else is null. The constructor sets the label, but it is not updated when
 * EventTypeId changes, so ProgramViewModel recomputes it before each save. Program is get-only,
 * and edits made through it change the wrapped entity itself.
 */
using VelviNex.Entities;

namespace VelviNex.Client.Program
{
    public class ProgramWrapper : BindableBase
    {
        private Entities.Program _program;

        public Entities.Program Program
        {
            get
            {
                return this._program;
            }
        }

        /// <summary>
        /// This placeholder is replaced in the constructor, so it is never seen after construction.
        /// </summary>
        private string _eventType = "uninitialized";

        public string EventType
        {
            get
            {
                return this._eventType;
            }
            set
            {
                SetProperty(ref this._eventType, value);
            }
        }


        public ProgramWrapper(Entities.Program value)
        {
            this._program = value;
            // A null entity throws here, because its EventTypeId is read.
            EventType = GetEventTypeForInt(this._program.EventTypeId);
        }

        public string GetEventTypeForInt(int value)
        {
            switch (value)
            {
                case 1:
                    return "Underclass";
                case 2:
                    return "Event";
                case 3:
                    return "Sport";
                default:
                    return null;
            }
        }

    }
}
