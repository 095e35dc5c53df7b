using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace UI
{
    /// <summary>
    /// 活动控制器: the running events, the player's progress in them and what is left to claim. It
    /// is made in the login scene and lives on, so the events are loaded before the menu's
    /// start-up dialogs.
    /// </summary>
    public class EventController : MonoBehaviour
    {
        public static EventController instance;

        /// <summary>
        /// 当前开启的活动数据集, by event id
        /// </summary>
        public Dictionary<int, EventData> eventDatas;

        public bool hasEvent = false;
        public bool hasNewEvent = false;

        /// <summary>
        /// The event ids of the last answer and of the one before, set by Interface.GetEventsID.
        /// </summary>
        public string newEvent = string.Empty;
        public string tempEvent = string.Empty;

        void Awake()
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        void Start()
        {
            if (Interface.isNetworkConnected())
            {
                LoadEvents(false, null);
            }
        }

        public int GetEventCount()
        {
            return eventDatas == null ? 0 : eventDatas.Count;
        }

        public int GetNewEventCount()
        {
            int count = 0;
            if (eventDatas != null)
            {
                foreach (EventData data in eventDatas.Values)
                {
                    if (data.isNew)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// True while a reached goal has not been claimed.
        /// </summary>
        public bool HasNeedReceived
        {
            get
            {
                if (eventDatas != null)
                {
                    foreach (EventData data in eventDatas.Values)
                    {
                        foreach (EventContent content in data.contents.Values)
                        {
                            if (content.IsDone() && !content.received)
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Takes the events of GetEvents' answer; an event never stored as read counts as new.
        /// </summary>
        public void UpdateEventData(JToken result)
        {
            eventDatas = result.ToObject<Dictionary<int, EventData>>();
            foreach (EventData data in eventDatas.Values)
            {
                data.isNew = CommonUtil.GetDataBool("Event" + data.id + "New", true);
                foreach (EventContent content in data.contents.Values)
                {
                    content.eventId = data.id;
                }
            }
        }

        /// <summary>
        /// Takes GetEventsState's answer: {"eventId":{"contentId":{progress, received 0|1}}}.
        /// </summary>
        public void UpdateEventState(JToken result)
        {
            foreach (EventData data in eventDatas.Values)
            {
                foreach (EventContent content in data.contents.Values)
                {
                    JToken state = result.SelectToken(data.id + "." + content.id);
                    if (state != null)
                    {
                        content.progress = (int)state["progress"];
                        content.received = (int)state["received"] == 1;
                    }
                }
            }
        }

        /// <summary>
        /// Brings the events up to date and shows the events centre, or the empty-event dialog
        /// when there are none.
        /// </summary>
        public void GetEvents(bool isNeedWait)
        {
            if (!Interface.isNetworkConnected())
            {
                DialogRootController.instance.ShowDialog(DialogType.NoConnection);
                return;
            }
            LoadEvents(isNeedWait, (isSuccess) =>
            {
                DialogRootController.instance.ShowDialog(!isSuccess ? DialogType.Timeout : GetEventCount() > 0 ? DialogType.EventCenter : DialogType.NoneOfEventInfo);
            });
        }

        /// <summary>
        /// Asks for the event ids, for the events when the ids changed (or none are loaded), then
        /// for the player's state. hasNewEvent stays set until the events centre has rebuilt its
        /// titles.
        /// </summary>
        private void LoadEvents(bool isNeedWait, Action<bool> ondone)
        {
            bool wasNewEvent = hasNewEvent;
            Interface.GetEventsID(isNeedWait, (getEventsID) =>
            {
                hasNewEvent = hasNewEvent || wasNewEvent;
                if (!getEventsID || !hasEvent)
                {
                    if (getEventsID)
                    {
                        eventDatas = null;
                    }
                    if (ondone != null)
                    {
                        ondone(getEventsID);
                    }
                }
                else if (hasNewEvent || eventDatas == null)
                {
                    Interface.GetEvents(isNeedWait, (getEvents) =>
                    {
                        hasNewEvent = true;
                        if (getEvents)
                        {
                            Interface.GetEventsState(isNeedWait, ondone);
                        }
                        else if (ondone != null)
                        {
                            ondone(false);
                        }
                    });
                }
                else
                {
                    Interface.GetEventsState(isNeedWait, ondone);
                }
            });
        }

        /// <summary>
        /// Adds count to every goal of this type and posts the new progress. A login is counted
        /// once a day ("Event{type}Day"), and a day missed starts ContinuousLogin again from 0.
        /// Nothing is counted (not even the day) while no events are loaded.
        /// </summary>
        public void CollectDataByType(EventContentType type, int count)
        {
            if (eventDatas == null)
            {
                return;
            }
            bool isRestart = false;
            if (type == EventContentType.ContinuousLogin || type == EventContentType.AddUpLogin)
            {
                string today = DateTime.Now.ToString("yyyyMMdd");
                string lastDay = CommonUtil.GetDataString("Event" + type + "Day", string.Empty);
                if (lastDay.Equals(today))
                {
                    return;
                }
                CommonUtil.SetDataString("Event" + type + "Day", today);
                isRestart = type == EventContentType.ContinuousLogin && !lastDay.Equals(DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
            }

            Dictionary<int, Dictionary<string, int>> finishInfo = new Dictionary<int, Dictionary<string, int>>();
            foreach (EventData data in eventDatas.Values)
            {
                foreach (EventContent content in data.contents.Values)
                {
                    if (content.type != type)
                    {
                        continue;
                    }
                    content.progress = (isRestart ? 0 : content.progress) + count;
                    if (!finishInfo.ContainsKey(data.id))
                    {
                        finishInfo.Add(data.id, new Dictionary<string, int>());
                    }
                    finishInfo[data.id].Add(content.id.ToString(), content.progress);
                }
            }
            if (finishInfo.Count > 0)
            {
                Interface.PostEventsFinishInfo(finishInfo);
            }
        }
    }
}
