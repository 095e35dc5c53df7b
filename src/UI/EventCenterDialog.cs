/*
 * Runs the event-center dialog. On enable it gives way to the no-event dialog when there are no
 * events; otherwise it builds one title per event. SetInfo fills the time, description and content
 * items for one event. Both lists reuse existing child widgets by position, load prefabs from
 * Resources for extra entries and destroy leftovers, then sort the grid and reset its scroll bar
 * to 0.
 */
using UnityEngine;
using System;

namespace UI
{
    public class EventCenterDialog : MonoBehaviour
    {
        public static EventCenterDialog instance;

        // main
        public GameObject goTitleGrid;
        public GameObject goItemGrid;
        public UIScrollBar barTitle;
        public UIScrollBar barItem;
        public UIBetterGrid grdTitle;
        public UIBetterGrid grdItem;

        // info
        public UILabel labTime;
        public UILabel labDesc;

        private int tempIndex;

        void Awake ()
        {
            instance = this;
        }

        void OnEnable ()
        {
            if (EventController.instance.GetEventCount() <= 0)
            {
                DialogRootController.instance.CloseDialog();
                DialogRootController.instance.ShowDialog(DialogType.NoneOfEventInfo);
                return;
            }

            InitTitle();
        }

        private void InitTitle ()
        {
            // Titles are rebuilt only when the controller flags new events; the flag is cleared
            // afterwards, so reopening keeps the existing titles.
            if (EventController.instance.hasNewEvent)
            {
                // GetComponentsInChildren skips inactive children by default, so only shown titles
                // are reused.
                EventTitle[] titles = goTitleGrid.GetComponentsInChildren<EventTitle>();
                tempIndex = 0;

                foreach (var eventData in EventController.instance.eventDatas.Values)
                {
                    GameObject temp;
                    EventTitle title;
                    
                    if (titles != null && tempIndex < titles.Length)
                    {
                        title = titles[tempIndex];
                    }
                    else
                    {
                        temp = NGUITools.AddChild(goTitleGrid, (GameObject)Resources.Load("EventTitle"));
                        title = temp.GetComponent<EventTitle>();
                    }

                    // tempIndex gives each title its position in the controller's event order.
                    title.UpdateInfo(eventData, tempIndex);
                    tempIndex ++;
                }

                if (titles != null && titles.Length > EventController.instance.GetEventCount())
                {
                    // Surplus titles are hidden at once because Destroy only takes effect at the
                    // end of the frame.
                    for (int i = EventController.instance.GetEventCount(); i < titles.Length; i++)
                    {
                        titles[i].gameObject.SetActive(false);
                        Destroy(titles[i].gameObject);
                    }
                }

                grdTitle.SortAlphabetically();
                barTitle.value = 0f;

                EventController.instance.hasNewEvent = false;
            }
        }

        public void SetInfo (EventData data)
        {
            // Both times use the yyyy.MM.dd-HH:00 format; a finishTime of zero or less means no
            // end, so " start" follows the start time instead of a range.
            labTime.text = UIInfo.GetTime(data.startTime).ToString("yyyy.MM.dd-HH:00") + (data.finishTime > 0 ? "-"+ UIInfo.GetTime(data.finishTime).ToString("yyyy.MM.dd-HH:00") : " start");
            labDesc.text = data.eventDesc;

            EventContentItemShow[] items = goItemGrid.GetComponentsInChildren<EventContentItemShow>();
            tempIndex = 0;

            foreach(var content in data.contents.Values)
            {
                GameObject temp;
                EventContentItemShow item;

                if (items != null && tempIndex < items.Length)
                {
                    item = items[tempIndex];
                }
                else
                {
                    temp = NGUITools.AddChild(goItemGrid, (GameObject)Resources.Load("EventContentItem"));
                    item = temp.GetComponent<EventContentItemShow>();
                }

                item.UpdateInfo(content);
                tempIndex ++;
            }

            // Same trimming as for titles, measured against this event's content count.
            if (items != null && items.Length > data.contents.Count)
            {
                for (int i = data.contents.Count; i < items.Length; i++)
                {
                    items[i].gameObject.SetActive(false);
                    Destroy(items[i].gameObject);
                }
            }

            grdItem.SortAlphabetically();
            barItem.value = 0f;
        } 
    }
}
