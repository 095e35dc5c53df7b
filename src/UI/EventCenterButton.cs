/*
 * Keeps the event-center button's badge current, both on enable and whenever other code calls
 * UpdateEventInfo through the static instance set in Awake. It shows the number of new events or
 * else a need-receive tag, and a click asks EventController for the events.
 */
using UnityEngine;

namespace UI
{
    public class EventCenterButton : MonoBehaviour
    {
        public static EventCenterButton instance;

        public UILabel labNumber;
        public GameObject goNumber;
        public GameObject goNeedReceiveTag;

        private int newEventNum;

        void Awake ()
        {
            EventCenterButton.instance = this;
        }

        void OnEnable ()
        {
            UpdateEventInfo();
        }

        public void UpdateEventInfo () 
        {
            // With no events both badges are hidden; a count of new events takes priority over the
            // tag.
            if (EventController.instance.GetEventCount() <= 0)
            {
                goNumber.SetActive(false);
                goNeedReceiveTag.SetActive(false);
                return;
            }

            newEventNum = EventController.instance.GetNewEventCount();

            if (newEventNum > 0)
            {
                goNumber.SetActive(true);
                goNeedReceiveTag.SetActive(false);
                labNumber.text = newEventNum.ToString();
            }
            else
            {
                goNumber.SetActive(false);
                goNeedReceiveTag.SetActive(EventController.instance.HasNeedReceived);
            }
        }

        void OnClick ()
        {
            EventController.instance.GetEvents(true);
        }
    }
}
